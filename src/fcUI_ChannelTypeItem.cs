/*
 * One row of the channel type list: it stores a type string, shows it as the label and reports
 * whether it is selected through a Toggle placed in the shared ToggleGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ChannelTypeItem : fcMono
{
	[SerializeField]
	private Toggle _toggle;
	[SerializeField]
	private Text _language;

	private string _system_type = string.Empty;

	public string p_system_type
	{
		get
		{ 
			return _system_type;
		}
	}
	
	private void Awake()
	{
	}

	public void SetLanguage(string system_type, ToggleGroup group)
	{
		_system_type = system_type;

		_toggle.group = group;
		_language.text = _system_type.ToString();
	}

	public void Select()
	{
		_toggle.isOn = true;
	}

	public bool IsSelect()
	{
		return _toggle.isOn;
	}
}
