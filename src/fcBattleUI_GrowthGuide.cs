/*
 * Builds a popup that pages through the growth guide entries from the data manager. One toggle per
 * entry is cloned into a horizontal grid, and turning a toggle on shows that entry's bottom text
 * and tip object and scrolls the grid. Arrow buttons and horizontal swipes on the tip area move to
 * the previous or next toggle, wrapping at both ends. The toggles are built once in OnAwake. Each
 * time the popup opens, a random toggle is turned on, which runs the same change handler as a
 * click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcBattleUI_GrowthGuide : fcUI_PopupBase
{
    [SerializeField]
    private fcUIButton 			_cover_X;               // 창 닫기 버튼 바깥 영역 클릭으로도 창 닫기
    [SerializeField]
    private ToggleGroup			_toggleGroup;           // 토글 그룹
    [SerializeField]
    private fcUIToggle			_toggleButtonBase;      // 토글 버튼 베이스
    [SerializeField]
    private GridLayoutGroup		_grid;                  // 그리드
    [SerializeField]
    private Text				_guide_text_top;        // 상단 안내문구 
    [SerializeField]
    private Text				_guide_text_top_desc;   // 상단 안내문구 보너스 설명
    [SerializeField]
    private Text				_guide_text_bottum;     // 하단 안내문구
    [SerializeField]
    private GameObject			_guideTipAttachObj;     // 안내 Tip 부착 오브젝트
    [SerializeField]
    private ScrollRect							_scrollrect;
    [SerializeField]
    private fcUIButton			_buttonLeft;           // 좌측화살표
    [SerializeField]
    private fcUIButton			_buttonRight;          // 우측화살표
    [SerializeField]
    private fcUIButton			_buttonLeft_low;        //  좌측 화살표
    [SerializeField]
    private fcUIButton			_buttonRight_low;       //  우측 화살표
    private fcUI_DragObject							_dragObject;

    /// <summary>
    /// Tip objects created so far; each one is loaded once and then reused by name.
    /// </summary>
    private List<GameObject>	_guideTips = new List<GameObject>();
    /// <summary>
    /// Toggles in guide list order. A toggle's position here is the intoggleIndex that arrow
    /// navigation uses.
    /// </summary>
    private List<fcUIToggle>	_addToggles = new List<fcUIToggle>();


    /// <summary>
    /// Neighbours of the toggle that is on, set by _OnChangeToggle. Both are null until a toggle is
    /// first turned on, and the arrow handlers check for that.
    /// </summary>
    private fcUIToggle			_prevToggle;
    private fcUIToggle			_nextToggle;

    public override fcE_UI_Type p_ui_type {
        get {
            return fcE_UI_Type.Popup_Battle_GrowthGuide;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        _cover_X.onClick.AddListener(call: _CloseWindow);

        // The template stays hidden; only its clones are shown.
        _toggleButtonBase.gameObject.SetActive(false);

        var infoList = fcSingleton<fcDataManager>.Instance._other_data.p_GrowthGuideinfo;

        _addToggles.Clear();

        int index = 0;
        foreach(var x in infoList)
        {
            _AddToggle(info: x, toggleIndex: index); // 토글버튼 추가
            ++index;
        }

        _UpdateGridSize();

        _buttonLeft.onClick.AddListener(_OnClickArrowLeft);
        _buttonRight.onClick.AddListener(_OnClickArrowRight);
        _buttonLeft_low.onClick.AddListener(_OnClickArrowLeft);
        _buttonRight_low.onClick.AddListener(_OnClickArrowRight);
        _guide_text_top.text = fcSingleton<fcGameText>.Instance.GetText("UI_GrowthGuide_Title");
        _guide_text_top_desc.text = fcSingleton<fcGameText>.Instance.GetText("UI_GrowthGuide_Desc");

        _scrollrect.horizontalNormalizedPosition = 0f;

        _dragObject = _guideTipAttachObj.AddComponent<fcUI_DragObject>();
        _dragObject.eventListenerOnEndDrag.AddListener(call: _OnDragEndEvent);
    }


    private void _AddToggle(fcGrowthGuideInfo info, int toggleIndex)
    {
        var new_tog = GameObject.Instantiate(_toggleButtonBase);

        // With the shared group, turning one toggle on turns the previous one off, which is why
        // _OnChangeToggle ignores off events.
        new_tog.group = _toggleGroup;
        int index = info._index;
        int intoggleIndex = toggleIndex;
        // index is the entry's _index and intoggleIndex its position in _addToggles. Both are
        // copied into locals so each listener keeps its own values.
        new_tog.onValueChanged.AddListener((bool isOn)=>
        {
            _OnChangeToggle(index, intoggleIndex,isOn);
        });

        var text = fcUIUtil.FindComponent<Text>(gameobject: new_tog.gameObject, p_name: "Text");
        text.text = fcSingleton<fcGameText>.Instance.GetText(info._topTextKey);

        new_tog.transform.SetParent( _grid.transform, false );
        new_tog.gameObject.SetActive( true );

        _addToggles.Add( new_tog );
    }



    private void _UpdateGridSize()
    {
        var pTrans = _grid.transform;
        // The width is one less than the child count, times cell width plus spacing. Six children
        // with 200-wide cells and spacing 10 give 5 times 210, which is 1050.
        var childCount = ((pTrans.childCount - 1) * (_grid.cellSize.x + _grid.spacing.x));

        // UI 설정
        var gridTrans = _grid.GetComponent<RectTransform>();
        var gridsize = gridTrans.sizeDelta;

        gridsize.x = childCount;
        gridTrans.sizeDelta = gridsize;
    }

	private void _SetGridPosX(int index)
	{
		var infoList = fcSingleton<fcDataManager>.Instance._other_data.p_GrowthGuideinfo;
		// Entries past the middle are shifted one step further and then capped at the count, and
		// the result over the count is the scroll position. With six entries, index 2 gives 2/6,
		// about 0.33. Index 4 becomes 5 and gives about 0.83. Index 6 becomes 7, is capped to 6
		// and gives 1. The index here is the entry's _index, not its toggle position.
		index =  index > infoList.Count/2 ? index + 1 : index;
        if (index > infoList.Count)
            index = infoList.Count;
        _scrollrect.horizontalNormalizedPosition = ( float ) index / (float) infoList.Count;
	}

	/// 처음 위치로 이동
	IEnumerator Start()
    {
        // OnUpdate 처리가 이루어질때까지 기다림.
        yield return null;
        // Waits one frame, then puts the scroll back at its left end.
        _scrollrect.horizontalNormalizedPosition = 0f;
    }

    /// <summary>
    /// UI 열릴때 데이터 체크
    /// </summary>
    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param: param);

        // With no entries there is no toggle to pick, so the popup closes before Next(0, 0) could
        // return 0 and index an empty list.
        if(fcSingleton<fcDataManager>.Instance._other_data.p_GrowthGuideinfo.Count == 0)
        {
            _CloseWindow();
            return;
        }

		// Next excludes its upper bound, so rand is always a valid position. Setting isOn fires
		// onValueChanged and therefore _OnChangeToggle.
		int rand = fcUIUtil.p_Random.Next(0, _addToggles.Count);
		_addToggles[rand].Select();
		_addToggles[rand].isOn = true;
    }



    /// <summary>
    /// 컨텐츠 토글버튼 변경되었음.
    /// </summary>
    /// <param name="index"></param>
    /// <param name="intoggleIndex"></param>
    /// <param name="isOn"></param>
    private void _OnChangeToggle(int index, int intoggleIndex, bool isOn)
    {
        // 체크한 경우에만 컨텐츠 위치 변경
        if (isOn == false )
            return;

        // The entry is found by its _index. If none matches, the texts and tips stay as they were,
        // but the neighbours below are still updated.
        var find = fcSingleton<fcDataManager>.Instance._other_data.p_GrowthGuideinfo.Find(match: x=>x._index == index);

        if( find != null)
        {
            _guide_text_bottum.text = fcSingleton<fcGameText>.Instance.GetText(find._bottumTextkey);
            // A tip already created whose GameObject name equals _TipObjName is reused. Otherwise
            // the prefab is loaded, instantiated under _guideTipAttachObj and kept for later.
            var go = _guideTips.Find(match : x=>x.name == find._TipObjName);
            if(go == null)
            {
                var prefab = fcResourceManager.LoadPrefab(find._TipObjName, fcE_Preload_Type.None);
                GameObject instanceObj = null;
                fcUIUtil.CreateUIInstanceObject(out instanceObj, prefab: prefab, parentNode: _guideTipAttachObj, _userDatakey: string.Empty);
                _guideTips.Add(instanceObj);
                go = instanceObj;
            }

            // Every tip is hidden and then only the chosen one is shown.
            _guideTips.ForEach(action:x =>
            {
                x.SetActive(false);
            });

            go.SetActive(true);

			_SetGridPosX(index);

        }

        // Neighbours wrap around: with five toggles, position 0 gets 4 and 1, and position 4 gets
        // 3 and 0. A single toggle is its own neighbour on both sides.
        _prevToggle = intoggleIndex - 1 < 0 ? _addToggles[_addToggles.Count-1]: _addToggles[intoggleIndex - 1];
        _nextToggle = intoggleIndex +1 >= _addToggles.Count ? _addToggles[0]: _addToggles[intoggleIndex + 1];
    }

    private void _OnClickArrowLeft()
    {
        if(_prevToggle == null)
            return;

        // Selecting the neighbour and turning it on runs _OnChangeToggle through its listener,
        // which updates the content and recomputes both neighbours.
        _prevToggle.Select();
        _prevToggle.isOn = true;
    }

    private void _OnClickArrowRight()
    {
        if (_nextToggle == null)
            return;

        _nextToggle.Select();
        _nextToggle.isOn = true;
    }


    protected override void _CloseWindow()
    {
        base._CloseWindow();
    }

    private void _OnDragEndEvent(PointerEventData eventData)
    {
        if (eventData == null)
            return;

        float dragX = Mathf.Abs(eventData.pressPosition.x - eventData.position.x);
        float dragY = Mathf.Abs(eventData.pressPosition.y - eventData.position.y);

        // 가로 드래그가 아닌 세로 드래그 처리는 무시
        if (dragX < dragY)
            return;

        // A drag to the left that is longer than 30% of the screen width shows the next entry, and
        // one to the right shows the previous. On a screen 1080 pixels wide, the drag must exceed
        // 324 pixels.
        if (eventData.pressPosition.x > eventData.position.x)
        {
            if (dragX > Screen.width * 0.3f)
                _OnClickArrowRight();
        }
        else if (eventData.pressPosition.x < eventData.position.x)
        {
            if (dragX > Screen.width * 0.3f)
                _OnClickArrowLeft();
        }
    }
}
