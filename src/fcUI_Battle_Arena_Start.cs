/*
 * Intro screen for arena and guild battles that shows both decks and player names. After a timed
 * sequence it hands control to the battle UI and hides itself. Start fills up to ten card slots
 * per side, from either the player's guild battle deck or arena deck and from the selected enemy
 * deck, and creates a hero item under each slot that holds a valid hero. Update runs a timer state
 * machine: a normal start shows the screen for 2.0s, then 0.8s. A reconnect waits 2.0s with the
 * screen invisible. The Done state spawns heroes and enemies, re-enables the battle UI and
 * deactivates this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Battle_Arena_Start : fcMono
{
	private enum State
	{
		Wait = 0,
		End,

		ReconnectWait,
		Done,
	}

	[SerializeField] UnityEngine.CanvasGroup _canvasGroup = null;

	[SerializeField] UnityEngine.Animator _animator = null;

	/// <summary>
	/// Start reads indices 0–9 of both arrays, so each needs at least ten entries.
	/// </summary>
	[SerializeField] UnityEngine.RectTransform[] _myCards = new UnityEngine.RectTransform[10];
	[SerializeField] UnityEngine.RectTransform[] _enemyCards = new UnityEngine.RectTransform[10];

	[SerializeField] UnityEngine.UI.Text _txtMyName = null;
	[SerializeField] UnityEngine.UI.Text _txtMyGuildName = null;

	[SerializeField] UnityEngine.UI.Text _txtEnemyName = null;
	[SerializeField] UnityEngine.UI.Text _txtEnemyGuildName = null;

	private float _progressTime = 0f;
	private State _state = State.Wait;

	void Start()
	{
		// Loaded once and shared by both sides' card slots.
		GameObject itemPrefab = fcResourceManager.LoadPrefab("UIB_ArenaHeroItem");

		HeroInfo[] arrInfo = null;

		if (fcSingleton<fcBattleManager>.Instance.currentStageType == StageType.GuildBattle)
			arrInfo = fcSingleton<fcPlayerInfo>.Instance.deckInfo[(int)HeroDeckType.GuildBattle];
		else
			arrInfo = fcSingleton<fcPlayerInfo>.Instance.deckInfo[(int)HeroDeckType.Arena];

		for (int i = 0; 10 > i; i++)
		{
			// Null slots are skipped entirely and keep whatever active state they had.
			if (null != _myCards[i])
			{
				if (null == arrInfo)
				{
					fcUIUtil.SetActive(_myCards[i].gameObject, false);
					continue;
				}

				// A slot is shown only when the deck has a non-null entry at that index with a
				// positive hero_key; a 5-hero deck hides slots 5–9.
				bool isActive = arrInfo.Length > i
				  && null != arrInfo[i]
				  && 0 < arrInfo[i].hero_key;
				fcUIUtil.SetActive(_myCards[i].gameObject, isActive);

				if (isActive)
				{
					fcUI_HeroInfo_Arena itemObj = AddItem(itemPrefab, _myCards[i].transform);
					if (itemObj)
					{
						// The slot number is passed 1-based.
						itemObj.SetData(arrInfo[i], i + 1, false, false);
					}
				}
			}
		}

		ArenaEnemyDeck enemyDeck = fcSingleton<fcBattleManager>.Instance.selectArenaEnemyDeck;
		HeroInfo[] enemyArrInfo = null;
		if (null != enemyDeck)
		{
			enemyArrInfo = enemyDeck._enemy_info;
		}

		for (int i = 0; 10 > i; i++)
		{
			if (null != _enemyCards[i])
			{
				if (null == enemyArrInfo)
				{
					fcUIUtil.SetActive(_enemyCards[i].gameObject, false);
					continue;
				}

				bool isActive = enemyArrInfo.Length > i
				  && null != enemyArrInfo[i]
				  && 0 < enemyArrInfo[i].hero_key;
				fcUIUtil.SetActive(_enemyCards[i].gameObject, isActive);

				if (isActive)
				{
					fcUI_HeroInfo_Arena itemObj = AddItem(itemPrefab, _enemyCards[i].transform);
					if (itemObj)
					{
						itemObj.SetData(enemyArrInfo[i], i + 1, false, false);
					}
				}
			}
		}

		if (_txtMyName)
		{
			_txtMyName.text = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.name;
		}

		if (_txtMyGuildName)
		{
			if (null != fcSingleton<fcGuildManager>.Instance.p_Player_guild)
			{
				_txtMyGuildName.text = fcSingleton<fcGuildManager>.Instance.p_Player_guild.p_Name;
			}
			else
			{
				_txtMyGuildName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Not_Join");
			}
		}

		ArenaEnemyRankInfo enemyInfo = fcSingleton<fcBattleManager>.Instance.selectedArenaEnemy;

		if (_txtEnemyName)
		{
			// Without a selected enemy the name is left empty.
			_txtEnemyName.text = (enemyInfo != null) ? fcNetManager.ConvertString(enemyInfo._nick_name) : string.Empty;
		}

		if (_txtEnemyGuildName)
		{
			_txtEnemyGuildName.text = (enemyInfo != null) ? fcNetManager.ConvertString(enemyInfo._guild_name) : string.Empty;

			// A missing enemy or a blank guild name both fall back to the "not joined" text.
			if (_txtEnemyGuildName.text == string.Empty)
			{
				_txtEnemyGuildName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Not_Join");
			}
		}

		// On reconnect the overlay is made invisible with alpha 0, takes the shorter ReconnectWait
		// path and skips the match sound.
		_state = (fcSingleton<fcBattleManager>.Instance.isReConnect == true) ? State.ReconnectWait : State.Wait;
		_canvasGroup.alpha = (fcSingleton<fcBattleManager>.Instance.isReConnect == true) ? 0 : 1;

		fcBattleUIManager.instance.SetActiveBattleUI(false, true);

		if (_state == State.Wait)
			fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.BATTLE_BATTLE_GROUND_MATCH_1, true);
	}

	private fcUI_HeroInfo_Arena AddItem(GameObject prefab, Transform parent)
	{
		GameObject g = GameObject.Instantiate(prefab);
		if (g)
		{
			fcUI_HeroInfo_Arena itemObj = g.GetComponent<fcUI_HeroInfo_Arena>();
			itemObj.transform.SetParent(parent);
			itemObj.transform.localPosition = Vector3.zero;
			itemObj.transform.localScale = Vector3.one;
			return itemObj;
		}
		return null;
	}

	private void SetProgressState(State state, bool isAnimationStop = false)
	{
		_state = state;
		// Resetting the timer on each change makes every state measure its own elapsed time.
		_progressTime = 0;

		if (isAnimationStop)
		{
			_animator.StopPlayback();
		}
	}

	void Update()
	{
		// The timer accumulates in every state, including Done.
		_progressTime += Time.deltaTime;

		switch (_state)
		{
			case State.Wait:
				// A normal start reaches Done after about 2.8s (2.0 + 0.8); a reconnect reaches it
				// after 2.0s.
				if (2.0f < _progressTime)
				{
					SetProgressState(State.End);
				}
				break;

			case State.End:
				if (0.8f < _progressTime)
				{
					SetProgressState(State.Done, true);
				}
				break;

			case State.ReconnectWait:
				if (2.0f < _progressTime)
				{
					SetProgressState(State.Done, true);
				}
				break;

			case State.Done:
				// A reconnect restores the saved spawned-hero list and passes the saved enemy
				// spawn index as is; a fresh start plays the hero spawn animation from 0 and
				// passes the saved index plus one.
				if (fcSingleton<fcBattleManager>.Instance.isReConnect == true)
				{
					fcBattleUIManager.instance.SetReconnectArenaSpawnHero(fcSingleton<fcPlayerInfo>.Instance._lstReconnect_HeroSpawnComplete);

					fcBattleUIManager.instance.SetArenaSpawnEnemy(fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaReconnect_SpawnIndex);
				}
				else
				{
					fcBattleUIManager.instance.PlayAnimationSpawnHero(0);

					fcBattleUIManager.instance.SetArenaSpawnEnemy(fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo._arenaReconnect_SpawnIndex + 1);
				}

				fcBattleUIManager.instance.SetActiveBattleUI(true, fcSingleton<fcBattleManager>.Instance.isReConnect);

				// Deactivating the object stops Update, so the Done branch runs only once.
				gameObject.SetActive(false);
				break;
		}
	}
}
