/*
 * Shows a popup for each queued activity completion, one after another. Each message pairs an
 * activity type with a quest or region quest data object and gives its title and icon name by that
 * type. The popup reads the UI manager's shared list lstQuestActivityComplete from the front.
 * Opening starts a coroutine that fills the texts, icon and step markers and plays a sound. It
 * then restarts the animator's current state, waits for it and an optional delay, fades out, and
 * only then removes the entry. When the list is empty the object deactivates itself, and
 * _isPlayingAnimation blocks closing and restarting while it plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUIMessage_ActivityComplete
{
	public enum ActivityType
	{
		Quest = 0,
		Achievement,
		RegionQuest,
		Count
	}

	private object _data = null;
	/// <summary>
	/// Count serves as "no type", so a message made with the parameterless constructor returns
	/// empty strings from both getters.
	/// </summary>
	private ActivityType _activityType = ActivityType.Count;

	#region PROPERTIES
	public ActivityType activityType { get { return _activityType; } }
	public object data { get { return _data; } }
	#endregion //
	public fcUIMessage_ActivityComplete ()
	{
	
	}

	public fcUIMessage_ActivityComplete (ActivityType activity_type, object data)
	{
		_activityType = activity_type;
		_data = data;
	}
	/// <summary>
	/// Quest and Achievement read the data as fcDataInfoQuest and RegionQuest as
	/// fcDataInfoRegionQuest, so the data must match the type given to the constructor; any other
	/// type returns an empty string.
	/// </summary>
	public string GetActivityIconName()
	{
		switch (_activityType)
		{
		case ActivityType.Quest:
		case ActivityType.Achievement:
			return fcUIUtil.GetQuestTypeIconName((_data as fcDataInfoQuest)._questCondition);
		case ActivityType.RegionQuest:
			return fcUIUtil.GetRegionQuestTypeIconName((_data as fcDataInfoRegionQuest)._regionQuestCondition);
		}
		return string.Empty;
	}
	public string GetActivityTitleText()
	{
		switch (_activityType)
		{
		case ActivityType.Quest:
		case ActivityType.Achievement:
			return (_data as fcDataInfoQuest)._name;
		case ActivityType.RegionQuest:
			return (_data as fcDataInfoRegionQuest)._name;
		}
		return string.Empty;
	}
}

public class fcUI_ActivityComplete : fcUI_PopupBase
{
	#region SERIALIZABLE MEMBER VARIABLES
	[SerializeField] private Animator _animator = null;
	[SerializeField] private CanvasGroup _canvasGroup = null;

	[SerializeField] private UnityEngine.UI.Image _imgActivityIcon = null;
	[SerializeField] private UnityEngine.UI.Text _txtCompleteType = null;
	[SerializeField] private UnityEngine.UI.Text _txtActivityTitle = null;
	[SerializeField] private fcUI_ActionAlpha _backlightActionAlpha = null;
	[SerializeField] private GameObject _goActivityStep = null;

	[SerializeField] private float _autoCloseDelayTime = 0.0f;
	[SerializeField] private float _autoCloseSpeed = 4.0f;
	#endregion // SERIALIZABLE MEMBER VARIABLES
	
	#region MEMBER VARIABLES
	
	private Coroutine _coPlayAnimation = null;
	private bool _isPlayingAnimation = false;
	#endregion // MEMBER VARIABLES
	
	#region PROPERTIES
	
	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Common_ActiveComplete; } }
	
	
	#endregion // PROPERTIES
	#region MEMBER FUNCTIONS - ABOUT PARENT CALLING(상위 부모UI에서 호출하는 함수)
	
	protected override void OnAwake()
	{
		_soundNameOpen = string.Empty;
		soundNameClose = string.Empty;
		
		// Registers once as a Depth2 popup before the animator check, so it is registered even
		// when it disables itself below.
		fcSingleton<fcUIManager>.Instance.RegistPopUpUI(this, fcE_PopupDepth.Depth2);

		// Without an animator the coroutine could not time its display, so the component turns
		// itself off and skips the canvas setup.
		if (_animator == null)
		{
			enabled = false;
			return;
		}

		if(_canvasGroup == false) _canvasGroup = gameObject.GetComponent<CanvasGroup>();

		_canvasGroup.alpha = 0.0f;

		_isPlayingAnimation = false;
	}
	
	private void _PlayAnimation()
	{
		// If a playback is already running, this falls through to _CloseWindow, which does nothing
		// while playing, so the running loop keeps draining the list alone.
		if (fcSingleton<fcUIManager>.Instance.lstQuestActivityComplete.Count > 0 && _isPlayingAnimation == false)
		{
			if (_coPlayAnimation != null)
			{
				StopCoroutine(_coPlayAnimation);
			}
			// StartCoroutine cannot run on an inactive GameObject, so no coroutine is started
			// unless the popup is active.
			if(IsActive)
				_coPlayAnimation = StartCoroutine(_PlayActivityComplete());
		}
		else
		{
			_CloseWindow();
		}
	}

	/// <summary>
	/// Unity stops this object's coroutines when it is disabled. Resetting the flag lets the next
	/// open restart playback, and the entry being shown was not removed, so it is shown again.
	/// </summary>
	void OnDisable()
	{
		_isPlayingAnimation = false;
		_canvasGroup.alpha = 0.0f;
	}

	private IEnumerator _PlayActivityComplete()
	{
		if (fcSingleton<fcUIManager>.Instance.lstQuestActivityComplete.Count <= 0)
			yield break;

		_isPlayingAnimation = true;

		// Count is checked again on every pass, so entries added during a playback are shown in
		// the same run.
		while (fcSingleton<fcUIManager>.Instance.lstQuestActivityComplete.Count > 0)
		{
			fcUIMessage_ActivityComplete msgActivityComplete = fcSingleton<fcUIManager>.Instance.lstQuestActivityComplete[0];

			_canvasGroup.alpha = 0.0f;

			if(_txtCompleteType)
			{
				_txtCompleteType.text = fcSingleton<fcGameText>.Instance.GetText(fcUIUtil.GetActivityCompleteTypeText(msgActivityComplete.activityType));
			}

			if (_txtActivityTitle)
			{
				_txtActivityTitle.text = msgActivityComplete.GetActivityTitleText();
			}

			if (_imgActivityIcon)
			{
				_imgActivityIcon.sprite = fcResourceManager.Load<Sprite>(msgActivityComplete.GetActivityIconName());
			}

			// Step markers are shown only for achievements. Child n (counting from 1) is active
			// when n <= _questGroupStep, so step 2 with three children shows the first two.
			if (_goActivityStep)
			{
				_goActivityStep.SetActive(msgActivityComplete.activityType == fcUIMessage_ActivityComplete.ActivityType.Achievement);

				if(msgActivityComplete.activityType == fcUIMessage_ActivityComplete.ActivityType.Achievement)
				{
					fcDataInfoQuest achievementInfo = (msgActivityComplete.data as fcDataInfoQuest);
					
					int nStep = 1;

					foreach(Transform child in _goActivityStep.transform)
					{
						child.gameObject.SetActive(nStep <= achievementInfo._questGroupStep);

						nStep ++;
					}
				}
			}

			if (msgActivityComplete.activityType == fcUIMessage_ActivityComplete.ActivityType.Achievement)
			{
				fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ACTIVITY_COMPLETE, true);
			}
			else
			{
				fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_QUEST_COMPLETE_1, true);
			}
			// Waits one frame with alpha 0 so the new texts and icon are in place before the popup
			// becomes visible.
			yield return null;

			_canvasGroup.alpha = 1.0f;
			
			// Restarts the current state of layer 0 from time 0 and uses that state's length as
			// the display time.
			AnimatorStateInfo animStateInfo = _animator.GetCurrentAnimatorStateInfo(0);
			_animator.Play(animStateInfo.shortNameHash, -1, 0.0f);

			if(_backlightActionAlpha) _backlightActionAlpha.RestartAction();
			
			yield return new WaitForSeconds(animStateInfo.length);

			// 자동 종료 딜레이 시간이 있으면 대기.
			if (_autoCloseDelayTime > 0.0f)
			{
				yield return new WaitForSeconds(_autoCloseDelayTime);
			}

			// Fades out at _autoCloseSpeed alpha per second; at 4 a fully visible popup reaches 0
			// in about 0.25 s.
			while (_canvasGroup.alpha > 0)
			{
				_canvasGroup.alpha = Mathf.Clamp(_canvasGroup.alpha - Time.deltaTime * _autoCloseSpeed, 0f, 1f);
				yield return null;
			}

			// The entry is removed only after its fade, so index 0 always holds the message on
			// screen.
			fcSingleton<fcUIManager>.Instance.lstQuestActivityComplete.RemoveAt(0);
		}

		_isPlayingAnimation = false;
		_coPlayAnimation = null;

		gameObject.SetActive(false);
	}

	protected override void _OpenUI( object param )
	{
		base._OpenUI(null);

		_PlayAnimation();
	}
	
	protected override void _CloseWindow()
	{
		// Close requests are ignored while a playback runs; the coroutine deactivates the object
		// itself when done.
		if(_isPlayingAnimation == false)
			base._CloseWindow ();
	}
	#endregion // MEMBER FUNCTIONS - ABOUT PARENT CALLING
}
