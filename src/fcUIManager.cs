/// <summary>
/// Central UI coordinator, kept as a singleton. It creates one canvas per fcE_Canvas_SortOrder,
/// instantiates UI prefabs under those canvases and indexes every fcUIBase by its UI type in
/// _ui_list, so later open and close calls can find them. Popups registered through RegistPopUpUI
/// get their own Canvas and are tracked by GameObject instance ID. OpenPopUp and ClosePopUp push
/// and pop a focus stack and move per-layer sorting indices in 10-step increments inside 100-wide
/// depth bands. UI types whose attribute marks them as Queue popups pass through _popup_queue, so
/// only one shows at a time and the next opens when the previous one closes. Init must run first;
/// after ChangeUIScene picks a scene, the Preload, LoadSceneUI, Start, Update and End calls are
/// forwarded to it.
/// </summary>
public class fcUIManager : fcSingleton<fcUIManager>
{
	/// <summary>
	/// Backed by a static field, so the value belongs to the type rather than to the singleton
	/// instance and outlives any particular instance.
	/// </summary>
	public fcBattleUI_SkillManager _BattleUISkillManager
	{
		get
		{
			return fcUIManager._battleUISkillManager;
		}
		set
		{
			fcUIManager._battleUISkillManager = value;
		}
	}

	/// <summary>
	/// Static-backed like _BattleUISkillManager, so every access reads and writes the same
	/// type-level slot.
	/// </summary>
	public fcUI_CutsceneUiManager cutsceneUiManager
	{
		get
		{
			return fcUIManager._cutsceneUiManager;
		}
		set
		{
			fcUIManager._cutsceneUiManager = value;
		}
	}

	/// <summary>
	/// Assigned only in Init, when the UX_UIBlock prefab loads; it stays null before Init or if
	/// that load fails.
	/// </summary>
	public fcUI_UIBlock UiBlock
	{
		get
		{
			return this._uiBlock;
		}
	}

	/// <summary>
	/// Lazily finds the object named "UI_Camera" and caches its Camera. Because the Unity null
	/// check also treats a destroyed camera as null, a destroyed camera is looked up again on the
	/// next access. If no such object exists, Find returns null and the GetComponent call throws.
	/// </summary>
	public UnityEngine.Camera uiCamera
	{
		get
		{
			if (this._uiCamera == null)
			{
				this._uiCamera = UnityEngine.GameObject.Find("UI_Camera").GetComponent<UnityEngine.Camera>();
			}
			return this._uiCamera;
		}
	}

	/// <summary>
	/// Returns the live list rather than a copy, so callers change the manager's own storage.
	/// </summary>
	public System.Collections.Generic.List<fcUI_StageOpenAnimationInfo> lstStageOpenAnimationInfo
	{
		get
		{
			return this._lstStageOpenAnimationInfo;
		}
	}

	public System.Collections.Generic.List<fcUIMessage_ActivityComplete> lstQuestActivityComplete
	{
		get
		{
			return this._lstQuestActivityComplete;
		}
	}

	/// <summary>
	/// Holds fcE_UI_Type.Count until OpenUI records a main-scene window, so Count means that
	/// nothing has been recorded yet.
	/// </summary>
	public fcE_UI_Type p_last_OpenUIType_mainScene
	{
		get
		{
			return this._last_OpenUIType_mainScene;
		}
	}

	/// <summary>
	/// Top of _popup_stack, or null when no registered popup is open; ClosePopUp and OpenPopUp keep
	/// the two in step.
	/// </summary>
	public fcUI_IPopUp p_currentFocusPopup
	{
		get
		{
			return this._currentFocusPopup;
		}
	}

	/// <summary>
	/// Reports the sorting index that a registered popup's depth band currently holds, looked up by
	/// its root canvas sorting order. It returns false with -1 for popups that were never
	/// registered.
	/// </summary>
	public bool TryGetPopupIndex(fcUI_IPopUp ipopup, out int popupindex)
	{
		popupindex = -1;
		fcUIManager.fcui_PopUpControlInfo controlInfo;
		if (this._dicPopupUI.TryGetValue(ipopup.gameObject.GetInstanceID(), out controlInfo))
		{
			// Used as the key when no Canvas is found on or above the popup.
			int rootSortingOrder = 1000;
			UnityEngine.Canvas componentInParent = ipopup.gameObject.GetComponentInParent<UnityEngine.Canvas>();
			if (componentInParent != null)
			{
				rootSortingOrder = componentInParent.rootCanvas.sortingOrder;
			}
			// rootCanvas.sortingOrder works as a key because _AddCanvas sets each canvas's
			// sortingOrder to its enum value, which is exactly how _InitDepthIndex keys the table.
			popupindex = this.GetPopupIndex(rootSortingOrder, controlInfo._depth);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the current slot for a root sort order and depth band. It returns -1 when the depth
	/// lies outside Depth1..Count-1 or the sort order is not a key; only fcE_Canvas_SortOrder
	/// values are keys. Example: with key 500 untouched since reset, depth index 1 gives 500 +
	/// 1*100 = 600.
	/// </summary>
	public int GetPopupIndex(int sort_oder, fcE_PopupDepth depth)
	{
		if (depth < fcE_PopupDepth.Depth1 || depth >= fcE_PopupDepth.Count)
		{
			return -1;
		}
		System.Collections.Generic.List<int> list = null;
		if (this._popup_depth_index.TryGetValue(sort_oder, out list))
		{
			return list[(int)depth];
		}
		return -1;
	}

	/// <summary>
	/// Parent for effects: the focused popup, so that effects layer with it, or otherwise the
	/// Effect canvas. GetCanvas returns null when the Effect canvas is not loaded, and .gameObject
	/// would then throw.
	/// </summary>
	public UnityEngine.GameObject p_CurrentEffectCanvasOb
	{
		get
		{
			if (this._currentFocusPopup == null)
			{
				return this.GetCanvas(fcE_Canvas_SortOrder.Effect).gameObject;
			}
			return this._currentFocusPopup.gameObject;
		}
	}

	/// <summary>
	/// Registers each GameObject once, by instance ID. A second call is ignored and keeps the first
	/// depth. The popup gets its own Canvas and a GraphicRaycaster, so it can sort and take clicks
	/// independently of its parent canvas. It is then hidden, and fcUI_PopUpChecker is attached,
	/// which _CloseQueuePopup later uses for DelayOpen.
	/// </summary>
	public void RegistPopUpUI(fcUI_IPopUp popui, fcE_PopupDepth depth = fcE_PopupDepth.Depth1)
	{
		if (this._dicPopupUI.ContainsKey(popui.gameObject.GetInstanceID()))
		{
			return;
		}
		fcUIManager.fcui_PopUpControlInfo controlInfo = new fcUIManager.fcui_PopUpControlInfo(popui, depth);
		this._dicPopupUI.Add(popui.gameObject.GetInstanceID(), controlInfo);
		UnityEngine.Canvas popupCanvas = popui.gameObject.GetComponent<UnityEngine.Canvas>();
		if (popupCanvas == null)
		{
			popupCanvas = popui.gameObject.AddComponent<UnityEngine.Canvas>();
		}
		popui.gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
		// Registered popups start hidden; nothing here shows them.
		popui.gameObject.SetActive(false);
		popui.gameObject.AddComponent<fcUI_PopUpChecker>();
	}

	/// <summary>
	/// Undoes RegistPopUpUI for a registered popup. Object.Destroy takes effect at the end of the
	/// frame, so the components still exist for the rest of the current frame. The popup is not
	/// removed from _popup_stack here.
	/// </summary>
	public void ReleasePopUpUI(fcUI_IPopUp popui)
	{
		if (!this._dicPopupUI.ContainsKey(popui.gameObject.GetInstanceID()))
		{
			return;
		}
		UnityEngine.Object.Destroy(popui.gameObject.GetComponent<UnityEngine.UI.GraphicRaycaster>());
		UnityEngine.Object.Destroy(popui.gameObject.GetComponent<UnityEngine.Canvas>());
		UnityEngine.Object.Destroy(popui.gameObject.GetComponent<fcUI_PopUpChecker>());
		this._dicPopupUI.Remove(popui.gameObject.GetInstanceID());
	}

	/// <summary>
	/// Popups that were never registered are ignored. The push and the focus assignment must come
	/// before _PopUpUICanvasControl: that method resets the whole depth table instead of bumping a
	/// slot whenever _currentFocusPopup is null.
	/// </summary>
	public void OpenPopUp(fcUI_IPopUp popui)
	{
		if (!this._dicPopupUI.ContainsKey(popui.gameObject.GetInstanceID()))
		{
			return;
		}
		this._popup_stack.Push(popui);
		this._currentFocusPopup = popui;
		this._PopUpUICanvasControl(true, popui);
		// Any open popup freezes dragging of the main slide panel.
		this.LockMainSlideDrag(true);
		// Tutorial conditions are rechecked and run only after a scene change has finished, so
		// popups opened during loading do not start tutorials.
		if (fcUI_LoadingSceneManager.instance.isDoneChangeScene)
		{
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.Pregame);
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.OpenWindow);
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.Character_HP);
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_GradeUp);
			fcSingleton<fcTutorialManager>.Instance.Run();
		}
	}

	/// <summary>
	/// The stack is popped without checking that popui is on top, and focus moves to whatever is
	/// then on top. Focus is updated before _PopUpUICanvasControl runs, so when the last popup
	/// closes, focus is null and the depth table is reset rather than decremented.
	/// </summary>
	public void ClosePopUp(fcUI_IPopUp popui)
	{
		if (!this._dicPopupUI.ContainsKey(popui.gameObject.GetInstanceID()))
		{
			return;
		}
		if (this._popup_stack.Count > 0)
		{
			this._popup_stack.Pop();
			this._currentFocusPopup = ((this._popup_stack.Count <= 0) ? null : this._popup_stack.Peek());
		}
		else
		{
			this._currentFocusPopup = null;
		}
		this._PopUpUICanvasControl(false, popui);
		// Unlocks dragging only if this close emptied the stack.
		this.LockMainSlideDrag(false);
		// Advances the popup queue when the closed popup is a Queue-type UI.
		this.NextPopupCheck(popui);
		if (fcUI_LoadingSceneManager.instance.isDoneChangeScene)
		{
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.Pregame);
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.OpenWindow);
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.Character_HP);
			fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_GradeUp);
			fcSingleton<fcTutorialManager>.Instance.Run();
		}
	}

	/// <summary>
	/// Moves every stacked popup into a list before closing any of them, so each window's close
	/// path runs while the stack is already empty. The stack is then cleared and the depth table
	/// reset.
	/// </summary>
	public void CloseAllPopUpUI()
	{
		System.Collections.Generic.List<fcUIBase> list = new System.Collections.Generic.List<fcUIBase>();
		while (this._popup_stack.Count > 0)
		{
			// The cast through object requires every stacked popup to be an fcUIBase; any other
			// type throws InvalidCastException.
			list.Add((fcUIBase)(object)this._popup_stack.Pop());
		}
		foreach (fcUIBase uibase in list)
		{
			CloseWindow(uibase);
		}
		this._popup_stack.Clear();
		this._InitDepthIndex();
	}

	/// <summary>
	/// Rebuilds the depth table. For each fcE_Canvas_SortOrder value v there is a list of Count
	/// slots, and slot i starts at v + i*100. Example: if v were 300 and Count were 3, the list
	/// would be [300, 400, 500].
	/// </summary>
	private void _InitDepthIndex()
	{
		this._popup_depth_index.Clear();
		System.Array values = System.Enum.GetValues(typeof(fcE_Canvas_SortOrder));
		foreach (object obj in values)
		{
			fcE_Canvas_SortOrder sortOrder = (fcE_Canvas_SortOrder)((int)obj);
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>((int)fcE_PopupDepth.Count);
			this._popup_depth_index.Add((int)sortOrder, list);
			for (int i = 0; i < (int)fcE_PopupDepth.Count; i++)
			{
				list.Add((int)sortOrder + i * _popup_depthIndex_gap);
			}
		}
	}

	/// <summary>
	/// Closes by UI type, so CloseWindow picks the first active instance of that type. That
	/// instance is not necessarily the focused object when several objects share the type.
	/// </summary>
	public void ForcePopUpChange()
	{
		if (this._currentFocusPopup != null)
		{
			fcSingleton<fcUIManager>.Instance.CloseWindow(this._currentFocusPopup.p_ui_type);
		}
	}

	/// <summary>
	/// Puts one slot back to its base, sort_order_type + depth*100, when it has fallen below that
	/// base.
	/// </summary>
	private void _ResetPopUpIndex(int sort_order_type, fcE_PopupDepth depth)
	{
		System.Collections.Generic.List<int> list = null;
		if (this._popup_depth_index.TryGetValue(sort_order_type, out list))
		{
			list[(int)depth] = sort_order_type + (int)depth * _popup_depthIndex_gap;
		}
	}

	/// <summary>
	/// Moves the popup's depth slot up 10 on open and down 10 on close, so each popup opened in the
	/// same band sorts above the one before it. When nothing is focused, the whole table is rebuilt
	/// instead. Example: root 500, depth index 0: open gives 510, a second open gives 520, a close
	/// gives 510, and the final close with an empty stack resets the slot to 500.
	/// </summary>
	private void _PopUpUICanvasControl(bool open, fcUI_IPopUp ipopup)
	{
		fcUIManager.fcui_PopUpControlInfo controlInfo = null;
		if (!this._dicPopupUI.TryGetValue(ipopup.gameObject.GetInstanceID(), out controlInfo))
		{
			return;
		}
		int rootSortingOrder = 1000;
		UnityEngine.Canvas componentInParent = ipopup.gameObject.GetComponentInParent<UnityEngine.Canvas>();
		if (componentInParent != null)
		{
			rootSortingOrder = componentInParent.rootCanvas.sortingOrder;
		}
		// Reached on the last close, because ClosePopUp clears focus before calling this method.
		if (this._currentFocusPopup == null)
		{
			this._InitDepthIndex();
			return;
		}
		System.Collections.Generic.List<int> list = null;
		if (this._popup_depth_index.TryGetValue(rootSortingOrder, out list))
		{
			if (open)
			{
				list[(int)controlInfo._depth] += _popupindexValue;
			}
			else
			{
				list[(int)controlInfo._depth] -= _popupindexValue;
			}
			// Keeps a slot from dropping below its band base. Example: a close at 500 gives 490,
			// which is below 500, so the slot is reset to 500.
			if (list[(int)controlInfo._depth] < rootSortingOrder + (int)controlInfo._depth * _popup_depthIndex_gap)
			{
				this._ResetPopUpIndex(rootSortingOrder, controlInfo._depth);
			}
		}
	}

	/// <summary>
	/// Returns the emoticon code as a one-character string, or empty when the list is not loaded.
	/// The index reads the list position, which follows the order in which matching rows appeared
	/// in the file. Convert.ToChar throws for codes outside 0..65535.
	/// </summary>
	public string GetEmoticon(fcE_EMOTICON_TYPE type)
	{
		if (this._EmoticonList.Count == 0)
		{
			return string.Empty;
		}
		return System.Convert.ToChar(this._EmoticonList[(int)type]).ToString();
	}

	/// <summary>
	/// Same lookup as GetEmoticon without the conversion to a character; it returns 0 when nothing
	/// is loaded.
	/// </summary>
	public int GetEmoticonCode(fcE_EMOTICON_TYPE type)
	{
		if (this._EmoticonList.Count == 0)
		{
			return 0;
		}
		return this._EmoticonList[(int)type];
	}

	/// <summary>
	/// Returns true as long as the sheet loads, even if some rows fail inside SetEmoticonData. The
	/// list is never cleared, so a second call appends duplicates.
	/// </summary>
	public bool LoadDataEmoticonList()
	{
		fcDataLoader loader = new fcDataLoader();
		if (!loader.LoadText("EmoticonList.txt"))
		{
			return false;
		}
		fcDataSheet sheet = loader.FindSheet("EmoticonList.txt");
		if (sheet == null)
		{
			return false;
		}
		sheet.Begin();
		while (sheet.Next())
		{
			this.SetEmoticonData(sheet);
		}
		return true;
	}

	/// <summary>
	/// Reads Name and Code, and appends the code only when the trimmed Name exactly matches an
	/// fcE_EMOTICON_TYPE name (case-sensitive). A row with an unknown name or a missing field adds
	/// nothing and returns false; LoadDataEmoticonList ignores that result.
	/// </summary>
	private bool SetEmoticonData(fcDataSheet data_sheet)
	{
		string text = string.Empty;
		int emoticonCode = 0;
		if (!data_sheet.GetData<string>("Name", ref text, false))
		{
			return false;
		}
		text = text.Trim();
		if (!data_sheet.GetData<int>("Code", ref emoticonCode, false))
		{
			return false;
		}
		bool isKnownEmoticon = false;
		foreach (object obj in System.Enum.GetValues(typeof(fcE_EMOTICON_TYPE)))
		{
			fcE_EMOTICON_TYPE emoticonType = (fcE_EMOTICON_TYPE)((int)obj);
			if (text == emoticonType.ToString())
			{
				this._EmoticonList.Add(emoticonCode);
				isKnownEmoticon = true;
				break;
			}
		}
		return isKnownEmoticon;
	}

	/// <summary>
	/// Depth-first search of goUI's descendants, not goUI itself, for the first Text component.
	/// Each child is checked, then that child's whole subtree, before the next sibling. The first
	/// Text found is set and its GameObject returned; null means nothing matched.
	/// </summary>
	public UnityEngine.GameObject SetUILabel(UnityEngine.GameObject goUI, string strText)
	{
		if (goUI == null)
		{
			return null;
		}
		UnityEngine.GameObject result = null;
		UnityEngine.UI.Text text = null;
		foreach (object obj in goUI.transform)
		{
			UnityEngine.Transform transform = (UnityEngine.Transform)obj;
			text = transform.gameObject.GetComponent<UnityEngine.UI.Text>();
			if (text != null)
			{
				text.text = strText;
				return transform.gameObject;
			}
			result = this.SetUILabel(transform.gameObject, strText);
			if (result != null)
			{
				return result;
			}
		}
		return null;
	}

	/// <summary>
	/// Finds the Text by name through fcUIUtil.FindComponent and returns null when it is not found,
	/// so callers can tell whether the label existed.
	/// </summary>
	public UnityEngine.GameObject SetUILabel(UnityEngine.GameObject goUI, string strUI, string strText)
	{
		if (goUI == null)
		{
			return null;
		}
		UnityEngine.UI.Text text = null;
		fcUIUtil.FindComponent<UnityEngine.UI.Text>(goUI, strUI, ref text, false);
		if (text == null)
		{
			return null;
		}
		text.text = strText;
		return text.gameObject;
	}

	/// <summary>
	/// Lazily loads one shared message box on the Popup canvas, adding the script if the prefab
	/// lacks it, and reuses that instance on later calls. An empty openSound selects the default
	/// popup sound.
	/// </summary>
	public void ShowMessageBox(string message, fcE_MESSAGEBOX_TYPE messageType = fcE_MESSAGEBOX_TYPE.OK, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> callBack = null, float closeMessageBoxTime = 0f, string openSound = "")
	{
		fcUI_MessageBox.Info data = new fcUI_MessageBox.Info
		{
			_message = message,
			_message_type = messageType,
			_call_back = callBack,
			_close_time = closeMessageBoxTime
		};
		if (this._message_box == null)
		{
			this._message_box = this.LoadUI<fcUI_MessageBox>(fcE_UI_Type.Popup_Common_MessageBox, fcE_Canvas_SortOrder.Popup, true, false, true);
		}
		if (this._message_box != null)
		{
			// Only an exact empty string falls back to the default; a null openSound is not equal
			// to string.Empty and is assigned as-is.
			this._message_box.soundNameOpen = ((!(openSound == string.Empty)) ? openSound : AssetName.Sound.UISOUND_COMMON_POPUP_OPEN);
			OpenUI(this._message_box, data);
		}
	}

	/// <summary>
	/// Same flow as ShowMessageBox with a separate cached toast instance; the type is always OK.
	/// </summary>
	public void ShowMessageBox_Toast(string message, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> callBack = null, float closeMessageBoxTime = 0f, string openSound = "")
	{
		fcUI_MessageBox.Info data = new fcUI_MessageBox.Info
		{
			_message = message,
			_message_type = fcE_MESSAGEBOX_TYPE.OK,
			_call_back = callBack,
			_close_time = closeMessageBoxTime
		};
		if (this._message_box_toast == null)
		{
			this._message_box_toast = this.LoadUI<fcUI_MessageBox_Toast>(fcE_UI_Type.Popup_Common_MessageBox_Toast, fcE_Canvas_SortOrder.Popup, true, false, true);
		}
		if (this._message_box_toast != null)
		{
			this._message_box_toast.soundNameOpen = ((!(openSound == string.Empty)) ? openSound : AssetName.Sound.UISOUND_COMMON_POPUP_OPEN);
			OpenUI(this._message_box_toast, data);
		}
	}

	/// <summary>
	/// Unlike the other message boxes, this one opens by UI type through OpenUI(fcE_UI_Type, ...),
	/// so the queue gate in _CheckPopupUIOpen applies to it. The cached instance is used only for
	/// the null check; OpenUI finds the object again through _ui_list.
	/// </summary>
	public void ShowMessageBoxQueue(string message, fcE_MESSAGEBOX_TYPE messageType, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> callBack = null, float closeMessageBoxTime = 0f)
	{
		fcUI_MessageBox.Info param = new fcUI_MessageBox.Info
		{
			_message = message,
			_message_type = messageType,
			_call_back = callBack,
			_close_time = closeMessageBoxTime
		};
		if (this._message_box_queue == null)
		{
			this._message_box_queue = this.LoadUI<fcUI_MessageBox_Queue>(fcE_UI_Type.Popup_Common_MessageBox_Queue, fcE_Canvas_SortOrder.Popup, true, false, true);
		}
		if (this._message_box_queue != null)
		{
			this.OpenUI(fcE_UI_Type.Popup_Common_MessageBox_Queue, param, fcE_Canvas_SortOrder.Popup);
		}
	}

	/// <summary>
	/// Resolves text_key through fcGameText, then follows ShowMessageBox.
	/// </summary>
	public void ShowMessageBoxFromGameText(string text_key, fcE_MESSAGEBOX_TYPE messageType = fcE_MESSAGEBOX_TYPE.OK, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> callBack = null, float closeMessageBoxTime = 0f, string openSound = "")
	{
		this.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(text_key, true), messageType, callBack, closeMessageBoxTime, openSound);
	}

	/// <summary>
	/// Resolves text_key through fcGameText, then follows ShowSystemMessageBox.
	/// </summary>
	public void ShowSystemMessageBosFromGameText(string text_key, fcE_MESSAGEBOX_TYPE messageType = fcE_MESSAGEBOX_TYPE.OK, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> callBack = null, float closeMessageBoxTime = 0f)
	{
		this.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText(text_key, true), messageType, callBack, closeMessageBoxTime);
	}

	/// <summary>
	/// Loads onto the SystemMessage canvas. After opening, the box's own Canvas is forced to
	/// override sorting at the SystemMessage order. This is done after OpenUI, so the values set
	/// here are the ones left in place.
	/// </summary>
	public void ShowSystemMessageBox(string message, fcE_MESSAGEBOX_TYPE messageType, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> callBack = null, float closeMessageBoxTime = 0f)
	{
		fcUI_MessageBox.Info param = new fcUI_MessageBox.Info
		{
			_message = message,
			_message_type = messageType,
			_call_back = callBack,
			_close_time = closeMessageBoxTime
		};
		if (this._system_message_box == null)
		{
			this._system_message_box = this.LoadUI<fcUI_MessageBox_System>(fcE_UI_Type.Popup_Common_MessageBox_System, fcE_Canvas_SortOrder.SystemMessage, true, false, true);
		}
		if (this._system_message_box != null)
		{
			OpenUI(this._system_message_box, param);
			UnityEngine.Canvas messageBoxCanvas = this._system_message_box.GetComponent<UnityEngine.Canvas>();
			if (messageBoxCanvas != null)
			{
				messageBoxCanvas.overrideSorting = true;
				messageBoxCanvas.sortingOrder = (int)fcE_Canvas_SortOrder.SystemMessage;
			}
		}
	}

	/// <summary>
	/// Loaded with add_script false, so a prefab without fcUI_MessageBox_Confirm leaves the field
	/// null and the call does nothing. The box is shown through its own ShowMessageBox rather than
	/// through OpenUI.
	/// </summary>
	public void ShowConfirmMessageBox(string message, string confirm, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> callBack = null)
	{
		if (this._message_box_confirm == null)
		{
			this._message_box_confirm = this.LoadUI<fcUI_MessageBox_Confirm>(fcE_UI_Type.Popup_Common_MessageBoxConfirm, fcE_Canvas_SortOrder.Popup, false, false, false);
		}
		if (this._message_box_confirm != null)
		{
			this._message_box_confirm.ShowMessageBox(message, confirm, callBack);
		}
	}

	public void ShowMessageBoxScroll(string title, string message)
	{
		// Reuses the first registered instance of this type, whether it is active or not, before
		// loading a new one.
		fcUI_MessageBoxScroll messageBoxScroll = this.GetUI<fcUI_MessageBoxScroll>(fcE_UI_Type.Popup_Common_MessageBoxScroll);
		if (messageBoxScroll == null)
		{
			messageBoxScroll = fcSingleton<fcUIManager>.Instance.LoadUI<fcUI_MessageBoxScroll>(fcE_UI_Type.Popup_Common_MessageBoxScroll, fcE_Canvas_SortOrder.Popup, false, false, false);
		}
		messageBoxScroll.SetData(title, message);
		OpenUI(messageBoxScroll, null);
	}

	/// <summary>
	/// The static CloseWindow ignores null, so this does nothing if the system box was never
	/// loaded.
	/// </summary>
	public void CloseSystemMessageBox()
	{
		CloseWindow(this._system_message_box);
	}

	/// <summary>
	/// A filled login-scene slot means Init already ran, so repeated calls return at once.
	/// Otherwise it creates one fcUIScene per listed game scene type, seeds the depth table, and
	/// builds the WaitingMessage and SystemMessage canvases tagged with fcUI_DontDestroyObject. It
	/// then loads the waiting-message and UI-block prefabs onto the WaitingMessage canvas.
	/// </summary>
	public void Init()
	{
		if (this._ui_scenes[(int)fcE_GAME_SCENE_TYPE.LoginScene] != null)
		{
			return;
		}
		this._ui_scenes[(int)fcE_GAME_SCENE_TYPE.LoginScene] = new fcUISceneLogin();
		this._ui_scenes[(int)fcE_GAME_SCENE_TYPE.MainScene] = new fcUISceneMain();
		this._ui_scenes[(int)fcE_GAME_SCENE_TYPE.BattleScene] = new fcUISceneBattle();
		this._ui_scenes[(int)fcE_GAME_SCENE_TYPE.StoryScene] = new fcUISceneStory();
		this._InitDepthIndex();
		this._AddCanvas(fcE_Canvas_SortOrder.WaitingMessage);
		// _AddCanvas may reuse an existing object with the canvas name, or may fail to instantiate
		// one, hence the null check.
		UnityEngine.Canvas canvas = this.GetCanvas(fcE_Canvas_SortOrder.WaitingMessage);
		if (canvas != null)
		{
			canvas.gameObject.AddComponent<fcUI_DontDestroyObject>();
		}
		this.LoadUI("UX_WaitingMessage", fcE_Canvas_SortOrder.WaitingMessage, false, false);
		UnityEngine.GameObject gameObject = this.LoadUI("UX_UIBlock", fcE_Canvas_SortOrder.WaitingMessage, false, false);
		if (gameObject != null)
		{
			this._uiBlock = gameObject.AddComponent<fcUI_UIBlock>();
		}
		this._AddCanvas(fcE_Canvas_SortOrder.SystemMessage);
		canvas = this.GetCanvas(fcE_Canvas_SortOrder.SystemMessage);
		if (canvas != null)
		{
			canvas.gameObject.AddComponent<fcUI_DontDestroyObject>();
		}
	}

	/// <summary>
	/// Indexed by scene type; any slot that Init did not fill is null.
	/// </summary>
	public fcUIScene GetUIScene(fcE_GAME_SCENE_TYPE scene_type)
	{
		return this._ui_scenes[(int)scene_type];
	}

	public fcUIScene GetCurrentUIScene()
	{
		return this._current_scene;
	}

	/// <summary>
	/// PreloadSceneUI, LoadSceneUI and StartSceneUI use the selected scene without a null check, so
	/// this call must come first.
	/// </summary>
	public void ChangeUIScene(fcE_GAME_SCENE_TYPE scene_type)
	{
		this._current_scene = this._ui_scenes[(int)scene_type];
	}

	public void PreloadSceneUI()
	{
		this._current_scene.Preload();
	}

	/// <summary>
	/// Canvases are rebuilt before the scene loads its UI, so the LoadUI calls made by the scene
	/// find their parent canvas.
	/// </summary>
	public void LoadSceneUI()
	{
		this._LoadCanvasUI();
		this._current_scene.LoadSceneUI();
	}

	public void StartSceneUI()
	{
		this._current_scene.Start();
	}

	public void UpdateSceneUI()
	{
		// The null guard lets this run every frame, even before ChangeUIScene.
		if (this._current_scene != null)
		{
			this._current_scene.Update();
		}
	}

	/// <summary>
	/// Teardown order: system box, waiting message, the scene's End, then the UI index, the popup
	/// queue and the popup stack are cleared. Message-box fields are kept; Unity's null check
	/// treats destroyed ones as null, so the Show methods load them again. _dicPopupUI, the depth
	/// table and _last_dequeue are not cleared here.
	/// </summary>
	public void EndSceneUI()
	{
		this.CloseSystemMessageBox();
		if (fcUI_WaitingMessageManager.instance != null)
		{
			fcUI_WaitingMessageManager.instance.Close();
		}
		if (this._current_scene != null)
		{
			this._current_scene.End();
		}
		this._ui_list.Clear();
		this._popup_queue.Clear();
		this._popup_stack.Clear();
	}

	/// <summary>
	/// Opens by type. The queue gate comes first. Then the first non-null instance in _ui_list is
	/// used, active or not, and only if none exists is the prefab loaded onto the sort_order canvas
	/// without adding a script. In the main scene, once loading is done, the type is recorded as
	/// the last opened unless it is excluded. Finally fcUIBase's non-public OpenUI runs through
	/// _OpenUI.
	/// </summary>
	public void OpenUI(fcE_UI_Type ui_type, object param = null, fcE_Canvas_SortOrder sort_order = fcE_Canvas_SortOrder.Popup)
	{
		if (!this._CheckPopupUIOpen(ui_type, param, sort_order))
		{
			return;
		}
		fcUIBase targetUI = null;
		// GetUIList inserts an empty list on a miss, so it returns a list here.
		System.Collections.Generic.List<fcUIBase> uilist = this.GetUIList(ui_type);
		if (uilist != null)
		{
			for (int i = 0; i < uilist.Count; i++)
			{
				if (!(uilist[i] == null))
				{
					targetUI = uilist[i];
					break;
				}
			}
		}
		if (targetUI == null)
		{
			// With add_script false this returns null when the prefab has no component assignable
			// to fcUIBase, and the method then stops.
			targetUI = fcSingleton<fcUIManager>.Instance.LoadUI<fcUIBase>(ui_type, sort_order, false, false, false);
		}
		if (targetUI == null)
		{
			return;
		}
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene && fcUI_LoadingSceneManager.instance.isDoneChangeScene && this._canNotBe_last_OpenUI(ui_type))
		{
			this._last_OpenUIType_mainScene = ui_type;
		}
		this._OpenUI(targetUI, param);
	}

	/// <summary>
	/// Returns true when the type may be recorded as the last main-scene UI; the chat, chat item
	/// menu and friend-visit popups return false and are never recorded.
	/// </summary>
	private bool _canNotBe_last_OpenUI(fcE_UI_Type uitype)
	{
		switch (uitype)
		{
		case fcE_UI_Type.Popup_Common_Chatting:
		case fcE_UI_Type.Popup_Common_ChatItemMenu:
		case fcE_UI_Type.Popup_Hero_Lobby_Friend_Visit:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Invokes fcUIBase's non-public instance OpenUI through reflection, passing param as its
	/// single argument; the method lookup is repeated on every call. Afterwards the OpenWindow
	/// tutorial condition is rechecked, but without the scene-loaded check and without Run, unlike
	/// OpenPopUp.
	/// </summary>
	private void _OpenUI(fcUIBase open_ui, object param)
	{
		System.Type uiBaseType = typeof(fcUIBase);
		System.Reflection.MethodInfo method = uiBaseType.GetMethod("OpenUI", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		method.Invoke(open_ui, new object[]
		{
			param
		});
		fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.OpenWindow);
	}

	private void NextPopupCheck(fcUI_IPopUp close_ui)
	{
		// Popups whose attribute is not Queue do not touch the queue when they close.
		fcE_UI_Popup_Type uiattrPopupType = fcUIUtil.GetUIAttrPopupType(close_ui.p_ui_type);
		if (uiattrPopupType != fcE_UI_Popup_Type.Queue)
		{
			return;
		}
		this._CloseQueuePopup(close_ui);
	}

	/// <summary>
	/// The closing popup is taken to be the queue head and is dequeued. If the queue is now empty,
	/// _last_dequeue is cleared. If the new head has the same UI type, reopening is handed to the
	/// popup's fcUI_PopUpChecker through DelayOpen and the head stays queued. Otherwise the head is
	/// marked shown and opened. Example: queue [A1, A2, B]; closing A dequeues A1 and delays A2;
	/// OpenQueueDelayPopup opens A2; closing it dequeues A2 and opens B.
	/// </summary>
	private void _CloseQueuePopup(fcUI_IPopUp close_ui)
	{
		if (this._popup_queue.Count == 0)
		{
			this._last_dequeue = null;
			return;
		}
		fcUIManager.QueuePopupInfo queuePopupInfo = this._popup_queue.Dequeue();
		if (this._popup_queue.Count == 0)
		{
			this._last_dequeue = null;
			return;
		}
		fcUIManager.QueuePopupInfo nextQueuePopupInfo = this._popup_queue.Peek();
		if (queuePopupInfo._uitype == nextQueuePopupInfo._uitype)
		{
			fcUI_PopUpChecker popupChecker = close_ui.gameObject.GetComponent<fcUI_PopUpChecker>();
			popupChecker.DelayOpen();
			return;
		}
		this._last_dequeue = nextQueuePopupInfo;
		// _show lets _CheckPopupUIOpen pass this exact type once, instead of enqueueing it a
		// second time.
		this._last_dequeue._show = true;
		this.OpenUI(nextQueuePopupInfo._uitype, nextQueuePopupInfo._param, nextQueuePopupInfo._sort_order);
	}

	/// <summary>
	/// Opens the queue head without removing it; it is dequeued when that popup closes, through
	/// _CloseQueuePopup.
	/// </summary>
	public void OpenQueueDelayPopup()
	{
		if (this._popup_queue.Count == 0)
		{
			this._last_dequeue = null;
			return;
		}
		fcUIManager.QueuePopupInfo queuePopupInfo = this._popup_queue.Peek();
		this._last_dequeue = queuePopupInfo;
		this._last_dequeue._show = true;
		this.OpenUI(queuePopupInfo._uitype, queuePopupInfo._param, queuePopupInfo._sort_order);
	}

	/// <summary>
	/// Linear scan of pending and showing queue entries, compared by UI type only.
	/// </summary>
	public bool ExistQueuePopup(fcE_UI_Type check_ui)
	{
		foreach (fcUIManager.QueuePopupInfo queuePopupInfo in this._popup_queue)
		{
			if (queuePopupInfo._uitype == check_ui)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Gate used by OpenUI. Non-Queue types always pass. A Queue type passes once if it matches the
	/// entry just marked shown, and that use consumes _last_dequeue. Any other Queue request goes
	/// to _PushQueuePopup, which lets it through only when the queue was empty.
	/// </summary>
	private bool _CheckPopupUIOpen(fcE_UI_Type open_ui, object param, fcE_Canvas_SortOrder sort_order)
	{
		fcE_UI_Popup_Type uiattrPopupType = fcUIUtil.GetUIAttrPopupType(open_ui);
		if (uiattrPopupType == fcE_UI_Popup_Type.None)
		{
			return true;
		}
		if (uiattrPopupType != fcE_UI_Popup_Type.Queue)
		{
			return true;
		}
		if (this._last_dequeue != null && this._last_dequeue._show && this._last_dequeue._uitype == open_ui)
		{
			// Clearing the entry here means a later OpenUI of the same type is enqueued instead of
			// passing straight through.
			this._last_dequeue = null;
			return true;
		}
		return this._PushQueuePopup(open_ui, param, sort_order);
	}

	/// <summary>
	/// If anything is queued, the request waits and false blocks the open. With an empty queue, the
	/// entry becomes the head, to be dequeued when it closes, and opens now. Example: open A on an
	/// empty queue, and A shows; open B while A is up, and B is queued with false; when A closes, B
	/// opens.
	/// </summary>
	private bool _PushQueuePopup(fcE_UI_Type opne_ui, object param, fcE_Canvas_SortOrder sort_order)
	{
		fcUIManager.QueuePopupInfo queuePopupInfo = new fcUIManager.QueuePopupInfo(opne_ui, param, sort_order);
		if (this._popup_queue.Count > 0)
		{
			this._popup_queue.Enqueue(queuePopupInfo);
			return false;
		}
		// Set with _show still false, so this entry does not satisfy the bypass check in
		// _CheckPopupUIOpen.
		this._last_dequeue = queuePopupInfo;
		this._popup_queue.Enqueue(queuePopupInfo);
		return true;
	}

	/// <summary>
	/// Static shortcut. It ignores null, including destroyed objects through Unity's null check,
	/// and calls _OpenUI directly, skipping the queue gate and last-opened tracking.
	/// </summary>
	public static void OpenUI(fcUIBase open_ui, object param = null)
	{
		if (open_ui == null)
		{
			return;
		}
		fcSingleton<fcUIManager>.Instance._OpenUI(open_ui, param);
	}

	/// <summary>
	/// Closes the first active instance of the type. If none is found, it falls back to the cached
	/// system message box when its type matches; after EndSceneUI clears _ui_list that box is no
	/// longer listed, so it can only be matched here.
	/// </summary>
	public void CloseWindow(fcE_UI_Type ui_type)
	{
		System.Collections.Generic.List<fcUIBase> uilist = this.GetUIList(ui_type);
		if (uilist == null)
		{
			return;
		}
		fcUIBase targetUI = null;
		for (int i = 0; i < uilist.Count; i++)
		{
			if (!(uilist[i] == null))
			{
				// activeSelf reads the object's own flag; an object under an inactive parent still
				// counts as open here.
				if (uilist[i].gameObject.activeSelf)
				{
					targetUI = uilist[i];
					break;
				}
			}
		}
		if (targetUI == null && this._system_message_box != null && this._system_message_box.p_ui_type == ui_type)
		{
			targetUI = this._system_message_box;
		}
		if (targetUI == null)
		{
			return;
		}
		this._CloseWindow(targetUI);
	}

	/// <summary>
	/// Invokes fcUIBase's non-public CloseWindow through reflection, with no arguments.
	/// </summary>
	private void _CloseWindow(fcUIBase close_ui)
	{
		System.Type uiBaseType = typeof(fcUIBase);
		System.Reflection.MethodInfo method = uiBaseType.GetMethod("CloseWindow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		method.Invoke(close_ui, null);
	}

	public static void CloseWindow(fcUIBase close_ui)
	{
		if (close_ui == null)
		{
			return;
		}
		fcSingleton<fcUIManager>.Instance._CloseWindow(close_ui);
	}

	/// <summary>
	/// Never returns null: a miss inserts an empty list and returns it, so plain lookups also add
	/// keys to _ui_list.
	/// </summary>
	public System.Collections.Generic.List<fcUIBase> GetUIList(fcE_UI_Type ui_type)
	{
		System.Collections.Generic.List<fcUIBase> list = null;
		if (!this._ui_list.TryGetValue(ui_type, out list))
		{
			list = new System.Collections.Generic.List<fcUIBase>();
			this._ui_list.Add(ui_type, list);
		}
		return list;
	}

	/// <summary>
	/// Returns the first registered instance whether or not it is active; null when the list is
	/// empty or when that instance is not a T.
	/// </summary>
	public T GetUI<T>(fcE_UI_Type ui_type) where T : fcUIBase
	{
		System.Collections.Generic.List<fcUIBase> uilist = this.GetUIList(ui_type);
		if (uilist == null)
		{
			return (T)((object)null);
		}
		if (uilist.Count == 0)
		{
			return (T)((object)null);
		}
		return uilist[0] as T;
	}

	/// <summary>
	/// True only for a live first instance whose own active flag is set.
	/// </summary>
	public bool IsOpenningUI(fcE_UI_Type ui_type)
	{
		fcUIBase ui = this.GetUI<fcUIBase>(ui_type);
		return !(ui == null) && ui.IsActiveSelf;
	}

	/// <summary>
	/// Each overload wraps the target UI type, an optional sub type and whichever payload fields
	/// fit into one fcUIMessage_Basic, and hands it to fcSyncUIInfoExtend.Notify; payload fields
	/// that are not set keep their defaults.
	/// </summary>
	public static void SendUIMessage(fcE_UI_Type ui_type)
	{
		fcUIMessage_Basic message = new fcUIMessage_Basic(ui_type);
		fcSyncUIInfoExtend.Notify(message);
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, int param)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_int1 = param
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, float param)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_float1 = param
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, bool param)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_bool1 = param
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, string param)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_string = param
		});
	}

	/// <summary>
	/// Value types passed through the object overloads are boxed into _data_object.
	/// </summary>
	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, object param)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_object = param
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, int param1, int param2)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_int1 = param1,
			_data_int2 = param2
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, int param1, int param2, int param3)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_int1 = param1,
			_data_int2 = param2,
			_data_int3 = param3
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, object param1, bool param2)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_object = param1,
			_data_bool1 = param2
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, object param1, int param2)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_object = param1,
			_data_int1 = param2
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, object param1, string param2)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_object = param1,
			_data_string = param2
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, object param1, int param2, bool param3)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_object = param1,
			_data_int1 = param2,
			_data_bool1 = param3
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, int param1, int param2, bool param3)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_int1 = param1,
			_data_int2 = param2,
			_data_bool1 = param3
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, object param1, int param2, int param3)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_object = param1,
			_data_int1 = param2,
			_data_int2 = param3
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, int param1, bool param2)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_int1 = param1,
			_data_bool1 = param2
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, float param1, float param2)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_float1 = param1,
			_data_float2 = param2
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, bool param1, string param2)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_bool1 = param1,
			_data_string = param2
		});
	}

	public static void SendUIMessage(fcE_UI_Type ui_type, int sub_type, float param1, float param2, string param3)
	{
		fcSyncUIInfoExtend.Notify(new fcUIMessage_Basic(ui_type)
		{
			_sub_type = sub_type,
			_data_float1 = param1,
			_data_float2 = param2,
			_data_string = param3
		});
	}

	/// <summary>
	/// The LoadUI overloads form one chain. By-type versions resolve the resource name through
	/// fcUIUtil.GetUIAttrResource, by-canvas versions use that canvas's GameObject as the parent,
	/// and all of them end in the (string, GameObject) overload. A canvas that is not loaded yields
	/// null.
	/// </summary>
	public UnityEngine.GameObject LoadUI(string ui_name, fcE_Canvas_SortOrder canvas_order, bool active = false, bool set_trans = false)
	{
		UnityEngine.Canvas canvas = this.GetCanvas(canvas_order);
		if (canvas == null)
		{
			return null;
		}
		return this.LoadUI(ui_name, canvas.gameObject, active, set_trans);
	}

	public UnityEngine.GameObject LoadUI(fcE_UI_Type ui_type, fcE_Canvas_SortOrder canvas_order, bool active = false, bool set_trans = false)
	{
		return this.LoadUI(fcUIUtil.GetUIAttrResource(ui_type), canvas_order, active, set_trans);
	}

	/// <summary>
	/// Generic by-type form; add_script decides whether a missing T component is added.
	/// </summary>
	public T LoadUI<T>(fcE_UI_Type ui_type, fcE_Canvas_SortOrder canvas_order, bool active = false, bool set_trans = false, bool add_script = false) where T : UnityEngine.MonoBehaviour
	{
		return this.LoadUI<T>(fcUIUtil.GetUIAttrResource(ui_type), canvas_order, active, set_trans, add_script);
	}

	public UnityEngine.GameObject LoadUI(fcE_UI_Type ui_type, UnityEngine.GameObject parent, bool active = false, bool set_trans = false)
	{
		return this.LoadUI(fcUIUtil.GetUIAttrResource(ui_type), parent, active, set_trans);
	}

	public T LoadUI<T>(fcE_UI_Type ui_type, UnityEngine.GameObject parent, bool active = false, bool set_trans = false, bool add_script = false) where T : UnityEngine.MonoBehaviour
	{
		return this.LoadUI<T>(fcUIUtil.GetUIAttrResource(ui_type), parent, active, set_trans, add_script);
	}

	/// <summary>
	/// Generic by-canvas form; it returns null before any prefab load when that canvas is not
	/// loaded.
	/// </summary>
	public T LoadUI<T>(string ui_name, fcE_Canvas_SortOrder canvas_order, bool active = false, bool set_trans = false, bool add_script = false) where T : UnityEngine.MonoBehaviour
	{
		UnityEngine.Canvas canvas = this.GetCanvas(canvas_order);
		if (canvas == null)
		{
			return (T)((object)null);
		}
		return this.LoadUI<T>(ui_name, canvas.gameObject, active, set_trans, add_script);
	}

	/// <summary>
	/// Core loader. It loads the prefab, creates an instance under parent, optionally copies the
	/// RectTransform from the prefab, and registers any fcUIBase in _ui_list. Setting the active
	/// state comes last, so the object is already registered when Unity runs its enable callbacks.
	/// </summary>
	public UnityEngine.GameObject LoadUI(string ui_name, UnityEngine.GameObject parent, bool active = false, bool set_trans = false)
	{
		UnityEngine.GameObject prefab = fcResourceManager.LoadPrefab(ui_name, fcE_Preload_Type.None, true);
		if (prefab == null)
		{
			return null;
		}
		UnityEngine.GameObject uiObject = null;
		fcUIUtil.CreateUIInstanceObject(out uiObject, prefab, parent, string.Empty);
		if (uiObject == null)
		{
			return null;
		}
		if (set_trans)
		{
			fcUIUtil.SetRectTransform(uiObject, prefab);
		}
		fcUIBase uiBase = uiObject.GetComponent<fcUIBase>();
		if (uiBase != null)
		{
			this._AddUIList(uiBase);
		}
		uiObject.SetActive(active);
		return uiObject;
	}

	/// <summary>
	/// If the instance lacks T and add_script is set, T is added and, when it is an fcUIBase,
	/// registered as well. When add_script is false the result is null, but the instance stays
	/// created and, if it has an fcUIBase, registered.
	/// </summary>
	public T LoadUI<T>(string ui_name, UnityEngine.GameObject parent, bool active = false, bool set_trans = false, bool add_script = false) where T : UnityEngine.MonoBehaviour
	{
		UnityEngine.GameObject gameObject = this.LoadUI(ui_name, parent, active, set_trans);
		if (gameObject == null)
		{
			return (T)((object)null);
		}
		T t = gameObject.GetComponent<T>();
		if (t == null && add_script)
		{
			t = gameObject.AddComponent<T>();
			fcUIBase addedUI = t as fcUIBase;
			if (addedUI != null)
			{
				this._AddUIList(addedUI);
			}
		}
		return t;
	}

	/// <summary>
	/// Indexed by the UI's own p_ui_type. Nothing stops the same object being added twice.
	/// </summary>
	private void _AddUIList(fcUIBase add_ui)
	{
		System.Collections.Generic.List<fcUIBase> list = null;
		if (!this._ui_list.TryGetValue(add_ui.p_ui_type, out list))
		{
			list = new System.Collections.Generic.List<fcUIBase>();
			this._ui_list.Add(add_ui.p_ui_type, list);
		}
		list.Add(add_ui);
	}

	/// <summary>
	/// Clearing first is required because Dictionary.Add throws on an existing key. The
	/// WaitingMessage and SystemMessage canvases added by Init are found again by name in
	/// _AddCanvas.
	/// </summary>
	private void _LoadCanvasUI()
	{
		this._canvas_list.Clear();
		System.Array values = System.Enum.GetValues(typeof(fcE_Canvas_SortOrder));
		foreach (object obj in values)
		{
			fcE_Canvas_SortOrder sortOrder = (fcE_Canvas_SortOrder)((int)obj);
			this._AddCanvas(sortOrder);
		}
	}

	/// <summary>
	/// Maps each sort order to a canvas name. Background, WaitingMessage and SystemMessage reuse an
	/// existing scene object of that name when one is found, and Loading always does. The rest
	/// instantiate a prefab, take the enum's integer value as their sortingOrder and use the UI
	/// camera, except SlideUI. Values not listed are skipped.
	/// </summary>
	private void _AddCanvas(fcE_Canvas_SortOrder canvas_type)
	{
		bool useUICamera = true;
		string text = string.Empty;
		switch (canvas_type)
		{
		case fcE_Canvas_SortOrder.Battle3D:
			text = "BattleUI_3D_Canvas";
			break;
		case fcE_Canvas_SortOrder.Background:
		{
			text = "UI_Canvas_Background";
			// Reusing an object found by name keeps canvases that already exist in the scene from
			// being duplicated when _LoadCanvasUI runs again.
			UnityEngine.GameObject backgroundObject = UnityEngine.GameObject.Find(text);
			if (backgroundObject != null)
			{
				this._canvas_list.Add(canvas_type, backgroundObject.GetComponent<UnityEngine.Canvas>());
				return;
			}
			break;
		}
		case fcE_Canvas_SortOrder.SlideUI:
			text = "MainUISlide_Canvas";
			useUICamera = false;
			break;
		case fcE_Canvas_SortOrder.BaseUI:
			text = "UI_Canvas_Base";
			break;
		case fcE_Canvas_SortOrder.Scenario:
			text = "UI_ScenarioCanvas";
			break;
		case fcE_Canvas_SortOrder.Popup:
			text = "MainPopUp_Canvas";
			break;
		case fcE_Canvas_SortOrder.TopUI:
			text = "MainUITop_Canvas";
			break;
		case fcE_Canvas_SortOrder.Effect:
			text = "Effect_Canvas";
			break;
		case fcE_Canvas_SortOrder.Chatting:
			text = "UI_ChattingCanvas";
			break;
		case fcE_Canvas_SortOrder.Loading:
		{
			// Requires an object named UI_LoadingCanvas in the scene; if there is none,
			// GetComponent on the null result throws.
			UnityEngine.GameObject loadingObject = UnityEngine.GameObject.Find("UI_LoadingCanvas");
			this._canvas_list.Add(canvas_type, loadingObject.GetComponent<UnityEngine.Canvas>());
			return;
		}
		case fcE_Canvas_SortOrder.Notice:
			text = "UI_Canvas_Notice";
			break;
		case fcE_Canvas_SortOrder.WaitingMessage:
		{
			text = "UI_Canvas_WaitingMessage";
			UnityEngine.GameObject waitingMessageObject = UnityEngine.GameObject.Find(text);
			if (waitingMessageObject != null)
			{
				this._canvas_list.Add(canvas_type, waitingMessageObject.GetComponent<UnityEngine.Canvas>());
				return;
			}
			break;
		}
		case fcE_Canvas_SortOrder.SystemMessage:
		{
			text = "UI_Canvas_SystemMessage";
			UnityEngine.GameObject systemMessageObject = UnityEngine.GameObject.Find(text);
			if (systemMessageObject != null)
			{
				this._canvas_list.Add(canvas_type, systemMessageObject.GetComponent<UnityEngine.Canvas>());
				return;
			}
			break;
		}
		case fcE_Canvas_SortOrder.Tutorial:
			text = "UI_TutorialCanvas";
			break;
		default:
			return;
		}
		UnityEngine.GameObject canvasObject = fcResourceManager.LoadPrefabAndInstantiate(text);
		if (canvasObject == null)
		{
			return;
		}
		UnityEngine.Canvas canvas = canvasObject.GetComponent<UnityEngine.Canvas>();
		// The enum value becomes the sorting order, which is also the key in _popup_depth_index
		// used through rootCanvas.sortingOrder.
		canvas.sortingOrder = (int)canvas_type;
		if (useUICamera)
		{
			canvas.worldCamera = this.uiCamera;
		}
		this._canvas_list.Add(canvas_type, canvas);
	}

	/// <summary>
	/// Returns null for sort orders whose canvas was never added.
	/// </summary>
	public UnityEngine.Canvas GetCanvas(fcE_Canvas_SortOrder canvas_type)
	{
		UnityEngine.Canvas result = null;
		if (!this._canvas_list.TryGetValue(canvas_type, out result))
		{
			return null;
		}
		return result;
	}

	/// <summary>
	/// Toggles the canvas GameObject as a whole, so every UI parented to it is hidden or shown
	/// along with it; missing canvases are ignored.
	/// </summary>
	public void SetActiveCanvas(fcE_Canvas_SortOrder canvas_type, bool active)
	{
		UnityEngine.Canvas canvas = this.GetCanvas(canvas_type);
		if (canvas == null)
		{
			return;
		}
		canvas.gameObject.SetActive(active);
	}

	public void ShowNickNameWindow()
	{
		// Opened on the Scenario canvas rather than Popup.
		this.OpenUI(fcE_UI_Type.Popup_CreateNickName, null, fcE_Canvas_SortOrder.Scenario);
	}

	public void CloseNickNameWindow()
	{
		this.CloseWindow(fcE_UI_Type.Popup_CreateNickName);
	}

	/// <summary>
	/// Instantiates these popups inactive so they are created and, if they carry fcUIBase,
	/// registered before first use.
	/// </summary>
	public void CreateBattleSceneCanvas()
	{
		fcSingleton<fcUIManager>.Instance.LoadUI(fcE_UI_Type.Popup_Common_ActiveComplete, fcE_Canvas_SortOrder.Popup, false, false);
		fcSingleton<fcUIManager>.Instance.LoadUI(AssetName.Prefab.REWARDLIST_POPUP, fcE_Canvas_SortOrder.Popup, false, false);
	}

	public void RefreshPlayerStatus()
	{
		// Unity's bool conversion treats a missing or destroyed instance as false, so these calls
		// do nothing without a player status view.
		if (fcUI_PlayerStatus.instance)
		{
			fcUI_PlayerStatus.instance.RefreshPlayerLevelUI();
		}
	}

	public void RefreshPlayerMileage()
	{
		if (fcUI_PlayerStatus.instance)
		{
			fcUI_PlayerStatus.instance.RefreshMileage();
		}
	}

	public void SetPlayerStatus_AddGold(long value)
	{
		if (fcUI_PlayerStatus.instance)
		{
			fcUI_PlayerStatus.instance.UpdateWealth(fcUI_PlayerStatus.WealthType.Gold, value);
		}
	}

	public void SetPlayerStatus_AddCarat(long value)
	{
		if (fcUI_PlayerStatus.instance)
		{
			fcUI_PlayerStatus.instance.UpdateWealth(fcUI_PlayerStatus.WealthType.Carat, value);
		}
	}

	public void SetPlayerStatus_AddExp(int value)
	{
		if (fcUI_PlayerStatus.instance)
		{
			fcUI_PlayerStatus.instance.UpdateExp(value);
		}
	}

	public void SetPlayerStatus_AddStamina(int value)
	{
		if (fcUI_PlayerStatus.instance)
		{
			fcUI_PlayerStatus.instance.UpdateWealth(fcUI_PlayerStatus.WealthType.Stamina, value);
		}
	}

	public void SetPlayerStatus_AddMileage(long value)
	{
		if (fcUI_PlayerStatus.instance)
		{
			fcUI_PlayerStatus.instance.UpdateWealth(fcUI_PlayerStatus.WealthType.Mileage, value);
		}
	}

	public void SetPlayerStatus_AddCostumeExp(int value)
	{
	}

	/// <summary>
	/// Keeps only entries whose reason is Limited_DataType. If every entry has that reason,
	/// including the case of an empty list where 0 equals 0, a text message is shown and the stored
	/// info for the type is removed. Otherwise the reward list popup opens. Example: 1 of 3 entries
	/// limited opens the list; 2 of 2 limited shows the message.
	/// </summary>
	public void ShowRewardListPopup(fcContentRewardInfo contentsRewardInfo)
	{
		System.Collections.Generic.List<fcUI_RewardInfo> list = contentsRewardInfo._reward_info_list.FindAll(delegate(fcUI_RewardInfo item)
		{
			REWARD_REASON p_reward_reason = item.p_reward_reason;
			return p_reward_reason == REWARD_REASON.Limited_DataType;
		});
		if (list.Count != contentsRewardInfo._reward_info_list.Count)
		{
			this.OpenUI(fcE_UI_Type.Popup_Common_RewardList, contentsRewardInfo, fcE_Canvas_SortOrder.Popup);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Message_Present_4", true), fcE_MESSAGEBOX_TYPE.OK, null, 0f, string.Empty);
			fcSingleton<fcUIManager>.Instance.RemoveContentsRewardInfoList(contentsRewardInfo._contents_reward_type);
		}
	}

	/// <summary>
	/// Does nothing when no reward info is stored for the type.
	/// </summary>
	public void ShowRewardListPopup(ContentsRewardType contents_rewardType)
	{
		fcContentRewardInfo contentsRewardInfo = null;
		if (!this.GetContentsRewardInfoList(contents_rewardType, out contentsRewardInfo))
		{
			return;
		}
		this.ShowRewardListPopup(contentsRewardInfo);
	}

	public void ShowMissionRewardPopup(fcContentRewardInfo content_reward_info)
	{
		this.OpenUI(fcE_UI_Type.Popup_Mission_RewardList, content_reward_info, fcE_Canvas_SortOrder.Popup);
	}

	/// <summary>
	/// Loads an inactive instance so it is registered in _ui_list before first use.
	/// </summary>
	public void CreateCardPluckPopup()
	{
		this.LoadUI(fcE_UI_Type.Popup_Shop_List_CardPluck, fcE_Canvas_SortOrder.Popup, false, false);
		this.CloseWindow(fcE_UI_Type.Popup_Shop_List_CardPluck);
	}

	/// <summary>
	/// Instantiates the lobby sky object once and reactivates it on later calls. Unity's bool
	/// conversion treats a destroyed object as absent, so it is loaded again.
	/// </summary>
	public void EnableLobbyIBL()
	{
		if (this._goLobbyIBL)
		{
			this._goLobbyIBL.SetActive(true);
		}
		else if (this._goLobbyIBL == null)
		{
			this._goLobbyIBL = fcResourceManager.LoadPrefabAndInstantiate("Character_Lobby_Sky");
			this._goLobbyIBL.SetActive(true);
		}
	}

	/// <summary>
	/// Same lazy create-or-reactivate pattern as EnableLobbyIBL, for the hero render view.
	/// </summary>
	public void EnableHeroRenderViewIBL()
	{
		if (this._goHeroRenderViewIBL)
		{
			this._goHeroRenderViewIBL.SetActive(true);
		}
		else if (this._goHeroRenderViewIBL == null)
		{
			this._goHeroRenderViewIBL = fcResourceManager.LoadPrefabAndInstantiate("Character_Default_Sky");
			this._goHeroRenderViewIBL.SetActive(true);
		}
	}

	/// <summary>
	/// Escape handling. It is ignored while a waiting message shows, a scene change is unfinished,
	/// a tutorial runs, or the loading UI has not closed. A focused popup closes, except OK or WAIT
	/// message boxes and nickname creation. In battle, it toggles pause. In the main scene it first
	/// returns to the main panel, then to its first tab. Anywhere else, or when already there, it
	/// asks to quit.
	/// </summary>
	public void SetInputKeyEscape()
	{
		if (fcUI_WaitingMessageManager.instance != null && fcUI_WaitingMessageManager.instance.p_isWaiting)
		{
			return;
		}
		if (!fcUI_LoadingSceneManager.instance.isDoneChangeScene)
		{
			return;
		}
		if (fcSingleton<fcTutorialManager>.Instance.p_is_run)
		{
			return;
		}
		if (!fcUI_LoadingSceneManager.instance.IsCloseUI)
		{
			return;
		}
		if (this._currentFocusPopup != null)
		{
			if (this._currentFocusPopup.p_ui_type == fcE_UI_Type.Popup_Common_MessageBox || this._currentFocusPopup.p_ui_type == fcE_UI_Type.Popup_Common_MessageBox_System)
			{
				fcUI_MessageBox messageBox = this._currentFocusPopup.gameObject.GetComponent<fcUI_MessageBox>();
				// OK and WAIT boxes must be dismissed through their own button, so escape leaves
				// them open.
				if (messageBox.p_messageBoxType == fcE_MESSAGEBOX_TYPE.OK || messageBox.p_messageBoxType == fcE_MESSAGEBOX_TYPE.WAIT)
				{
					return;
				}
			}
			if (this._currentFocusPopup.p_ui_type == fcE_UI_Type.Popup_CreateNickName)
			{
				return;
			}
			this.CloseWindow(this._currentFocusPopup.p_ui_type);
			return;
		}
		else if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene)
		{
			if (!fcUI_LoadingSceneManager.instance.isDoneLoadingStageScene)
			{
				return;
			}
			if (!(fcBattleUIManager.instance == null) && !(fcBattleUIManager.instance.scBattleMenu == null))
			{
				// The pause menu's own active flag decides the direction: inactive pauses, active
				// resumes.
				bool isMenuInactive = !fcBattleUIManager.instance.scBattleMenu.IsActiveSelf;
				if (isMenuInactive)
				{
					fcBattleUIManager.instance.BattleGamePause();
				}
				else
				{
					fcBattleUIManager.instance.CloseGamePause();
				}
			}
			// Battle never falls through to the quit prompt.
			return;
		}
		else if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene)
		{
			if (this.UiBlock != null && this.UiBlock.p_IsBlocking)
			{
				return;
			}
			// Successive presses step back: first to the main panel, then to its first tab, and
			// only then to the quit prompt.
			int mainPanelIndex = fcUI_MainSlidePanelView.instance.GetMainPanelIndex();
			if (mainPanelIndex != -1 && fcUI_MainSlidePanelView.instance.focusPanelIndex != mainPanelIndex)
			{
				fcUI_MainSlidePanelView.instance.SetFocusPanel(mainPanelIndex);
				return;
			}
			if (!fcUI_MainSlidePanelView.instance.IsFirstTab(mainPanelIndex))
			{
				fcUI_MainSlidePanelView.instance.GoBackToTheFirstTab(fcE_UI_Type.Slide_Hero_Lobby);
				return;
			}
		}
		this.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("GT_Quit", true), fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(this._ConfirmGameExit), 0f);
	}

	/// <summary>
	/// Only OK quits; any other confirm type leaves the game running.
	/// </summary>
	private void _ConfirmGameExit(fcE_MESSAGEBOX_CONFIRM_TYPE type)
	{
		if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			this.ExitGame();
		}
	}

	/// <summary>
	/// Config is saved before the game manager quits.
	/// </summary>
	public void ExitGame()
	{
		fcGameConfig.Save();
		fcSingleton<fcGameManager>.Instance.Quit();
	}

	/// <summary>
	/// Maps stage types to reward buckets; any type not listed yields Max, which callers treat as
	/// none. The switch reads fcBattleManager's currentStageType.
	/// </summary>
	public ContentsRewardType GetContentRewardType(StageType stage_type)
	{
		ContentsRewardType result = ContentsRewardType.Max;
		switch (fcSingleton<fcBattleManager>.Instance.currentStageType)
		{
		case StageType.Normal:
		case StageType.Training:
		case StageType.Test:
			result = ContentsRewardType.Normal;
			break;
		case StageType.Arena:
			result = ContentsRewardType.Arena;
			break;
		case StageType.Adventure:
			result = ContentsRewardType.Adventure;
			break;
		case StageType.Outpost:
			result = ContentsRewardType.Outpost;
			break;
		case StageType.HeroStory:
			result = ContentsRewardType.HeroStory;
			break;
		case StageType.RegionBoss:
			result = ContentsRewardType.RegionBoss;
			break;
		case StageType.Tutorial:
			result = ContentsRewardType.Tutorial;
			break;
		case StageType.NotoriousBoss:
			result = ContentsRewardType.NotoriousBoss;
			break;
		case StageType.WorldBoss:
			result = ContentsRewardType.WorldBoss;
			break;
		}
		return result;
	}

	/// <summary>
	/// Null when the stage type has no reward bucket.
	/// </summary>
	public fcContentRewardInfo CreateContentsRewardInfo(StageType stage_type)
	{
		ContentsRewardType contentRewardType = this.GetContentRewardType(stage_type);
		if (contentRewardType == ContentsRewardType.Max)
		{
			return null;
		}
		return this.CreateContentsRewardInfo(contentRewardType);
	}

	/// <summary>
	/// Always starts fresh: an existing info for the type is dropped without ClearList and replaced
	/// by an empty one.
	/// </summary>
	public fcContentRewardInfo CreateContentsRewardInfo(ContentsRewardType contents_type)
	{
		if (this._dicContentRewardInfo.ContainsKey(contents_type))
		{
			this._dicContentRewardInfo.Remove(contents_type);
		}
		fcContentRewardInfo rewardInfo = new fcContentRewardInfo();
		rewardInfo._contents_reward_type = contents_type;
		this._dicContentRewardInfo.Add(contents_type, rewardInfo);
		return rewardInfo;
	}

	/// <summary>
	/// Accumulates rewards per content type and creates the bucket if it is absent. An entry
	/// matches on reward type and serial number, plus reward group for PlayerLevelUp. A match with
	/// the same reason adds to its count; otherwise a new entry is appended. Example: Gold serial 0
	/// with 100, then 50, same reason, gives one entry of 150; with different reasons, two entries.
	/// </summary>
	public void AddContentsRewardInfo(ContentsRewardType contents_type, fcUI_Define.UI_RewardListPopup.RewardType reward_type, REWARD_REASON reason, ulong serial_no, int add_count, int rewardgroup_no, uint herald_message_no = 0u, bool new_reward = false, bool is_not_serial_no = false)
	{
		fcContentRewardInfo rewardInfo;
		if (this._dicContentRewardInfo.TryGetValue(contents_type, out rewardInfo))
		{
			fcUI_RewardInfo existingReward = null;
			if (contents_type == ContentsRewardType.PlayerLevelUp)
			{
				existingReward = rewardInfo._reward_info_list.Find((fcUI_RewardInfo child) => child.rewardType == reward_type && child.p_serial_no == serial_no && child.p_rewardGroupNo == rewardgroup_no);
			}
			else
			{
				existingReward = rewardInfo._reward_info_list.Find((fcUI_RewardInfo child) => child.rewardType == reward_type && child.p_serial_no == serial_no);
			}
			if (existingReward != null && existingReward.p_reward_reason == reason)
			{
				if (existingReward.p_reward_reason == REWARD_REASON.OpenPresent && existingReward.rewardType != reward_type)
				{
					rewardInfo.AddContentRewardInfo(new fcUI_RewardInfo(reward_type, reason, serial_no, add_count, rewardgroup_no, herald_message_no, new_reward, is_not_serial_no));
				}
				else
				{
					existingReward.p_add_count += add_count;
				}
			}
			else
			{
				rewardInfo.AddContentRewardInfo(new fcUI_RewardInfo(reward_type, reason, serial_no, add_count, rewardgroup_no, herald_message_no, new_reward, is_not_serial_no));
			}
		}
		else
		{
			rewardInfo = this.CreateContentsRewardInfo(contents_type);
			rewardInfo.AddContentRewardInfo(new fcUI_RewardInfo(reward_type, reason, serial_no, add_count, rewardgroup_no, herald_message_no, new_reward, is_not_serial_no));
		}
	}

	/// <summary>
	/// Returns true and the stored info when present; otherwise false and null.
	/// </summary>
	public bool GetContentsRewardInfoList(ContentsRewardType contents_type, out fcContentRewardInfo target)
	{
		fcContentRewardInfo rewardInfo;
		if (this._dicContentRewardInfo.TryGetValue(contents_type, out rewardInfo))
		{
			target = rewardInfo;
		}
		else
		{
			target = null;
		}
		return target != null;
	}

	public void RemoveContentsRewardInfoList(ContentsRewardType contents_type)
	{
		fcContentRewardInfo rewardInfo;
		if (this._dicContentRewardInfo.TryGetValue(contents_type, out rewardInfo))
		{
			// The list is cleared before the entry is removed, in case other code still holds a
			// reference to the info object.
			rewardInfo.ClearList();
			this._dicContentRewardInfo.Remove(contents_type);
		}
	}

	public void ReleaseContentsRewardInfoAll()
	{
		// Clears each list, then empties the dictionary.
		foreach (fcContentRewardInfo rewardInfo in this._dicContentRewardInfo.Values)
		{
			rewardInfo.ClearList();
		}
		this._dicContentRewardInfo.Clear();
	}

	/// <summary>
	/// These effect methods call fcUI_PlayerStatus.instance without a null check, so the player
	/// status view must exist.
	/// </summary>
	public void AddPlayerExpEffect(int exp, UnityEngine.Vector3 startPosition, int effectMaxCount = 5, UnityEngine.GameObject parent = null)
	{
		fcUI_PlayerStatus.instance.ShowPlayerStatusAnimation(fcUI_PlayerStatus.WealthType.Exp, exp, startPosition, effectMaxCount, parent);
	}

	public void AddPlayerCaratEffect(int carat, UnityEngine.Vector3 startPosition, int effectMaxCount = 5)
	{
		fcUI_PlayerStatus.instance.ShowPlayerStatusAnimation(fcUI_PlayerStatus.WealthType.Carat, carat, startPosition, effectMaxCount, null);
	}

	public void AddPlayerGoldEffect(int gold, UnityEngine.Vector3 startPosition, int effectMaxCount = 5)
	{
		fcUI_PlayerStatus.instance.ShowPlayerStatusAnimation(fcUI_PlayerStatus.WealthType.Gold, gold, startPosition, effectMaxCount, null);
	}

	public void AddPlayerStaminaEffect(int stamina, UnityEngine.Vector3 startPosition, int effectMaxCount = 5)
	{
		fcUI_PlayerStatus.instance.ShowPlayerStatusAnimation(fcUI_PlayerStatus.WealthType.Stamina, stamina, startPosition, effectMaxCount, null);
	}

	public void AddPlayerMileageEffect(int mileage, UnityEngine.Vector3 startPosition, int effectMaxCount = 5)
	{
		fcUI_PlayerStatus.instance.ShowPlayerStatusAnimation(fcUI_PlayerStatus.WealthType.Mileage, mileage, startPosition, effectMaxCount, null);
	}

	public void AddPlayerCostumeExpEffect(int costumeExp, UnityEngine.Vector3 startPosition, int effectMaxCount = 5)
	{
	}

	/// <summary>
	/// Only Normal and Adventure stages get a shortcut; both go to Battle_Mission with the stage
	/// key, and any other type or unknown key does nothing.
	/// </summary>
	public void SetShortcutStage(int stageKey)
	{
		fcDataInfoStage dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(stageKey, fcE_DATAINFO_TYPE.Stage);
		if (dataInfo == null)
		{
			return;
		}
		if (!(dataInfo._stageType == StageType.Normal))
		{
			StageType stageType = dataInfo._stageType;
			if (stageType != StageType.Adventure)
			{
				return;
			}
		}
		this.SetShortcutContent(ShortcutContent.Battle_Mission, stageKey);
	}

	/// <summary>
	/// Focuses the matching slide panel and then sends a sub-type message for the detail. Where
	/// arg0 is used as an int it must be a boxed int, or the unboxing cast throws.
	/// </summary>
	public void SetShortcutContent(ShortcutContent content, object arg0 = null)
	{
		switch (content)
		{
		case ShortcutContent.Battle_Arena:
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Mission_Arena, false, true);
			break;
		case ShortcutContent.Battle_Mission:
			if (arg0 != null)
			{
				// With a stage key, only the minimap is told to select the stage; the panel is not
				// focused here.
				fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcUI_Battle_Mission.fcE_Sub_Type.SelectStage, (int)arg0);
			}
			else
			{
				fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Mission_Minimap, false, true);
			}
			break;
		case ShortcutContent.Battle_Adventure:
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Mission_Adventure, false, true);
			if (arg0 != null)
			{
				fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Adventure, (int)fcUI_Battle_Adventure.fcE_Sub_Type.SelectRegion, (int)arg0);
			}
			break;
		case ShortcutContent.Battle_Suppression:
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Mission_Outpost, false, true);
			break;
		case ShortcutContent.Battle_WorldBoss:
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Mission_WorldBoss, false, true);
			break;
		case ShortcutContent.Hero_Hero:
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Hero_List, false, true);
			// Defaults to 0 when no child index is given.
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.SetFocusChild, (arg0 != null) ? ((int)arg0) : 0);
			break;
		case ShortcutContent.Hero_Lobby:
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Hero_Lobby, false, true);
			break;
		case ShortcutContent.Popup_TalentPoint:
			// Passes fcE_UI_Type.None as the parameter when arg0 is null.
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Talent, (arg0 != null) ? arg0 : fcE_UI_Type.None, fcE_Canvas_SortOrder.Popup);
			break;
		case ShortcutContent.Hero_HeroStory:
			break;
		case ShortcutContent.Hero_Equipment:
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Hero_InvenEquipment, false, true);
			break;
		case ShortcutContent.Hero_Item:
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Hero_InvenMaterial, false, true);
			break;
		case ShortcutContent.NpcCompany:
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Npc_Making, false, true);
			break;
		case ShortcutContent.NpcCompany_Potion:
		case ShortcutContent.NpcCompany_Card:
		case ShortcutContent.NpcCompany_Weapon:
		case ShortcutContent.NpcCompany_Armor:
		case ShortcutContent.NpcCompany_Accessory:
		case ShortcutContent.NpcCompany_Hardnium:
		case ShortcutContent.NpcCompany_HeroCardBreak:
		case ShortcutContent.NpcCompany_JewelBreak:
		case ShortcutContent.NpcCompany_EquipmentBreak:
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Npc_Making, false, true);
			// The content value itself is forwarded, so the making panel can pick the matching
			// sub-section.
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Npc_Making, (int)fcUI_Company_MakingPanel.fcE_Sub_Type.OpenShortcut, (int)content);
			break;
		case ShortcutContent.Shop_Hero:
		case ShortcutContent.Shop_Carat:
		case ShortcutContent.Shop_Jewel:
		case ShortcutContent.Shop_Package:
		case ShortcutContent.Shop_Mileage:
			fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Shop_Panel, false, true);
			// Shop extra argument defaults to -1 when arg0 is null.
			fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Shop_Panel, (int)fcUI_ShopPanel.fcE_Sub_Type.OpenShortcut, (int)content, (arg0 != null) ? ((int)arg0) : -1);
			break;
		}
	}

	/// <summary>
	/// Badge count per activity category. Friend is pending requests plus claimable recommend
	/// rewards. Guild is notorious-boss stamina while the boss state is Start, else 1 when the
	/// complete reward is 0, and 0 without a guild. Achievement and attendance are counts. Present
	/// and talent are 0/1 flags. Story and option stay 0.
	/// </summary>
	public int GetUpdateHeroTabNewtagCount(fcUI_Define.UI_ActivityPanel.PanelCategory category)
	{
		int result = 0;
		switch (category)
		{
		case fcUI_Define.UI_ActivityPanel.PanelCategory.Friend:
			result = fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList(fcE_Buddy_Type.Request).Count;
			result += fcSingleton<fcPlayerInfo>.Instance.p_CanGetRecommendRewardCount;
			break;
		case fcUI_Define.UI_ActivityPanel.PanelCategory.Guild:
		{
			fcGuildInfo p_Player_guild = fcSingleton<fcGuildManager>.Instance.p_Player_guild;
			if (p_Player_guild != null)
			{
				fcE_GuildBoss_State p_State = fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo.p_State;
				if (p_State == fcE_GuildBoss_State.Start)
				{
					StaminaInfo staminaInfo = fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.NotoriousBoss);
					if (staminaInfo != null)
					{
						result = (int)staminaInfo._stamina;
					}
				}
				else if (fcSingleton<fcGuildManager>.Instance.p_Complete_reward == 0)
				{
					result = 1;
				}
			}
			break;
		}
		case fcUI_Define.UI_ActivityPanel.PanelCategory.Achievement:
			result = fcSingleton<fcPlayerInfo>.Instance.rewardOnAchievementCount;
			break;
		case fcUI_Define.UI_ActivityPanel.PanelCategory.Present:
			// Collapses the present count to a 0/1 flag.
			result = ((fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.presentCount != 0) ? 1 : 0);
			break;
		case fcUI_Define.UI_ActivityPanel.PanelCategory.Story:
			break;
		case fcUI_Define.UI_ActivityPanel.PanelCategory.Option:
			break;
		case fcUI_Define.UI_ActivityPanel.PanelCategory.Talent:
			result = ((fcSingleton<fcPlayerInfo>.Instance.GetTalentRemainPoint() != 0) ? 1 : 0);
			break;
		case fcUI_Define.UI_ActivityPanel.PanelCategory.Attendance:
			result = fcSingleton<fcPlayerInfo>.Instance.GetAbleReceiveIngameTimeRewardCount();
			break;
		}
		return result;
	}

	/// <summary>
	/// Only NormalQuest and Achievement messages are added to lstQuestActivityComplete; Count marks
	/// the none case. The popup opens in every case, even when nothing was added.
	/// </summary>
	public void SetQuestActiveComplete(QuestType type, fcDataInfoBase questData)
	{
		fcUIMessage_ActivityComplete.ActivityType activityType = fcUIMessage_ActivityComplete.ActivityType.Count;
		if (type != QuestType.NormalQuest)
		{
			if (type == QuestType.Achievement)
			{
				activityType = fcUIMessage_ActivityComplete.ActivityType.Achievement;
			}
		}
		else
		{
			activityType = fcUIMessage_ActivityComplete.ActivityType.Quest;
		}
		if (activityType != fcUIMessage_ActivityComplete.ActivityType.Count)
		{
			fcSingleton<fcUIManager>.Instance.lstQuestActivityComplete.Add(new fcUIMessage_ActivityComplete(activityType, questData));
		}
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_ActiveComplete, null, fcE_Canvas_SortOrder.Popup);
	}

	/// <summary>
	/// Notifies the specific UI unless it is None, then always tells the bottom bar to refresh its
	/// new-icon state.
	/// </summary>
	public void UpdateNewTag(fcE_UI_Type uiType, int subType)
	{
		if (uiType != fcE_UI_Type.None)
		{
			fcUIManager.SendUIMessage(uiType, subType);
		}
		fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Main_Bottom, (int)fcUI_Global_Bottom.fcE_Sub_Type.UpdateNewIconStatus);
	}

	public bool IsActivePopupWindow(fcE_UI_Type popupType)
	{
		// The as cast in GetUI yields null when the first instance is not an fcUI_PopupBase.
		fcUI_PopupBase ui = this.GetUI<fcUI_PopupBase>(popupType);
		return ui != null && ui.IsActiveSelf;
	}

	public bool IsActivePopupWindow()
	{
		return !(this._currentFocusPopup == null);
	}

	/// <summary>
	/// Any open locks dragging. A close unlocks it only when the stack is empty. Example: with two
	/// popups open, closing one keeps the lock, and closing the second releases it.
	/// </summary>
	private void LockMainSlideDrag(bool isLock)
	{
		if (fcUI_MainSlidePanelView.instance)
		{
			if (isLock)
			{
				fcUI_MainSlidePanelView.instance.isLockDragging = true;
			}
			else if (!isLock && this._popup_stack.Count == 0)
			{
				fcUI_MainSlidePanelView.instance.isLockDragging = false;
			}
		}
	}

	/// <summary>
	/// Chooses the stage-info popup by stage type; unlisted types open nothing.
	/// </summary>
	public void OpenStageInfoUI(fcDataInfoStage data_stage)
	{
		if (data_stage == null)
		{
			return;
		}
		switch (data_stage._stageType)
		{
		case StageType.Normal:
		case StageType.Tutorial:
		case StageType.Test:
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_StageInfo, data_stage, fcE_Canvas_SortOrder.Popup);
			break;
		case StageType.Adventure:
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_AdventureStageInfo, data_stage, fcE_Canvas_SortOrder.Popup);
			break;
		case StageType.WorldBoss:
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_WorldBossStageInfoStart, data_stage, fcE_Canvas_SortOrder.Popup);
			break;
		case StageType.GuildBattle:
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_GuildBattleStageInfoStart, data_stage, fcE_Canvas_SortOrder.Popup);
			break;
		case StageType.Arena:
		case StageType.Training:
		case StageType.Outpost:
		case StageType.NotoriousBoss:
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_StageInfoNoneEnemy, data_stage, fcE_Canvas_SortOrder.Popup);
			break;
		}
	}

	/// <summary>
	/// True exactly when this level-up crosses the review level T, meaning the level was below T
	/// before and is at least T after. Example: T=10: level 8 plus 2 gives 10, so true; level 10
	/// plus 1 gives false because the level was not below T. The box is queued, and OK opens
	/// fcVersionInfo.s_store_link.
	/// </summary>
	public bool ShowLevelUpAppReview(int current_level, int up_count)
	{
		if (current_level < fcSingleton<fcDataManager>.Instance._other_data.p_app_review_player_level && current_level + up_count >= fcSingleton<fcDataManager>.Instance._other_data.p_app_review_player_level)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBoxQueue(fcSingleton<fcGameText>.Instance.GetText("UI_App_Review_Message", true), fcE_MESSAGEBOX_TYPE.OKCANCEL, delegate(fcE_MESSAGEBOX_CONFIRM_TYPE type)
			{
				if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
				{
					UnityEngine.Application.OpenURL(fcVersionInfo.s_store_link);
				}
			}, 0f);
			return true;
		}
		return false;
	}

	public void OpenCollectNewStoryBook()
	{
		if (fcSingleton<fcPlayerInfo>.Instance.lstCollectNewStoryBook.Count > 0)
		{
			fcUI_HeroStoryNoticePopup ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroStoryNoticePopup>(fcE_UI_Type.Popup_Hero_Lobby_StoryBook_Notice);
			// Skips opening when the notice is already showing.
			if (ui != null && ui.IsActiveSelf)
			{
				return;
			}
			fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_StoryBook_Notice, null, fcE_Canvas_SortOrder.Popup);
		}
	}

	public void ShowStageClearRewardNotice()
	{
		// The popup opens only when this check returns false and the user has not chosen to hide
		// it today.
		bool flag = fcSingleton<fcPlayerInfo>.Instance.CheckOpenStageClearNotice(0x4F);
		if (!flag)
		{
			if (!fcSingleton<fcUserConfig>.Instance.GetNotShowToday(fcE_NotShow_Today_Type.QuestRewardNotice))
			{
				fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_MainQuest_RewardNotice, 960, fcE_Canvas_SortOrder.Popup);
			}
		}
	}

	/// <summary>
	/// Wraps the callback and text into the popup's Info and opens it on the Popup canvas.
	/// </summary>
	public void ShowAskContinueOutpostPopup(string message, Callback<fcUI_AskContinueOutpostPopup.MessageType> callback)
	{
		fcUI_AskContinueOutpostPopup.Info param = new fcUI_AskContinueOutpostPopup.Info
		{
			_call_back = callback,
			_txtDesc = message
		};
		fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_AskContinueOutpost, param, fcE_Canvas_SortOrder.Popup);
	}

	/// <summary>
	/// Only Outpost, Arena and WorldBoss are recorded; duplicates are not checked.
	/// </summary>
	public void AddOpenContentsTabList(CONTENT_TYPE content_type)
	{
		switch (content_type)
		{
		case CONTENT_TYPE.Outpost:
		case CONTENT_TYPE.Arena:
		case CONTENT_TYPE.WorldBoss:
			this._open_contents_tab_list.Add(content_type);
			break;
		}
	}

	/// <summary>
	/// Cache for uiCamera; filled on first access.
	/// </summary>
	private UnityEngine.Camera _uiCamera;

	/// <summary>
	/// Set by ChangeUIScene; the scene-lifecycle methods forward to it.
	/// </summary>
	private fcUIScene _current_scene;

	/// <summary>
	/// Emoticon codes in the order their rows matched in the file; GetEmoticon indexes this
	/// directly.
	/// </summary>
	private System.Collections.Generic.List<int> _EmoticonList = new System.Collections.Generic.List<int>();

	/// <summary>
	/// One canvas per sort order; Init adds two, and _LoadCanvasUI rebuilds the whole map.
	/// </summary>
	private System.Collections.Generic.Dictionary<fcE_Canvas_SortOrder, UnityEngine.Canvas> _canvas_list = new System.Collections.Generic.Dictionary<fcE_Canvas_SortOrder, UnityEngine.Canvas>();

	/// <summary>
	/// One slot per game scene type, sized by fcE_GAME_SCENE_TYPE.Count; Init fills the four used
	/// scenes.
	/// </summary>
	private fcUIScene[] _ui_scenes = new fcUIScene[(int)fcE_GAME_SCENE_TYPE.Count];

	/// <summary>
	/// UI type to every instance loaded for it; entries may be destroyed objects, so lookups use
	/// Unity's null check.
	/// </summary>
	private System.Collections.Generic.Dictionary<fcE_UI_Type, System.Collections.Generic.List<fcUIBase>> _ui_list = new System.Collections.Generic.Dictionary<fcE_UI_Type, System.Collections.Generic.List<fcUIBase>>();

	private System.Collections.Generic.List<fcUI_StageOpenAnimationInfo> _lstStageOpenAnimationInfo = new System.Collections.Generic.List<fcUI_StageOpenAnimationInfo>();

	public System.Collections.Generic.List<CONTENT_TYPE> _open_contents_tab_list = new System.Collections.Generic.List<CONTENT_TYPE>();

	private fcUI_MessageBox _message_box;

	private fcUI_MessageBox_Queue _message_box_queue;

	private fcUI_MessageBox_System _system_message_box;

	private fcUI_MessageBox_Toast _message_box_toast;

	private fcUI_MessageBox_Confirm _message_box_confirm;

	private fcUI_UIBlock _uiBlock;

	private static fcBattleUI_SkillManager _battleUISkillManager = null;

	private static fcUI_CutsceneUiManager _cutsceneUiManager;

	private UnityEngine.GameObject _goHeroRenderViewIBL;

	private UnityEngine.GameObject _goLobbyIBL;

	private System.Collections.Generic.Dictionary<ContentsRewardType, fcContentRewardInfo> _dicContentRewardInfo = new System.Collections.Generic.Dictionary<ContentsRewardType, fcContentRewardInfo>();

	private System.Collections.Generic.List<fcUIMessage_ActivityComplete> _lstQuestActivityComplete = new System.Collections.Generic.List<fcUIMessage_ActivityComplete>();

	private fcE_UI_Type _last_OpenUIType_mainScene = fcE_UI_Type.Count;

	/// <summary>
	/// The queue entry most recently made head or dequeued. _show true lets its type pass
	/// _CheckPopupUIOpen once.
	/// </summary>
	private fcUIManager.QueuePopupInfo _last_dequeue;

	/// <summary>
	/// The head is the Queue popup currently shown or about to show; the rest wait.
	/// </summary>
	private System.Collections.Generic.Queue<fcUIManager.QueuePopupInfo> _popup_queue = new System.Collections.Generic.Queue<fcUIManager.QueuePopupInfo>();

	private fcUI_IPopUp _currentFocusPopup;

	/// <summary>
	/// Registered popups keyed by GameObject instance ID, each with its depth band.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, fcUIManager.fcui_PopUpControlInfo> _dicPopupUI = new System.Collections.Generic.Dictionary<int, fcUIManager.fcui_PopUpControlInfo>();

	/// <summary>
	/// Open registered popups in opening order; the top is the focused popup.
	/// </summary>
	private System.Collections.Generic.Stack<fcUI_IPopUp> _popup_stack = new System.Collections.Generic.Stack<fcUI_IPopUp>();

	/// <summary>
	/// Root sort order to a per-depth list of current sorting indices.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> _popup_depth_index = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();

	/// <summary>
	/// Band width: depth i starts at base + i*100, so ten 10-step opens in one band reach the next
	/// band's base.
	/// </summary>
	private const int _popup_depthIndex_gap = 100;

	/// <summary>
	/// Step added to a depth slot per open popup and removed per close.
	/// </summary>
	private const int _popupindexValue = 10;

	private const string LOAD_EMOTICON_LIST = "EmoticonList.txt";

	public const char OVERLAP_CHECK_CHAR = '#';

	/// <summary>
	/// A pending Queue popup request: type, open parameter and target canvas. _show marks the entry
	/// allowed through the gate once.
	/// </summary>
	internal class QueuePopupInfo
	{
		public QueuePopupInfo(fcE_UI_Type uitype, object param, fcE_Canvas_SortOrder sort_order)
		{
			this._uitype = uitype;
			this._param = param;
			this._sort_order = sort_order;
			this._show = false;
		}

		internal fcE_UI_Type _uitype;

		internal object _param;

		internal bool _show;

		internal fcE_Canvas_SortOrder _sort_order = fcE_Canvas_SortOrder.Popup;
	}

	/// <summary>
	/// Registration record: the popup and the depth band whose slot moves when it opens or closes.
	/// </summary>
	internal class fcui_PopUpControlInfo
	{
		public fcui_PopUpControlInfo(fcUI_IPopUp popup, fcE_PopupDepth depth)
		{
			this._popup = popup;
			this._depth = depth;
		}

		internal fcUI_IPopUp _popup;

		internal fcE_PopupDepth _depth;
	}
}
