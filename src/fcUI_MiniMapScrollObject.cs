/*
 * Stacks mini-map prefabs vertically under a start transform, one content size apart, and moves a
 * camera between a start and an end position to follow a scroll rect's normalized vertical
 * position. Instances are reused from a pool matched by object name, or loaded and instantiated;
 * Clear hides them and returns them to the pool. After each camera move, at most two map sections
 * near the camera stay active. Background scripts with a nonzero index are registered by that
 * index so a sync message can play effects on them, and a second sync message shows or hides the
 * whole object. AddMiniMap relies on the camera start position captured in _OnAwake.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUI_MiniMapScrollObject : fcMonoSync
{
    [SerializeField]
    Camera _camera = null;
    [SerializeField]
    Transform _start_position = null;
    [SerializeField]
    Transform _camera_start = null;
    [SerializeField]
    Transform _camera_end = null;

    Transform _camera_transform = null;
    [SerializeField]
    float _content_size = 14.0f;
    List<GameObject> _mini_map_object = new List<GameObject>();
    List<GameObject> _mini_map_object_pool = new List<GameObject>();

    Vector3 _camera_start_position = Vector3.zero;
    Vector3 _camera_end_position = Vector3.zero;

    Dictionary<int, fcUI_MiniMapBackgroundObject> _background_script = new Dictionary<int, fcUI_MiniMapBackgroundObject>();

    /// <summary>
    /// -1 means no section has been computed yet, so the first UpdateRenderAcitve call always sets
    /// active states; Clear resets it to force a refresh.
    /// </summary>
    int _current_index = -1;

    public Camera p_camera { get { return _camera; } }

    protected override void _OnAwake()
    {
        _camera_transform = _camera.transform;
        _camera_start_position = _camera_transform.localPosition;
        // End equals start until AddMiniMap extends it, so dragging with no maps leaves the camera
        // where it is.
        _camera_end_position = _camera_start_position;
    }

    protected override void Inner_Bind()
    {
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_Minimap_Effect, _ShowEffect);
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_Minimap_OnOff, _Show);
    }

    protected override void Inner_UnBind()
    {
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_Minimap_Effect, _ShowEffect);
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Mission_Minimap_OnOff, _Show);
    }

    public GameObject AddMiniMap(string prefab_name)
    {
        // Pooled objects are matched by name, which works because new instances are renamed to the
        // bare prefab name instead of keeping the "(Clone)" suffix.
        GameObject obj = _mini_map_object_pool.Find((GameObject item) => item.name == prefab_name);
        if (obj != null)
        {
            _mini_map_object_pool.Remove(obj);
            obj.gameObject.hideFlags = HideFlags.None;
        }
        else
        {
            GameObject prefab = fcResourceManager.LoadPrefab(prefab_name);
            if (prefab != null)
            {
                obj = GameObject.Instantiate(prefab);
                obj.name = prefab.name;
                obj.SetActive(false);
            }
        }

        if (obj != null)
        {
            obj.transform.SetParent(_start_position);
            // Each map sits one content size above the previous one: with size 14 and two maps
            // already added, the third goes to y = 28.
            obj.transform.localPosition = new Vector3(0.0f, _content_size * _mini_map_object.Count, 0.0f);
            _mini_map_object.Add(obj);

            fcUI_MiniMapBackgroundObject[] scripts = obj.GetComponentsInChildren<fcUI_MiniMapBackgroundObject>(true);
            for (int i = 0; i < scripts.Length; ++i)
            {
                // Index 0 is never registered; nonzero indexes must be unique across all added
                // maps, since Dictionary.Add throws on a repeated key.
                if (scripts[i].p_index == 0)
                    continue;

                _background_script.Add(scripts[i].p_index, scripts[i]);
            }
        }

        Vector3 cam_diff = _camera_end.localPosition - _camera_start.localPosition;
        // The end is start plus (count - 1) section heights plus the offset between the two camera
        // markers: 3 maps, size 14, marker offset (0, 2, 0) give start + (0, 30, 0). It is
        // recomputed even when no object could be created.
        _camera_end_position = _camera_start_position + (Vector3.up * (_content_size * (_mini_map_object.Count - 1))) + cam_diff;

        return obj;
    }

    public void Clear()
    {
        for (int i = 0; i < _mini_map_object.Count; ++i)
        {
            _mini_map_object[i].transform.SetParent(null);
            _mini_map_object[i].gameObject.SetActive(false);
            _mini_map_object[i].gameObject.hideFlags = HideFlags.HideInHierarchy;
            _mini_map_object_pool.Add(_mini_map_object[i]);
        }
        _mini_map_object.Clear();
        _background_script.Clear();

        _current_index = -1;
    }

    public void OnDrag(fcUI_ScrollRect scroll_rect)
    {
        if (scroll_rect == null)
            return;

        // Normalized position 0 puts the camera at the start, 1 at the end.
        _camera_transform.localPosition = Vector3.Lerp(_camera_start_position, _camera_end_position, scroll_rect.verticalNormalizedPosition);

        UpdateRenderAcitve();
    }

    public void UpdateRenderAcitve()
    {
        // Converts camera y into half-section units, truncated by the int cast: y = 21 with size
        // 14 gives (21 + 7) / 7 = 4.
        float current_pos = _camera_transform.localPosition.y + (_content_size * 0.5f);
        current_pos /= _content_size * 0.5f;
        int current_index = (int)current_pos;

        if (_current_index != current_index)
        {
            // An even index means the lower half of section equal, so the section below it is
            // kept; an odd index keeps the one above it. Index 4 keeps sections 2 and 1, index 5
            // keeps sections 2 and 3.
            bool is_odd = current_index % 2 == 0;
            int equal = current_index / 2;
            int difference = is_odd == true ? equal - 1 : equal + 1;

            for (int i = 0; i < _mini_map_object.Count; ++i)
            {
                // 보고 있어야하는 것
                if (i == equal || i == difference)
                {
                    // activeSelf is checked first so SetActive runs only on an actual change.
                    if (_mini_map_object[i].activeSelf == false)
                        _mini_map_object[i].SetActive(true);
                }
                else
                {
                    if (_mini_map_object[i].activeSelf == true)
                        _mini_map_object[i].SetActive(false);
                }
            }

            _current_index = current_index;
        }
    }

    public GameObject GetPickObject(Vector2 mouse_position)
    {
        Ray ray = _camera.ScreenPointToRay(mouse_position);
        // Returns the object of the first hit RaycastAll reports on the minimap pick layer, or
        // null when nothing is hit.
        RaycastHit[] hits = Physics.RaycastAll(ray, float.PositiveInfinity, fcLayer.p_pick_minimap);
        if (hits.Length > 0)
        {
            return hits[0].transform.gameObject;
        }
        return null;
    }

    public fcUI_MiniMapBackgroundObject GetBackgroundScript(int index)
    {
        fcUI_MiniMapBackgroundObject script = null;
        if (_background_script.TryGetValue(index, out script) == false)
        {
            return null;
        }

        return script;
    }

    void _ShowEffect(fcSyncSendInfo_Basic send_info)
    {
        // _data_int1 carries the background index; unknown indexes are ignored.
        fcUI_MiniMapBackgroundObject script = GetBackgroundScript(send_info._data_int1);
        if (script == null)
            return;

        script.ShowEffect(send_info._data_string, send_info._data_bool1);
    }

    void _Show(fcSyncSendInfo_Basic send_info)
    {
        gameObject.SetActive(send_info._data_bool1);
    }
}
