using UnityEngine;

/// <summary>
/// One shop tab (UI_Shop_ListPanel): Slide_Shop_List .. Slide_Shop_List5 load this same prefab, each
/// instance showing the categories of one shop class (the tab's offset from Slide_Shop_List).
/// </summary>
public class fcUI_ShopListPanel : fcUIBase, fcUI_ISubPanel
{
	[SerializeField] fcUI_ShopScrollPanel _scrollPanel = null;
	[SerializeField] fcUI_Shop_NpcMent _npcMent = null;

	fcE_UI_Type _ui_type = fcE_UI_Type.None;
	bool _isListed = false;

	// The shop panel sets its current tab before it loads the tab's screen, so a new instance takes
	// that tab as its own type.
	public override fcE_UI_Type p_ui_type
	{
		get
		{
			if (_ui_type == fcE_UI_Type.None)
			{
				fcUI_ShopPanel shopPanel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_ShopPanel>(fcE_UI_Type.Slide_Shop_Panel);
				_ui_type = (shopPanel != null && shopPanel.p_current_tab >= fcE_UI_Type.Slide_Shop_List && shopPanel.p_current_tab <= fcE_UI_Type.Slide_Shop_List5) ? shopPanel.p_current_tab : fcE_UI_Type.Slide_Shop_List;
			}
			return _ui_type;
		}
	}

	public int p_shop_class { get { return p_ui_type - fcE_UI_Type.Slide_Shop_List; } }

	protected override void Inner_Bind()
	{
		base.Inner_Bind();
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_EventCostumeList_Update, _OnNotifyUpdateList);
	}

	protected override void Inner_UnBind()
	{
		base.Inner_UnBind();
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Shop_EventCostumeList_Update, _OnNotifyUpdateList);
	}

	protected override void _OpenUI(object param)
	{
		base._OpenUI(param);
		if (!_isListed)
			_UpdateList();
	}

	// Turning the screen off stops the product tiles' timers, so they are set up again when it comes back.
	void OnEnable()
	{
		if (_isListed)
			_UpdateList();
	}

	void _OnNotifyUpdateList(fcSyncSendInfo_Basic sendinfo)
	{
		if (IsActive)
			_UpdateList();
	}

	void _UpdateList()
	{
		_isListed = true;
		if (_scrollPanel != null)
			_scrollPanel.CreateShopScrollList(p_shop_class);

		fcDataInfoShopCategory category = fcSingleton<fcDataManager>.Instance._dataShopCategory.Find(x => x.shopclass == p_shop_class);
		if (_npcMent != null && category != null)
			_npcMent.SetData(category.npcMentGroupKey);
	}

	public void Enter()
	{
		_UpdateList();
	}

	public void Leave()
	{
	}

	public void SlideCompletion()
	{
	}
}
