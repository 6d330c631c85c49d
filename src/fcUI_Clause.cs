/*
 * Runs a terms-consent panel with three rows (privacy, game terms, push notices). Each row has an
 * agree toggle, and there is a detail view that shows downloaded terms text in a scroll view.
 * Awake takes the texts from the download cache, or queues downloads whose callbacks fill them in
 * later. It also finds child objects by name, sets localized labels and wires the buttons. Opening
 * a row's detail rebuilds the scroll content and copies that row's toggle into the detail toggle;
 * changing the detail toggle copies the value back and closes the detail. Both start buttons write
 * the consent to game config and hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Text;


public class fcUI_Clause : MonoBehaviour
{
	/// <summary>
	/// Values double as indexes into the three per-row arrays and as the row number minus one in
	/// the child names. Count sizes the arrays and marks that no row has been opened yet.
	/// </summary>
	private enum fcE_Clause_Type
	{
		Privacy,
		Clause,
		Push,
		Count
	}

	private UnityEngine.GameObject _detail_clause_object;

	private fcUIToggle _detail_agree;

	private fcUIButton _all_agree;

	private fcUIButton _start;

	private fcUIButton _close;

	private GameObject[] _clause_object = new GameObject[(int)fcE_Clause_Type.Count];

	private fcUIButton[] _btn_clause = new fcUIButton[(int)fcE_Clause_Type.Count];

	private fcUIToggle[] _toggle_agree = new fcUIToggle[(int)fcE_Clause_Type.Count];

	private fcUI_ScrollRect _scroll_rect;

	/// <summary>
	/// Y offset for the next text item in the scroll content. It starts at 0 and goes more negative
	/// as items stack, so its absolute value is the content height.
	/// </summary>
	private float _start_position;

	private string _privacy_text = string.Empty;

	private string _clause_text = string.Empty;

	private string _clause_text2 = string.Empty;

	/// <summary>
	/// Row whose detail is open; stays Count until the first detail is shown.
	/// </summary>
	private fcE_Clause_Type _current_type = fcE_Clause_Type.Count;

	void Awake()
	{
		// Base location for the download queue, used only when a text is not cached yet.
		string load_path = fcVersionInfo.s_data_cdn + "Terms/";


		// An empty cached result means the text is not available yet, so a download is queued and
		// _SetPrivacy fills the field when it arrives. Until then, opening the Privacy detail does
		// nothing.
		string privacyText = fcDownloadManager.Instance.GetDownloadText("KOR_Privacy.txt");
		if (privacyText.Length > 0)
		{
			_privacy_text = privacyText;
		}
		else
		{
			fcDownInfo downInfo = new fcDownInfo("KOR_Privacy.txt", load_path, _SetPrivacy, true);
			fcDownloadManager.Instance.AddDown(downInfo);
		}
		string clauseText = fcDownloadManager.Instance.GetDownloadText("KOR_Clause.txt");
		if (clauseText.Length > 0)
		{
			_clause_text = clauseText;
		}
		else
		{
			fcDownInfo downInfo = new fcDownInfo("KOR_Clause.txt", load_path, _SetClause, true);
			fcDownloadManager.Instance.AddDown(downInfo);
		}
		// The second clause text is shown directly below the first one in the Clause detail.
		string clauseText2 = fcDownloadManager.Instance.GetDownloadText("KOR_Clause2.txt");
		if (clauseText2.Length > 0)
		{
			_clause_text2 = clauseText2;
		}
		else
		{
			fcDownInfo downInfo = new fcDownInfo("KOR_Clause2.txt", load_path, _SetClause2, true);
			fcDownloadManager.Instance.AddDown(downInfo);
		}


		GameObject titleBG = fcUIUtil.FindChild(this.gameObject, "TitleBG");
		if (null != titleBG)
		{
			Text titleText = null;
			fcUIUtil.FindComponent<Text>(titleBG, "Text", ref titleText, false);
			if (null != titleText)
			{
				titleText.text = fcGameText.Instance.GetText("UI_Clause_Title");
			}
		}

		_detail_clause_object = fcUIUtil.FindChild(this.gameObject, "DetailClause");
		if (null != _detail_clause_object)
		{
			fcUIUtil.FindComponent<fcUI_ScrollRect>(_detail_clause_object, "Scroll_Text", ref _scroll_rect);

			fcUIUtil.FindComponent<fcUIToggle>(_detail_clause_object, "Toggle_Agree", ref _detail_agree);

			if (null != _detail_agree)
			{
				Text agreeText = null;
				fcUIUtil.FindComponent<Text>(_detail_agree.gameObject, "Text", ref agreeText);
				if (null != agreeText)
				{
					agreeText.text = fcGameText.Instance.GetText("UI_Clause_Agree_Text");
				}
				// Any change closes the detail and writes the new value back to the row that
				// opened it, so the row toggle ends equal to what was picked in the detail.
				_detail_agree.onValueChanged.AddListener((is_on) =>
				{
					_ShowDetail(false);

					if (null != _toggle_agree[(int)_current_type] && null != _detail_agree)
					{
						_toggle_agree[(int)_current_type].isOn = _detail_agree.isOn;
					}
				});

			}
		}

		for (int i = 0; i < (int)fcE_Clause_Type.Count; ++i)
		{
			// Children are numbered from 1, so index 0 finds Clause_1. A missing row leaves its
			// array slots null, and later loops skip it.
			_clause_object[i] = fcUIUtil.FindChild(this.gameObject, "Clause_" + (i + 1));
			if (null == _clause_object[i])
			{
				continue;
			}

			// Declared inside the loop body, so each click listener captures its own row rather
			// than the last one.
			fcE_Clause_Type type = (fcE_Clause_Type)i;

			fcUIUtil.FindComponent<fcUIButton>(_clause_object[i], "Btn_Clause", ref _btn_clause[i]);
			// The push row gets no detail handler because it has no terms text.
			if (null != _btn_clause[i] && type != fcE_Clause_Type.Push)
			{
				_btn_clause[i].onClick.AddListener(() =>
				{
					_ShowDetailText(type);
				});
			}

			fcUIUtil.FindComponent<fcUIToggle>(_clause_object[i], "Toggle_Agree", ref _toggle_agree[i]);
			if (null != _toggle_agree[i])
			{
				Text text = null;
				fcUIUtil.FindComponent<Text>(_toggle_agree[i].gameObject, "Text", ref text);
				if (null != text)
				{
					switch (type)
					{
						case fcE_Clause_Type.Privacy:
							text.text = fcGameText.Instance.GetText("UI_Clause_Privacy");
							break;
						case fcE_Clause_Type.Clause:
							text.text = fcGameText.Instance.GetText("UI_Clause_Game");
							break;
						case fcE_Clause_Type.Push:
							text.text = fcGameText.Instance.GetText("UI_Clause_Push");
							break;
					}
				}
			}
		}

		fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "Btn_AllClause", ref _all_agree);
		if (null != _all_agree)
		{
			_all_agree.onClick.AddListener(_AllClauseStart);

			Text all_agree_text = null;
			fcUIUtil.FindComponent<Text>(_all_agree.gameObject, "Text", ref all_agree_text);
			if (null != all_agree_text)
			{
				all_agree_text.text = fcGameText.Instance.GetText("UI_Clause_All_Agree");
			}
		}


		fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "Btn_GameStart", ref _start);
		if (null != _start)
		{
			_start.onClick.AddListener(_GameStart);

			Text start_text = null;
			fcUIUtil.FindComponent<Text>(_start.gameObject, "Text", ref start_text);
			if (null != start_text)
			{
				start_text.text = fcGameText.Instance.GetText("UI_Clause_Start");
			}
		}

		// The close button only belongs to the detail view, so it starts hidden.
		fcUIUtil.FindComponent<fcUIButton>(this.gameObject, "Btn_Close", ref _close, false);
		if (null != _close)
		{
			_close.gameObject.SetActive(false);
			_close.onClick.AddListener(() =>
			{
				_ShowDetail(false);
			});
		}
	}

	/// <summary>
	/// Runs after Awake, so the scroll rect found there is sized once before any detail is shown.
	/// </summary>
	private void Start()
	{
		if (null != _scroll_rect)
		{
			_scroll_rect.UpdateContentObjectSize();
		}
	}

	/// <summary>
	/// Ticks every toggle that was found, records both consents as true and hides the panel,
	/// without reading any toggle.
	/// </summary>
	private void _AllClauseStart()
	{
		for (int i = 0; i < (int)fcE_Clause_Type.Count; ++i)
		{
			if (null != _toggle_agree[i])
			{
				_toggle_agree[i].isOn = true;
			}
		}
		fcGameConfig.Set("Clause", true);
		fcGameConfig.Set("NightPush", true);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Indexes 0, 1 and 2 are Privacy, Clause and Push. If either required toggle was not found,
	/// the panel closes without writing config. If either is off, an error box appears and the
	/// panel stays open. Otherwise Clause is saved as true, and NightPush follows the push toggle,
	/// or false when that toggle is missing.
	/// </summary>
	private void _GameStart()
	{
		fcUIToggle privacyToggle = _toggle_agree[0];
		fcUIToggle clauseToggle = _toggle_agree[1];

		if (null == privacyToggle || null == clauseToggle)
		{
			this.gameObject.SetActive(false);
			return;
		}

		if (!privacyToggle.isOn || !clauseToggle.isOn)
		{
			fcUIManager.Instance.ShowMessageBoxFromGameText("UI_Clause_Error");
			return;
		}

		fcGameConfig.Set("Clause", true);
		if (null != _toggle_agree[2] && _toggle_agree[2].isOn)
		{
			fcGameConfig.Set("NightPush", true);
		}
		else
		{
			fcGameConfig.Set("NightPush", false);
		}

		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Resets the offset and destroys every child of the scroll content. Children are copied to a
	/// list first, because detaching them while indexing the transform would shift later children
	/// and skip some. SetParent(null) takes them out of the content at once, since Destroy only
	/// takes effect at the end of the frame.
	/// </summary>
	private void _RemoveScrollItem()
	{
		_start_position = 0.0f;

		List<Transform> itemlist = new List<Transform>();
		for (int i = 0; i < _scroll_rect.content.childCount; ++i)
		{
			Transform item = _scroll_rect.content.GetChild(i);
			itemlist.Add(item);
		}

		for (int i = 0; i < itemlist.Count; ++i)
		{
			if (null == itemlist[i])
			{
				continue;
			}

			itemlist[i].SetParent(null);
			UnityEngine.Object.Destroy(itemlist[i].gameObject);
		}
		itemlist.Clear();
	}

	/// <summary>
	/// Does nothing when no scroll rect was found. Old items are cleared before the empty-text
	/// check, so an empty privacy or first clause text leaves the content cleared and the detail
	/// closed.
	/// </summary>
	private void _ShowDetailText(fcE_Clause_Type type)
	{
		if (null != _scroll_rect)
		{
			_RemoveScrollItem();

			switch (type)
			{
				case fcE_Clause_Type.Privacy:
					{
						if (_privacy_text.Length == 0)
						{
							return;
						}
						_CreateText(_privacy_text);
					}
					break;
				case fcE_Clause_Type.Clause:
					{
						if (_clause_text.Length == 0)
						{
							return;
						}
						_CreateText(_clause_text);
						_CreateText(_clause_text2);
					}
					break;
			}

			// Recorded before the detail opens, so the detail toggle's listener knows which row to
			// update.
			_current_type = type;


			if (null != _toggle_agree[(int)_current_type] && null != _detail_agree)
			{
				_detail_agree.isOn = _toggle_agree[(int)_current_type].isOn;
			}
			_ShowDetail(true);

			// Content height becomes the total stacked height. For example, items 400 and 250 high
			// leave _start_position at -(401) - (251) = -652, which gives a height of 652.
			RectTransform content_rt = _scroll_rect.content.GetComponent<RectTransform>();
			content_rt.sizeDelta = new UnityEngine.Vector2(content_rt.sizeDelta.x, Mathf.Abs(_start_position));
			_scroll_rect.SetAutoScrollRate(0.0f, true);
		}
	}

	/// <summary>
	/// Swaps the two views. The detail object and close button take the given state, while the rows
	/// and both start buttons take the opposite one, so only one view shows at a time.
	/// </summary>
	private void _ShowDetail(bool active)
	{
		if (null != _detail_clause_object)
		{
			_detail_clause_object.SetActive(active);
		}

		if (null != _close)
		{
			_close.gameObject.SetActive(active);
		}

		for (int i = 0; i < (int)fcE_Clause_Type.Count; ++i)
		{
			if (null != _clause_object[i])
			{
				_clause_object[i].gameObject.SetActive(!active);
			}
		}

		if (null != _all_agree)
		{
			_all_agree.gameObject.SetActive(!active);
		}

		if (null != _start)
		{
			_start.gameObject.SetActive(!active);
		}

	}


	/// <summary>
	/// Instantiates the item prefab under the scroll content at the current offset and sizes it to
	/// the text's preferred height. It then moves the offset down by that height plus a 1-unit gap.
	/// If the prefab fails to load, nothing is added and the offset stays the same.
	/// </summary>
	private void _CreateText(string text)
	{
		GameObject item = fcResourceManager.LoadPrefab("UI_ClauseDescItem", fcE_Preload_Type.None, true);
		if (null != item)
		{
			GameObject item_obj = null;
			fcUIUtil.CreateUIInstanceObject(out item_obj, item, _scroll_rect.content.gameObject);
			RectTransform rt = item_obj.GetComponent<RectTransform>();
			rt.anchoredPosition3D = new Vector3(rt.anchoredPosition3D.x, _start_position, rt.anchoredPosition3D.z);

			Text content_text = item_obj.GetComponent<Text>();
			if (null != content_text)
			{
				content_text.text = text;
				rt.sizeDelta = new Vector2(rt.sizeDelta.x, content_text.preferredHeight);
			}

			_start_position -= (rt.sizeDelta.y + 1);
		}

	}

	/// <summary>
	/// Download callback. On error the whole panel is hidden. Otherwise the bytes are decoded with
	/// the encoding that fcResourceUtil detects for them and kept for the next detail open.
	/// </summary>
	private void _SetPrivacy(fcDownInfo downInfo, bool bError)
	{
		if (bError)
		{
			this.gameObject.SetActive(false);
			return;
		}

		Encoding encoding_type = fcResourceUtil.GetEncodingType(downInfo._down.bytes);
		_privacy_text = encoding_type.GetString(downInfo._down.bytes);
	}

	/// <summary>
	/// Same as _SetPrivacy, but for the first clause text.
	/// </summary>
	private void _SetClause(fcDownInfo downInfo, bool bError)
	{
		if (bError)
		{
			this.gameObject.SetActive(false);
			return;
		}

        Encoding encoding_type = fcResourceUtil.GetEncodingType(downInfo._down.bytes);
        _clause_text = encoding_type.GetString(downInfo._down.bytes);

	}

	/// <summary>
	/// Same as _SetPrivacy, but for the second clause text, which is shown after the first.
	/// </summary>
	private void _SetClause2(fcDownInfo downInfo, bool bError)
	{
		if (bError)
		{
			this.gameObject.SetActive(false);
			return;
		}

        Encoding encoding_type = fcResourceUtil.GetEncodingType(downInfo._down.bytes);
        _clause_text2 = encoding_type.GetString(downInfo._down.bytes);
        
    }
}
