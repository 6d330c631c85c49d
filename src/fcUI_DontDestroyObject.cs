/*
 * Keeps one named GameObject alive across scene loads: if another object named _objectName already
 * exists, this copy destroys itself; an empty name skips that check.
 */
using UnityEngine;

public class fcUI_DontDestroyObject : MonoBehaviour
{
    public string _objectName = string.Empty;

    void Awake()
    {
        // 이미 실행중인 오브젝트가 있으면 이 객체는 삭제된다
        if(_objectName != string.Empty)
        {
            GameObject obj = GameObject.Find(_objectName);
            if (obj != null
                && obj.GetInstanceID() != gameObject.GetInstanceID())    // 동일 오브젝트가 있으면
            {
                Destroy(gameObject);
                return;
            }
        }

        DontDestroyOnLoad(gameObject);
    }
}
