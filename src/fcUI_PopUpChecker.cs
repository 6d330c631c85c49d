/*
 * Ties a popup's enable, disable and destroy events to the UI manager. Awake needs both a
 * fcUI_IPopUp and a Canvas on the same object, and removes this component if either is missing.
 * Enabling opens the popup with the manager. If the manager reports an index, that index becomes
 * the canvas's overriding sorting order. Disabling closes the popup, and destruction releases it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fcUI_PopUpChecker : fcMono
{
	protected fcUI_IPopUp _popupUI;
	protected Canvas _popupCanvas;
	
	protected int _cv_popupindex;
	
	public fcUI_IPopUp p_PopupUI
	{
		get
		{
			return _popupUI;
		}
	}
	public Canvas p_PopupCanvas
	{
		get
		{
			return _popupCanvas;
		}
	}
	
	protected virtual void Awake()
	{
		_popupUI = GetComponent<fcUI_IPopUp>();
		_popupCanvas = GetComponent<Canvas>();
		
		if(_popupUI != null && _popupCanvas != null)
		{
			return;
		}
		else
		{
			if(_popupUI == null || _popupCanvas == null)
			{
				Destroy(this);
				return;
			}	
		}
	}
	
	void SetCanvasInfo()
	{
		_popupCanvas.overrideSorting = true;
		_popupCanvas.sortingOrder = _cv_popupindex;
	}

	void OnEnable()
	{
		Open();
	}
	
	protected void Open()
	{
		fcSingleton<fcUIManager>.Instance.OpenPopUp(_popupUI);
		if(fcSingleton<fcUIManager>.Instance.TryGetPopupIndex(_popupUI, out _cv_popupindex) == true)
		{
			SetCanvasInfo();
		}
	}
	
	void OnDisable()
	{
		fcSingleton<fcUIManager>.Instance.ClosePopUp(_popupUI);
	}
	
	protected void OnDestroy()
	{
		if(_popupUI == null)
			return;
		
		fcSingleton<fcUIManager>.Instance.ReleasePopUpUI(_popupUI);
	}
	
	public void DelayOpen()
	{
		// The coroutine runs on the global object, so it is not stopped if this popup's object is
		// deactivated.
		fcGlobalObject.p_GlobalObject.StartCoroutine(_delayOpen());
	}
	
	IEnumerator _delayOpen()
	{
		// Waits one frame before the manager opens its queued delayed popups.
		yield return null;
		fcSingleton<fcUIManager>.Instance.OpenQueueDelayPopup();
	}
}
