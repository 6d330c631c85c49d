/*
 * Fills one row of a story list from a group of stages: a background toggle, a cover image picked
 * by difficulty, a progress gauge and label, a region map image, a title and a replay button.
 * SetData keeps the stages; the button asks for confirmation, and OK hands them to player info,
 * switches to the story scene and loads the first one. SetPosition stacks rows vertically by
 * index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_MainStoryBoxItem : fcMono
{
	[SerializeField]	private RectTransform					_rt;
	[SerializeField]	private GameObject						_goSceneBG;
	[SerializeField]	private Image							_imgBookBG;
	[SerializeField]	private Image							_imgStageBG;
	[SerializeField]	private Slider							_sldGauge;
	[SerializeField]	private Text							_txtGauge;
	[SerializeField]	private Text							_txt;
	[SerializeField]	private fcUIButton						_btnReplay;

	/// <summary>
	/// Minimum line count used by SetCellHeight.
	/// </summary>
	private const int									_baseHeightCount = 2;
	private const float									_addHeightSize = 27f;

	private List<fcDataInfoStage>						_lstReplayStage = new List<fcDataInfoStage>();

	public RectTransform rt { get { return _rt; } }
	/// <summary>
	/// Row height, read from the RectTransform's sizeDelta.
	/// </summary>
	public float cellSize { get { return _rt.sizeDelta.y; } }

	void Awake()
	{
		if (_btnReplay)
			_btnReplay.onClick.AddListener(_ShowReplayMessageBox);
	}

	/// <summary>
	/// A tutorial group counts as fully done with region 1. Otherwise progress is the given stages
	/// over all stages sharing the first stage's continent group, difficulty and region that have a
	/// start or end cutscene: 3 of 4 gives 0.75, shown as "75.0%". An empty list leaves 0% and
	/// region 0.
	/// </summary>
	public void SetData(bool activeBG, List<fcDataInfoStage> lstStage)
	{
		fcUIUtil.SetActive(_goSceneBG, activeBG);
		float progressPercent = 0f;
		int regionNumber = 0;
		bool isTutorial = lstStage.Count > 0 && lstStage[0]._stageType == StageType.Tutorial;

		if (lstStage.Count > 0)
		{
			List<fcDataInfoStage> lstComplateStage = new List<fcDataInfoStage>();
			if (isTutorial)
			{
				lstComplateStage.AddRange(lstStage);
				progressPercent = 1f;
				regionNumber = 1;
			}
			else
			{
				lstComplateStage = fcSingleton<fcDataManager>.Instance._dataExistCutSceneStages.FindAll(item => 
				{ 
					return item._continentGroupKey == lstStage[0]._continentGroupKey 
						&& item._difficulty == lstStage[0]._difficulty 
						&& item._regionGroupKey == lstStage[0]._regionGroupKey
						&& (item._startCutscene != string.Empty || item._endCutscene != string.Empty);
				});
				progressPercent = (float)lstStage.Count / (float)lstComplateStage.Count;
				regionNumber = lstStage[0]._regionGroupKey;
			}
			
		}

		_lstReplayStage.Clear();
		_lstReplayStage.AddRange(lstStage);

		// Tutorial groups and empty lists pass difficulty 0.
		SetCoverBookImg(isTutorial ? 0 : lstStage.Count == 0 ? 0 : lstStage[0]._difficulty);

		if (_sldGauge)
			_sldGauge.value = progressPercent;

		if (_txtGauge)
			_txtGauge.text = string.Format("{0}%", (progressPercent * 100).ToString("0.0"));

		if (_imgStageBG)
			_imgStageBG.sprite = fcResourceManager.Load<Sprite>(string.Format("UI_{0}RegionMap", regionNumber), fcE_Preload_Type.None, true);

		if (_txt)
		{
			if (isTutorial)
			{
				_txt.text = fcSingleton<fcGameText>.Instance.GetText("UI_MainStoryTutorial");	
			}
			else
			{
				string region = fcSingleton<fcGameText>.Instance.GetText("UI_MainStoryRegion");
				// The "{Value}" placeholder in the localized text is replaced with the region
				// number.
				_txt.text = region.Replace("{Value}", regionNumber.ToString());
			}
		}
	}

	/// <summary>
	/// Unknown difficulties fall back to the same cover as Normal.
	/// </summary>
	void SetCoverBookImg(int difficult)
	{
		if (_imgBookBG)
		{
			switch (difficult)
			{
				case (int)StageDifficulty.Tutorial:
					_imgBookBG.sprite = fcResourceManager.Load<Sprite>("UI_Book_StartScene", fcE_Preload_Type.None, true);
					break;

				case (int)StageDifficulty.Normal:
					_imgBookBG.sprite = fcResourceManager.Load<Sprite>("UI_Book_Common", fcE_Preload_Type.None, true);
					break;
				case (int)StageDifficulty.Hard:
					_imgBookBG.sprite = fcResourceManager.Load<Sprite>("UI_Book_Magic", fcE_Preload_Type.None, true);
					break;
				case (int)StageDifficulty.VeryHard:
					_imgBookBG.sprite = fcResourceManager.Load<Sprite>("UI_Book_Rare", fcE_Preload_Type.None, true);
					break;
				case (int)StageDifficulty.Nightmare:
					_imgBookBG.sprite = fcResourceManager.Load<Sprite>("UI_Book_Unique", fcE_Preload_Type.None, true);
					break;
				default:
					_imgBookBG.sprite = fcResourceManager.Load<Sprite>("UI_Book_Common", fcE_Preload_Type.None, true);
					break;
			}
		}
	}

	private void _ShowReplayMessageBox()
	{
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_MainStoryReplay"), fcE_MESSAGEBOX_TYPE.OKCANCEL, _PlayReplay);
	}

	/// <summary>
	/// Any answer other than OK, or an empty stage list, does nothing.
	/// </summary>
	public void _PlayReplay(fcE_MESSAGEBOX_CONFIRM_TYPE type)
	{
		if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK && _lstReplayStage.Count > 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.SetReplayMainStoryList(_lstReplayStage);
			fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAME_SCENE_TYPE.StoryScene);
			// Only reached with at least one stored stage; the first one is loaded.
			fcSingleton<fcStageManager>.Instance.LoadStage(_lstReplayStage[0]._key);
		}

	}

	/// <summary>
	/// Line count of the text with a floor of _baseHeightCount: one line yields 2.
	/// </summary>
	private void SetCellHeight(Text txtSpeech)
	{
		string[] arrStr = txtSpeech.text.Split('\n');
		int resultCount = arrStr.Length;
		resultCount = Mathf.Max(resultCount, _baseHeightCount);
	}

	public void SetPosition(int index, float spacingY)
	{
		if (_rt)
		{
			// Rows grow downward: cell 200, spacing 10, index 3 gives y = -630.
			_rt.anchoredPosition = Vector2.up * -(index * (cellSize + spacingY));
		}
	}
}
