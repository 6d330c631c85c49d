/*
 * On Awake, replaces the text of a UI Text on the same object with the fcGameText string for the
 * serialized key.
 */
using UnityEngine;

public class fcUISetGameText : MonoBehaviour {
	[SerializeField] string	_text_key			= string.Empty;
	public fcUISetGameText() { }
	private void	Awake()	{
		UnityEngine.UI.Text	component		= gameObject.GetComponent<UnityEngine.UI.Text>();
		if(component != null) {
			component.text				= fcSingleton<fcGameText>.Instance.GetText( _text_key, true );
		}
	}
	void	PrintPath	(string addMessage)	{
	}
}
