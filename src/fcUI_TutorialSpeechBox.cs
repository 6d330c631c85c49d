/*
 * Fills in a tutorial speech box and skips any field left unassigned. The sprite is loaded by name
 * only when image_name is non-empty; otherwise the current sprite stays.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_TutorialSpeechBox : MonoBehaviour
{
	[SerializeField]
	private Image _image;

	[SerializeField]
	private Text _name;

	[SerializeField]
	private Text _message;

	public void SetData(string message, string name, string image_name)
	{
		if (this._message != null)
		{
			this._message.text = message;
		}
		if (this._name != null)
		{
			this._name.text = name;
		}
		if (image_name.Length > 0 && this._image != null)
		{
			this._image.sprite = fcResourceManager.Load<Sprite>(image_name, fcE_Preload_Type.None, true);
		}
	}
}
