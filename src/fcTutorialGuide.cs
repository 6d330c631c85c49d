/*
 * Shows one guide prefab for a tutorial step: Load reads the prefab name, Execute instantiates it
 * on the tutorial canvas stretched to fill it, and End destroys it. Execute replaces any guide it
 * showed earlier, so repeated calls leave one instance.
 */
using UnityEngine;
using SimpleJSON;

public class fcTutorialGuide
{
    public string _prefab_name = string.Empty;
    
    private GameObject _guide_object = null;
    

    public bool Load(JSONNode jsonNode)
    {
        _prefab_name = jsonNode["PrefabName"];

        return true;
    }

    public void Execute()
    {
        if (string.IsNullOrEmpty(_prefab_name))
            return;

        
        // An empty name or a prefab that fails to load returns before the earlier guide is
        // destroyed, leaving it on screen.
        GameObject guide_prefab = fcResourceManager.LoadPrefab(_prefab_name);
        if(guide_prefab == null)
            return;

        
        if (_guide_object != null)
        {
            GameObject.Destroy(_guide_object);
            _guide_object = null;
        }
        
        _guide_object = GameObject.Instantiate(guide_prefab);
        // Drops the "(Clone)" suffix Instantiate adds to the name.
        _guide_object.name = guide_prefab.name;

        Canvas guide_canvas = fcSingleton<fcUIManager>.Instance.GetCanvas(fcE_Canvas_SortOrder.Tutorial);
        _guide_object.transform.SetParent(guide_canvas.transform);

        _guide_object.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        _guide_object.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
        _guide_object.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
    }

    public void End()
    {
        if (_guide_object != null)
        {
            GameObject.Destroy(_guide_object);
        }

        _guide_object = null;
    }
}
