/*
 * One voice row holding a toggle and a label. The label text comes from the key GT_SelectSound_
 * plus the voice name. The voice stays Count until SetVoice runs, and SetOn only switches the
 * toggle on.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_SelectSoundItem : MonoBehaviour
{
	[SerializeField]
	private fcUIToggle _toggle = null;
	[SerializeField]
	private Text _label = null;

	private fcE_VOICE_TYPE _voice_type = fcE_VOICE_TYPE.Count;

	public fcE_VOICE_TYPE p_voice_type
	{
		get
		{
			return _voice_type;
		}
	}

	public bool p_is_on
	{
		get
		{
			return _toggle.isOn;
		}
	}

	public void SetVoice( fcE_VOICE_TYPE voice_type )
	{
		_voice_type = voice_type;
		_label.text = fcSingleton<fcGameText>.Instance.GetText("GT_SelectSound_" + _voice_type.ToString());
	}

	public void SetOn()
	{
		_toggle.isOn = true;
	}
}
