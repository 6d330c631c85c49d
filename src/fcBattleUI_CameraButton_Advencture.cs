using UnityEngine;


public class fcBattleUI_CameraButton_Advencture : MonoBehaviour { 

	// Use this for initialization
	void Start () {
        // This variant is always hidden as soon as it starts.
        fcUIUtil.SetActive(gameObject, false);
    }

}
