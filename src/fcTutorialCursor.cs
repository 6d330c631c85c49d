/*
 * Keeps a UI element over a world position: each frame it projects the stored point through
 * Camera.main and subtracts half the screen size, turning the screen point into a position
 * relative to the screen centre.
 */
using UnityEngine;

public class fcTutorialCursor : MonoBehaviour
{
    
    private Vector3 _target_position = Vector3.zero;


    public void SetCharacterPosition(Vector3 position)
    {
        _target_position = position;
    }

    
    
	// Update is called once per frame
	void Update () 
    {
        Vector3 world_to_screen = Camera.main.WorldToScreenPoint(_target_position);
        world_to_screen.x -= UnityEngine.Screen.width * 0.5f;
        world_to_screen.y -= UnityEngine.Screen.height * 0.5f;

        transform.localPosition = world_to_screen;
	}
}
