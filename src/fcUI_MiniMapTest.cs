/*
 * Test setup that sizes a scroll area by the number of mini-map sections under the StartPosition
 * child, then routes the scroll rect's drag and late-update events to OnDrag so the mini-map
 * camera follows the scroll.
 */
using UnityEngine;

public class fcUI_MiniMapTest : MonoBehaviour
{
    [SerializeField]
    fcUI_ScrollRect _scroll_rect = null;
    [SerializeField]
    RectTransform _content_size = null;
    [SerializeField]
    fcUI_MiniMapScrollObject _mini_map_object = null;

    Transform _mini_map_start_pos = null;

    void Awake()
    {
        GameObject start_pos = fcUtil.GameObject.FindChild(_mini_map_object.gameObject, "StartPosition");
        _mini_map_start_pos = start_pos.transform;
    }

    void Start()
    {
        // 일단 스크롤 영역 지정, 사이즈와 컨텐츠의 사이즈를 통해서 계산이 된다.
        _scroll_rect.content.sizeDelta = new Vector2(_scroll_rect.content.sizeDelta.x, _content_size.sizeDelta.y * _mini_map_start_pos.childCount);
        // OnDrag is attached to both drag and late-update events, so the camera is repositioned
        // during drags and on each late update as well.
        _scroll_rect.listenerOnDrag.AddListener(_mini_map_object.OnDrag);
        _scroll_rect.listenerLateUpdate.AddListener(_mini_map_object.OnDrag);
        _scroll_rect.SetAutoScrollRate(1.0f, true);
    }
}
