/*
 * One voice entry in a toggle group. SetVoice stores the voice, joins the group and sets the
 * localized name, and Select and IsSelect read and write the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GameOptionVoiceItem : fcMono
{
	[SerializeField]
	private Toggle _toggle;
	[SerializeField]
	private Text _voice;
		
	/// <summary>
	/// Stays Count until SetVoice is called.
	/// </summary>
	private fcE_VOICE_TYPE	_voice_type = fcE_VOICE_TYPE.Count;

	public fcE_VOICE_TYPE p_voice_type { get { return _voice_type; } }

	private void Awake( )
	{
	}

	public void SetVoice( fcE_VOICE_TYPE voice_type, ToggleGroup group )
	{
		_voice_type = voice_type;
		_toggle.group = group;
		_voice.text = fcSingleton<fcGameText>.Instance.GetText("GT_SelectSound_" + _voice_type.ToString());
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
