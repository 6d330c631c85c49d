/*
 * Displays a number as a row of sprite images under a parent, with one cloned child per character.
 * Setting renderNumber redraws only when the value changes. UpdateRender first builds a string.
 * When no decimals are configured or the value exceeds 1, the string is just the integer part.
 * Otherwise it is the integer part, a '.', and up to _renderCommaCount fractional digits. Existing
 * children are reused when their count matches the string length. Otherwise they are destroyed and
 * template clones are created. Each child then gets a sprite loaded by name and a horizontal
 * position that centers the row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcUI_ImageNumber : MonoBehaviour
{
	public GameObject _goTargetParent;
	public GameObject _goTargetOriginalNumber;
	public GameObject _goTargetOriginalComma;
	
	public float _imageMarginWidth;
	public float _commaMarginWidth;
	public string _commaImageName = "Comma";
	public string _numberImageNamePrefix = "Number_";
	
	public bool _isSkipEndPoint = true;

	public int _renderCommaCount = 2;
	
	float _renderNumber;
	public float renderNumber
	{
		set
		{
			if(_renderNumber != value)
			{
				_renderNumber = value;
				UpdateRender();
			}
		}
	}

	void Awake()
	{
		// The templates stay hidden, and each clone is activated explicitly when created.
		_goTargetOriginalNumber.SetActive(false);
		
		if(_goTargetOriginalComma != null)
			_goTargetOriginalComma.SetActive(false);
	}

	void UpdateRender()
	{
		// A zero value with skipping on clears every digit and draws nothing.
		if(_isSkipEndPoint == true && _renderNumber == 0f)
		{
			if(_goTargetParent.transform.childCount > 0)
			{
				fcUIUtil.DestroyChildren(_goTargetParent.transform);
			}
			return;
		}
		
		string strNumber = string.Empty;
		float commaMarginWidth = 0;
		if(_renderCommaCount == 0)
		{
			strNumber = ((int)_renderNumber).ToString();
		}
		else if(_renderNumber > 1f)
		{
			strNumber = ((int)_renderNumber).ToString();
		}
		else
		{
			// The invariant culture guarantees '0.' as the prefix to strip. For example, 0.25
			// becomes "0.25", then "25", then "0.25" again. With a count of 1 it becomes "0.2".
			string fraction = (_renderNumber - (int)_renderNumber).ToString(System.Globalization.CultureInfo.InvariantCulture);
			fraction = fraction.Replace("0.", string.Empty);
			
			if(fraction.Length > _renderCommaCount)
				fraction = fraction.Remove(_renderCommaCount);
			strNumber = ((int)_renderNumber).ToString() + "." + fraction;
			
			commaMarginWidth = _commaMarginWidth;
		}
		
		// Children are reused only when the character count is unchanged. Any other length
		// rebuilds the whole row.
		if(strNumber.Length != _goTargetParent.transform.childCount)
		{
			fcUIUtil.DestroyChildren(_goTargetParent.transform);
		}
		
		// Starts half the total width left of center. For example, with three digits, a margin of
		// 40 and no comma, the start is -(40*2)/2 = -40, giving positions -40, 0 and 40.
		float pos_x = -(_imageMarginWidth * (strNumber.Length - (commaMarginWidth != 0 ? 2 : 1)) + commaMarginWidth) / 2f;
		for(int i = 0;i < strNumber.Length;i++)
		{
			if(i != 0)
			{
				// Both the dot and the digit right after it advance by the comma margin instead of
				// the digit margin.
				if(strNumber[i] == '.' || (i != 0 && strNumber[i-1] == '.'))
				{
					pos_x += commaMarginWidth;
				}
				else
				{
					pos_x += _imageMarginWidth;
				}
			}
			
			GameObject selectedObject = null;
			if(_goTargetParent.transform.childCount > i)
			{
				selectedObject = _goTargetParent.transform.GetChild(i).gameObject;
			}
			
			if(selectedObject == null)
			{
				if(strNumber[i] == '.')
				{					
					selectedObject = GameObject.Instantiate(_goTargetOriginalComma);
					selectedObject.SetActive(true);
					selectedObject.transform.SetParent(_goTargetParent.transform);					
					fcUIUtil.SetRectTransform(selectedObject.GetComponent<RectTransform>(), _goTargetOriginalComma.GetComponent<RectTransform>());
				}
				else
				{					
					selectedObject = GameObject.Instantiate(_goTargetOriginalNumber);
					selectedObject.SetActive(true);
					selectedObject.transform.SetParent(_goTargetParent.transform);					
					fcUIUtil.SetRectTransform(selectedObject.GetComponent<RectTransform>(), _goTargetOriginalNumber.GetComponent<RectTransform>());
				}
			}
			
			UnityEngine.UI.Image renderImage = selectedObject.GetComponent<UnityEngine.UI.Image>();
			if(strNumber[i] == '.')
			{
				renderImage.sprite =
					fcResourceManager.Load<Sprite>(_commaImageName);
			}
			else
			{
				renderImage.sprite =
					fcResourceManager.Load<Sprite>(_numberImageNamePrefix + strNumber[i]);
			}
			
            renderImage.transform.localPosition = new Vector3(pos_x, 0f, 0f);
		}
	}
}
