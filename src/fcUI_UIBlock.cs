/*
 * Input blocker: SetBlock turns on the object and its CanvasGroup so it catches raycasts at the
 * given alpha, which is invisible by default. ReleaseBlock turns them off, and p_IsBlocking
 * follows the state.
 */
using UnityEngine;

public class fcUI_UIBlock : MonoBehaviour
{
	private CanvasGroup _blockCanvsGroup;

	private bool _isBlocking;
	public bool	p_IsBlocking { get { return _isBlocking; } }

	void Awake()
	{
		CanvasGroupCheck();
	}

	private void CanvasGroupCheck()
	{
		// Fetched lazily because SetBlock can run before Awake, since an inactive object's Awake
		// does not run until the object is activated.
		if (_blockCanvsGroup == null)
		{
			_blockCanvsGroup = this.GetComponent<CanvasGroup>();
		}
	}

	public void SetBlock( float canvasGroupAlpha = 0.0f )
	{
		CanvasGroupCheck();

		// The object is turned on before the group is set up.
		gameObject.SetActive( true );
		_blockCanvsGroup.alpha = canvasGroupAlpha;
		_blockCanvsGroup.blocksRaycasts = true;
		_blockCanvsGroup.interactable = true;

		_isBlocking		= true;
	}

	public void ReleaseBlock()
	{
		CanvasGroupCheck();

		gameObject.SetActive( false );
		_blockCanvsGroup.alpha = 0.0f;
		_blockCanvsGroup.blocksRaycasts = false;
		_blockCanvsGroup.interactable = false;

		_isBlocking		= false;
	}
}
