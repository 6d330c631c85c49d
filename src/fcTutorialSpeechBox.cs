/*
 * Holds the speech text key, title key and image name read from a step's JSON. Execute shows the
 * manager's shared speech box with the looked-up texts, and End hides it and drops the reference.
 */
using UnityEngine.UI;
using UnityEngine;

public class fcTutorialSpeechBox 
{
	private fcUI_TutorialSpeechBox _tutorial_speech_box = null;

	public string _speech_key = string.Empty;
	public string _title_key = string.Empty;
	public string _image_name = string.Empty;

	public bool Load(SimpleJSON.JSONNode jsonNode)
	{
		_speech_key = (string)jsonNode["SpeechKey"];
		_title_key = (string)jsonNode["TitleKey"];
		_image_name = (string)jsonNode["ImageName"];

		return true;
	}

	public void Execute()
	{
		// An empty speech key shows nothing, and End then does nothing because the reference stays
		// null.
		if (_speech_key.Length > 0)
		{
			_tutorial_speech_box = fcSingleton<fcTutorialManager>.Instance.GetTutorialSpeechBox();
			if (_tutorial_speech_box != null)
			{
				_tutorial_speech_box.gameObject.SetActive(true);
				_tutorial_speech_box.SetData(fcSingleton<fcGameText>.Instance.GetText(_speech_key, true), fcSingleton<fcGameText>.Instance.GetText(_title_key, true), _image_name);
			}
		}
	}

	public void End()
	{
		if (_tutorial_speech_box != null)
		{
			_tutorial_speech_box.gameObject.SetActive(false);
			_tutorial_speech_box = null;
		}
	}
}
