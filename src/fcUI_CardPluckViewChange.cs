/*
 * Unity component whose OnEnable hook is empty, so enabling it does nothing.
 */
using UnityEngine;
public class fcUI_CardPluckViewChange : MonoBehaviour
{
    void OnEnable()
    {
    }
}
