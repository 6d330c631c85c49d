/*
 * A costume scroll view. On Awake it creates a costume grid inside its content area, wires two
 * close buttons, sets the localized close label and starts hidden. SetData stores the hero and
 * refreshes the grid's costume list. SelectParts switches which parts the grid shows, then
 * restarts a coroutine that waits for the grid to finish placing its children before it resizes
 * the content. OnDisable drops the stored hero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class fcUI_CostumeScrollRect : fcUI_ScrollRect
{
	private fcUI_CostumeGridLayout _costumeGridLayout = null;
	private HeroInfo _hero_info = null;
	private fcUIButton _closwButton = null;
	private bool _init = false;
	private fcUI_DragObject _dragObject;
	private fcUIButton _CloseBtn = null;
	private Text _closeText = null;

	public fcUI_DragObject p_DragObject
	{
		get { return _dragObject; }
	}
  
	public fcUI_CostumeGridLayout p_costumeGridLayout
	{
		get
		{
			return _costumeGridLayout;
		}
	}

	#region Override Funcions
	protected override void Awake()
	{
		base.Awake();

		GameObject go = fcResourceManager.LoadPrefab("UX_CostumeGroupItem");
	 if(go)
	 {
		GameObject goCloned = Instantiate(go);
		goCloned.transform.localPosition = Vector3.zero;
		goCloned.transform.localScale = Vector3.one;
		_costumeGridLayout = goCloned.GetComponent<fcUI_CostumeGridLayout>();
		// Gives the grid the scroll rect's default content width as its minimum, with no minimum
		// height.
		_costumeGridLayout.minimumSize = new Vector2(defaultContentSize.x, 0);
		fcUIUtil.ChangeParent(goCloned,content.gameObject);
	 }
   
	  _dragObject = fcUIUtil.FindComponent<fcUI_DragObject>(gameObject, "CharacterDrag");

   // The button on the root object itself also hides the view, as does the child "Btn" wired
   // below.
   _closwButton = gameObject.GetComponent<fcUIButton>();
   _closwButton.onClick.AddListener(() => {
			gameObject.SetActive(false);
	 });

	 gameObject.SetActive(false);
	 _init = true;

   _CloseBtn = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn");
   _CloseBtn.onClick.AddListener(() => {
   		gameObject.SetActive(false);	 
	 });

   _closeText = fcUIUtil.FindComponent<Text>(gameObject, "Txt");
   _closeText.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Close");
	}

	// 유저에 맞는 코스튬정보 표시
	public void SetData(HeroInfo hero_info, bool isInitialized)
	{
		// Activating the object runs Awake the first time, and Awake creates the grid that
		// RefreshCostumeList depends on.
		if(_init == false)
		{
			gameObject.SetActive(true);
		}

		_hero_info = hero_info;

		RefreshCostumeList(_hero_info);
	}

	public void SelectParts(fcE_CostumeViewPart part)
	{
		_costumeGridLayout.Show_Parts(part);

		// The string-based stop ends any earlier run of the coroutine, so only one wait-and-resize
		// is active after each part switch.
		StopCoroutine("_UpdateContentSize");
		StartCoroutine("_UpdateContentSize", true);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		_hero_info = null;
	}
	#endregion

	#region Private Funcions
	public void RefreshCostumeList(HeroInfo hero_info)
	{
		if(null != _costumeGridLayout)
		{
			_costumeGridLayout.RefreshCostumeList(hero_info);
		}
	}

	private IEnumerator _UpdateContentSize(bool isInitialized)
	{
		yield return null;

		if(null != _costumeGridLayout)
		{
			// Polls once a second, so the resize can lag up to a second behind the grid's child
			// placement finishing.
			while(false == _costumeGridLayout.isUpdateChildPositionDone)
			{
				yield return new WaitForSeconds(1.0f);
			}
		}

		// Waits one more frame after placement is done, before measuring the content.
		yield return null;

		UpdateContentObjectSize();

		if(isInitialized)
		{
			// SelectParts always passes true, so each part switch also resets contentScrollRate to
			// 0.
			contentScrollRate = 0;
		}
	}
		#endregion
}
