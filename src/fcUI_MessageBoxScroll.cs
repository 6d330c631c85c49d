/*
 * A popup that shows a title and a scrollable body text, closed by either the OK button or the
 * cover button. SetData sizes the body to fit its text and scrolls to the top, and Start repeats
 * the scroll-to-top one frame later.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class fcUI_MessageBoxScroll : fcUI_PopupBase
{

	[SerializeField] fcUIButton	_button_ok;
	[SerializeField] Text		_text_button;
	[SerializeField] fcUIButton	_button_cover;

	[SerializeField] Text		_title;
	[SerializeField] Text		_contents;
	[SerializeField] ScrollRect	_scrollRect;

	public override fcE_UI_Type p_ui_type {
		get { return fcE_UI_Type.Popup_Common_MessageBoxScroll; }
	}

	protected override void OnAwake()
	{
		_text_button.text = fcSingleton<fcGameText>.Instance.GetText( "GT_OK", true );

		_button_ok.onClick.AddListener( () =>
		{
			_CloseWindow();
		} );

		_button_cover.onClick.AddListener( ()=>
		{
			_CloseWindow();
		} );
	}

	IEnumerator Start()
	{
		// After one frame the view is moved back to the top, so the position set by SetData holds
		// after that first frame.
		yield return null;
		_scrollRect.verticalNormalizedPosition = 1f;
	}

	public void SetData( string title, string message )
	{
		_title.text		= title;
		_contents.text	= message;

		RectTransform parentRT = _contents.gameObject.transform.parent as RectTransform;
		// The height is the larger of the parent's height and the text's preferred height. For
		// example, with a parent of 400: text needing 250 gets 400, and text needing 900 gets 900,
		// with the extra 500 scrolling.
		_contents.rectTransform.sizeDelta = new Vector2( _contents.rectTransform.sizeDelta.x, Mathf.Max( parentRT.sizeDelta.y, _contents.preferredHeight ) );
		// y = 0 pins the body to the top of its parent.
		_contents.rectTransform.anchoredPosition = new Vector2( _contents.rectTransform.anchoredPosition.x, 0f );

		// 스크롤 최상단으로 해주기
		_scrollRect.verticalNormalizedPosition = 1f;
	}
}
