/*
 * Shows team HP bars for the player side and the enemy side, each as an immediate fill plus a
 * dummy fill that trails behind it. On each team HP update event it sums max and current HP over
 * created heroes and monsters, sets the front fills at once, and starts a coroutine that eases the
 * dummy fill toward the new value, waiting first when HP dropped. A world boss recovery sequence
 * (Ready, Recovery, End) sets a flag that stops monster HP from being summed and runs a coroutine
 * that refills the enemy bar over the boss's berserk time under a blinking cover. _playerCurrentHp
 * and _enemyCurrentHp hold the HP that the dummy fills currently show.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class fcBattleUI_TeamHpBar : fcMonoSync {
	/// <summary>
	/// Sub-command carried in _data_int1 of the recovery event: Ready and End stop any running
	/// refill, and Recovery starts one.
	/// </summary>
	public enum fcE_Sub_WorldBoss_Recovery {
		Ready = 0,
		Recovery,
		End
	}

	[SerializeField] Image _imgPlayerHp = null;
	[SerializeField] Image _imgPlayerHpDummy = null;
	[SerializeField] Image _imgEnemyHp = null;
	[SerializeField] Image _imgEnemyHpDummy = null;
	[SerializeField] Image _imgEnemyRecoveryEffectCover = null;

	float _playerCurrentHp		= 0f;
	float _enemyCurrentHp		= 0f;
	float _animationDelayPlayer = 0f;
	float _animationDelayEnemy = 0f;

	/// <summary>
	/// Delay before a dummy bar follows an HP drop; each side's delay field starts at this value,
	/// is halved on each drop and is restored after an animation completes.
	/// </summary>
	readonly float _ANIMATION_DELAY = 1.5f;

	[SerializeField] float _animationSpeedPlayer = 2f;
	[SerializeField] float _animationSpeedEnemy = 2f;

	IEnumerator _enumerator_player = null;
	IEnumerator _enumerator_enemy = null;

	bool _worldBoss_Recovery = false;
	Coroutine _wb_recovery = null;

	#region Monobehaivor & Sync
	protected override void Inner_Bind () {
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate, _UpdateHpBar);	
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_WorldBoss_Recovery, _WorldBossHp_Recovery);	
	}

	protected override void Inner_UnBind () {
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate, _UpdateHpBar);	
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_WorldBoss_Recovery, _WorldBossHp_Recovery);	
	}

	/// <summary>
	/// All fills start at zero, so the bars stay empty until the first HP update arrives.
	/// </summary>
	protected override void _OnAwake () {
		fcUIUtil.FindComponent<Image>(gameObject, "GreenCover", ref _imgPlayerHp, false);
		fcUIUtil.FindComponent<Image>(gameObject, "RedCover", ref _imgEnemyHp, false);

		fcUIUtil.FindComponent<Image>(gameObject, "GreenCoverDummy", ref _imgPlayerHpDummy, false);
		fcUIUtil.FindComponent<Image>(gameObject, "RedCoverDummy", ref _imgEnemyHpDummy, false);

		_imgPlayerHp.fillAmount = 0;
		_imgEnemyHp.fillAmount = 0;

		_imgPlayerHpDummy.fillAmount = 0;
		_imgEnemyHpDummy.fillAmount = 0;

		_animationDelayPlayer = _ANIMATION_DELAY;
		_animationDelayEnemy = _ANIMATION_DELAY;
	}
	#endregion

	#region HpUpdate
	void _UpdateHpBar(fcSyncSendInfo_Basic send_info) {
		var playerTotalHp		= 0f;
		var playerCurrentTotalHp = 0f;

		// Only characters with create type Create count. A dead one still adds its full max HP but
		// no current HP, and negative HP counts as zero. Example: max 1000 and 500 with HP 600 and
		// dead gives 600 / 1500 = 0.4.
		foreach(var character in fcSingleton<fcBattleManager>.Instance.p_hero_list.Values) {
			if(character.characterInfo.p_Character_create_type != HERO_CREATE_TYPE.Create) {
				continue;
			}

			playerTotalHp += character.characterInfo.p_Max_hp;
			playerCurrentTotalHp += (character.isLive == false) ? 0 : Mathf.Max(character.characterInfo.p_Hp, 0f);
		}

		var enemyTotalHp = 0f;
		var enemyCurrentTotalHp   = 0f;

		// While a world boss refill runs, the monster totals stay at zero, so this method sets the
		// red fill to 0 and the refill coroutine writes its own value again on its next step.
		if(_worldBoss_Recovery == false) {
			foreach(var character in fcSingleton<fcBattleManager>.Instance.p_monster_list.Values) {
				if(character.characterInfo.p_Character_create_type != HERO_CREATE_TYPE.Create) {
					continue;
				}

				enemyTotalHp += character.characterInfo.p_Max_hp;
				enemyCurrentTotalHp += (character.isLive == false) ? 0 : Mathf.Max(character.characterInfo.p_Hp, 0f);
			}
		}

		// A side with no counted max HP shows an empty bar instead of dividing by zero.
		var playerHpRate = (playerTotalHp > 0) ? playerCurrentTotalHp / playerTotalHp : 0f;
		var enemyHpRate  = (enemyTotalHp > 0) ? enemyCurrentTotalHp / enemyTotalHp : 0f;

		_imgPlayerHp.fillAmount = playerHpRate;
		_imgEnemyHp.fillAmount = enemyHpRate;
		
		// Coroutines cannot start on an inactive object, so in that case the stored value jumps
		// straight to the new total and the dummy fill is left unchanged.
		if(_playerCurrentHp != playerCurrentTotalHp) {
			if(gameObject.activeInHierarchy == true) {
				// Stopping the old animation first keeps two coroutines from stepping the same
				// _playerCurrentHp.
				if(_enumerator_player != null) {
					StopCoroutine(_enumerator_player);
				}

				_enumerator_player = _AnimationPlayerHpBar(playerCurrentTotalHp, playerTotalHp);
				StartCoroutine(_enumerator_player);
			} else {
				_playerCurrentHp = playerCurrentTotalHp;
			}
		}

		if(_enemyCurrentHp != enemyCurrentTotalHp) {
			if(gameObject.activeInHierarchy == true) {
				if(_enumerator_enemy != null) {
					StopCoroutine(_enumerator_enemy);
				}

				_enumerator_enemy = _AnimationEnemyHpbar(enemyCurrentTotalHp, enemyTotalHp);
				StartCoroutine(_enumerator_enemy);
			} else {
				_enemyCurrentHp = enemyCurrentTotalHp;
			}
		}
	}

	/// <summary>
	/// Eases the player dummy fill from _playerCurrentHp to current_hp. A drop waits the current
	/// delay and then halves it, so drops that interrupt each other wait 1.5, 0.75 and 0.375
	/// seconds. A rise waits only one frame. The delay returns to 1.5 only when the loop reaches
	/// its target.
	/// </summary>
	IEnumerator _AnimationPlayerHpBar(float current_hp, float total_hp) {
		if(_playerCurrentHp > current_hp && _animationDelayPlayer > 0f) {
			var delay = _animationDelayPlayer;
			_animationDelayPlayer *= 0.5f;

			yield return new WaitForSeconds(delay);
		} else {
			yield return null;
		}

		var playerHpRate = 0f;

		// Lerp by deltaTime times speed moves a fraction of the remaining gap each frame; the loop
		// snaps to the target once a step no longer moves the float, so the loop ends.
		while(_playerCurrentHp != current_hp) {
			var nextHp       = Mathf.Lerp(_playerCurrentHp, current_hp, Time.deltaTime * _animationSpeedPlayer);
			_playerCurrentHp = (nextHp == _playerCurrentHp && Time.deltaTime > 0f) ? current_hp : nextHp;
			playerHpRate     = (total_hp > 0) ? _playerCurrentHp / total_hp : 0f;

			_imgPlayerHpDummy.fillAmount = playerHpRate;

			yield return null;
		}

		// The fill is written again after the loop so it is set even when the loop body never ran.
		playerHpRate                 = (total_hp > 0) ? _playerCurrentHp / total_hp : 0f;
		_imgPlayerHpDummy.fillAmount = playerHpRate;

		_animationDelayPlayer = _ANIMATION_DELAY;
	}
	
	/// <summary>
	/// Works like the player version, but for the enemy dummy fill, using _enemyCurrentHp,
	/// _animationDelayEnemy and _animationSpeedEnemy.
	/// </summary>
	IEnumerator _AnimationEnemyHpbar(float current_hp, float total_hp) {
		if(_enemyCurrentHp > current_hp && _animationDelayEnemy > 0f) {
			var delay = _animationDelayEnemy;
			_animationDelayEnemy *= 0.5f;

			yield return new WaitForSeconds(delay);
		} else {
			yield return null;
		}

		var enemyHpRate = 0f;

		while(_enemyCurrentHp != current_hp) {
			var nextHp      = Mathf.Lerp(_enemyCurrentHp, current_hp, Time.deltaTime * _animationSpeedEnemy);
			_enemyCurrentHp = (nextHp == _enemyCurrentHp && Time.deltaTime > 0f) ? current_hp : nextHp;
			enemyHpRate		= (total_hp > 0) ? _enemyCurrentHp / total_hp : 0f;

			_imgEnemyHpDummy.fillAmount = enemyHpRate;

			yield return null;
		}

		enemyHpRate = (total_hp > 0) ? _enemyCurrentHp / total_hp : 0f;
		_imgEnemyHpDummy.fillAmount = enemyHpRate;

		_animationDelayEnemy = _ANIMATION_DELAY;
	}

	/// <summary>
	/// Ready raises the flag so monster HP stops counting and stops any earlier refill. Recovery
	/// needs the boss character in _data_object and returns without starting anything if it is
	/// missing. End stops the refill, clears the flag, shows a full red bar and hides the cover.
	/// </summary>
	void _WorldBossHp_Recovery(fcSyncSendInfo_Basic send_info) {
		switch((fcE_Sub_WorldBoss_Recovery)send_info._data_int1) {
		case fcE_Sub_WorldBoss_Recovery.Ready:
			{
				_worldBoss_Recovery = true;

				if(_wb_recovery != null) {
					StopCoroutine(_wb_recovery);
					_wb_recovery = null;
				}
			}
			break;

		case fcE_Sub_WorldBoss_Recovery.Recovery:
			{
				var worldBoss = send_info._data_object as fcCharacter;

				if(null == worldBoss) {
					return;
				}

				_wb_recovery = StartCoroutine(_WorldBossHp_Recovery(worldBoss));
			}
			break;

		case fcE_Sub_WorldBoss_Recovery.End:
			{
				if(_wb_recovery != null) {
					StopCoroutine(_wb_recovery);
					_wb_recovery = null;
				}

				_worldBoss_Recovery = false;

				if(_imgEnemyHp) {
					_imgEnemyHp.fillAmount = 1;
				}

				if(_imgEnemyRecoveryEffectCover) {
					_imgEnemyRecoveryEffectCover.gameObject.SetActive(false);
				}
			}
			break;
		}
	
	}

	/// <summary>
	/// Sets the boss's HP to its maximum at once, then fills the red bar in proportion to elapsed
	/// time over the berserk time. Example: max 1000 and berserk time 10 give score 500 and fill
	/// 0.5 after 5 seconds. The loop ends once tick reaches 10 and score hits 1000.
	/// </summary>
	IEnumerator _WorldBossHp_Recovery(fcCharacter worldBoss) {
		_worldBoss_Recovery = true;

		float score = 0f;

		float WorldBossMaxHp = worldBoss.characterInfo.p_Max_hp;

		var worldBossData   = fcSingleton<fcBattleManager>.Instance.worldBossData;
		var berserkTime     = worldBossData._berserkTime;

		var tick = 0f;

		worldBoss.characterInfo.SetHp(WorldBossMaxHp);

		var changeAlphaColor = _imgEnemyRecoveryEffectCover ? _imgEnemyRecoveryEffectCover.color : Color.white;

		bool alphaUp = false;

		if(_imgEnemyRecoveryEffectCover) {
			_imgEnemyRecoveryEffectCover.gameObject.SetActive(true);

			_imgEnemyRecoveryEffectCover.fillAmount = _imgEnemyHp.fillAmount;

			changeAlphaColor.a = 1f;
			_imgEnemyRecoveryEffectCover.color = changeAlphaColor;
		}

		while(score < WorldBossMaxHp) {
			tick  += Time.deltaTime;
			// The clamp keeps score between 1 and the max HP, so the bar never shows empty during
			// the refill.
			score  = Mathf.Clamp(WorldBossMaxHp * (tick / berserkTime), 1f, WorldBossMaxHp);

			if(score > WorldBossMaxHp) {
				score = WorldBossMaxHp;
			}

			if(_imgEnemyHp) {
				_imgEnemyHp.fillAmount = score / WorldBossMaxHp;

				if(_imgEnemyRecoveryEffectCover) {
					_imgEnemyRecoveryEffectCover.fillAmount = _imgEnemyHp.fillAmount;
				}
			}

			// The cover alpha moves at 3 per second between 0 and 1 and reverses at each end, so
			// each fade takes about a third of a second. Since it starts at 1 with alphaUp false,
			// it fades out first.
			if(_imgEnemyRecoveryEffectCover) {
				if(alphaUp) {
					changeAlphaColor.a += Time.deltaTime * 3f;
					if(changeAlphaColor.a >= 1f) {
						changeAlphaColor.a = 1f;
						alphaUp = false;
					}
				} else {
					changeAlphaColor.a -= Time.deltaTime * 3f;
					if(changeAlphaColor.a <= 0f) {
						changeAlphaColor.a = 0f;
						alphaUp = true;
					}
				}
							
				_imgEnemyRecoveryEffectCover.fillAmount = _imgEnemyHp.fillAmount;
				_imgEnemyRecoveryEffectCover.color = changeAlphaColor;
			}

			yield return null;
		}

		if(_imgEnemyHp) {
			_imgEnemyHp.fillAmount = 1;
		}

		// Clearing the flag lets the next HP update sum monsters again. The cover is hidden only
		// by the End command.
		_worldBoss_Recovery = false;
	}
	#endregion
}
