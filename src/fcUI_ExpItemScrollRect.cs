/*
 * Scroll panel that hosts the experience item grid and shows an empty-state message when there is
 * nothing to list. Awake instantiates the grid prefab under the scroll content and wires the drag,
 * background and close buttons. Open refreshes the grid for a hero and item type, then a coroutine
 * waits for the grid layout to finish before it sizes the content and decides whether the empty
 * text shows. Clicking a background button raises onListenerScrollClose and hides the panel; the
 * close button and Close() hide it without raising that event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class fcUI_ExpItemScrollRect : fcUI_ScrollRect
{
    /// <summary>
    /// Grid instantiated in Awake; it stays null if the prefab does not load, and Open and
    /// FindExpItemDragInfo check for that.
    /// </summary>
    protected fcUI_ExpItemGridLayout _expItemGridLayout;
    [SerializeField] Text _txt_empty;
    fcUIButton _CloseBtn;
    Text _closeText;

    protected UnityEvent _onListenerScrollClose = new UnityEvent();

    /// <summary>
    /// Buttons that close the panel through _OnHandleClickBackground when clicked.
    /// </summary>
    [SerializeField] protected List<fcUIButton> _lstBackground = new List<fcUIButton>();

    public UnityEvent onListenerScrollClose { get { return _onListenerScrollClose; } }
    public List<fcUIButton> lstBackground { get { return _lstBackground; } set { _lstBackground = value; } }

	//==========================================================================================
	//
	//===========================================================================================

	protected override void Awake()
	{
		base.Awake();
		if (_txt_empty == null)
			_txt_empty = fcUIUtil.FindComponent<Text>(gameObject, "Text_Empty");

		fcGameText.SetText("UI_ExpItemScrollRect_EmptyText");
		_txt_empty.text = fcGameText.p_temp_text;

		GameObject goExpItemScrollItemPrefab = fcResourceManager.LoadPrefab("UX_ExpItemSlotGroupItem");
		if (goExpItemScrollItemPrefab)
		{
			GameObject goExpItemScrollItem = Object.Instantiate(goExpItemScrollItemPrefab);
			goExpItemScrollItem.transform.localPosition = Vector3.zero;
			goExpItemScrollItem.transform.localScale = Vector3.one;
			_expItemGridLayout = goExpItemScrollItem.GetComponent<fcUI_ExpItemGridLayout>();
			// The grid is at least as wide as the scroll's default content size, with no minimum
			// height.
			_expItemGridLayout.minimumSize = new Vector2(this.defaultContentSize.x, 0.0f);

			this.listenerBeginDrag.AddListener(delegate (fcUI_ScrollRect scroll_rect)
			{
				// Starting a drag clears the highlight on every slot.
				_expItemGridLayout.SelestOff_ExpItemDragInfo();
			});

			fcUIUtil.ChangeParent(goExpItemScrollItem, this.content.gameObject);
		}

		foreach (fcUIButton btn in _lstBackground)
		{
			if (btn)
				btn.onClick.AddListener(_OnHandleClickBackground);
		}

		_CloseBtn = fcUIUtil.FindComponent< fcUIButton >(gameObject, "Btn");
		// The close button only deactivates the panel; listeners on onListenerScrollClose are not
		// invoked.
		_CloseBtn.onClick.AddListener(delegate ()
		{
			this.gameObject.SetActive(false);
		});

		_closeText = fcUIUtil.FindComponent< Text >(gameObject, "Txt");
		_closeText.text = fcSingleton< fcGameText >.Instance.GetText("UI_SYSTEM_Close");
    }

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Releases the listeners that other code added to the close event.
		_onListenerScrollClose.RemoveAllListeners();
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
		// Sub type 6 reads the render view flag from the object and the card frame flag from the
		// bool: true and false on close, false and true on open.
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.SetActiveEffectCardFrameAndRenderView, (object)true, false);
	}

	//==========================================================================================
	//
	//===========================================================================================

	public void Open( HeroInfo hero_info, fcE_ITEM_TYPE expType )
    {
        this.gameObject.SetActive(true);

        if (_expItemGridLayout != null)
        { 
            _expItemGridLayout.RefreshExpItemList(hero_info, expType);

            // The empty text stays hidden until the layout coroutine has counted the children.
            fcUIUtil.SetActive(_txt_empty, false);
            
            // Restarting the coroutine by name means only the newest Open resizes the content.
            StopCoroutine("_UpdateContentSize");
            StartCoroutine("_UpdateContentSize");
        }
        fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Hero_List_Preview, (int)fcUI_HeroPreviewManager.fcE_Sub_Type.SetActiveEffectCardFrameAndRenderView, false, true);
    }

    IEnumerator _UpdateContentSize()
    {
        // Waits at least one frame so the grid's layout coroutine, started in RefreshExpItemList,
        // can begin before its done flag is read.
        yield return null;
        while (_expItemGridLayout.isUpdateChildPositionDone == false)
            yield return null;

        UpdateContentObjectSize();

        // The empty message shows only when the grid reports zero children.
        if (_expItemGridLayout.childrenCount > 0)
            fcUIUtil.SetActive(_txt_empty, false);
        else
            fcUIUtil.SetActive(_txt_empty, true);

    }

    //==========================================================================================
    //
    //===========================================================================================
    void _OnHandleClickBackground()
    {
        // Listeners run before the panel deactivates.
        _onListenerScrollClose.Invoke();
        this.gameObject.SetActive(false);
    }
    public fcUI_ExpItemDragInfo FindExpItemDragInfo(int itemKey)
    {
        // Returns null when the grid was never created.
        return _expItemGridLayout == null ? null : _expItemGridLayout.FindExpItemDragInfo(itemKey);
    }
}
