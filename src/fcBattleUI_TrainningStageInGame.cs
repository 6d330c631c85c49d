/*
 * Drives the training-stage battle HUD: an enemy HP bar summed over the spawned monsters, per-hero
 * damage-share rows, a running damage total and per-second, average and best DPS readouts. Two
 * sync events are bound in Inner_Bind. The HP-bar event recomputes the bar and starts an eased
 * trailing-bar coroutine. The damage event adds to _maxDamage and forwards the hit to every hero
 * row. _CalDps, started from OnEnable, samples _maxDamage once a second to derive the DPS figures.
 * BattleStartInit has to run after the heroes exist, so it can bind rows to them and fit the
 * background to the hero count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

// 트레이닝 던전 인게임 UI

public class fcBattleUI_TrainningStageInGame : fcMonoSync, fcI_AutoSetUIComp
{
	// ui component, Element들은 자동으로 가져옴.
	[fcUIAttrAutoSetUIComp("Fill", "HPBar")] private Slider _enemyHp = null;
	/// <summary>
	/// _enemyHp jumps to the new rate at once, while this slider is eased toward it by
	/// _AnimationEnemyHpbar, so the lost portion stays visible for a moment.
	/// </summary>
	[fcUIAttrAutoSetUIComp("FillBg", "HPBar")] private Slider _enemyHp_dummy = null;
	/// <summary>
	/// Shows the immediate rate from _enemyHp, not the trailing bar's eased value.
	/// </summary>
	[fcUIAttrAutoSetUIComp("Text", "HPBar")] private Text _hpPercent = null;

	[fcUIAttrAutoSetUIComp("MaxScore", "DPSInfo")] private Text _maxDps = null;
	[fcUIAttrAutoSetUIComp("AvgScore", "DPSInfo")] private Text _averageDps = null;
	/// <summary>
	/// Bound to the same "MaxScore" object as _maxDps; its action plays each time a new best DPS is
	/// reached.
	/// </summary>
	[fcUIAttrAutoSetUIComp("MaxScore", "DPSInfo")] private fcUI_ClickAction_Wave _actionWave = null;
	[fcUIAttrAutoSetUIComp("Btn_SelectSlot", "DPSInfo")] private fcUIButton _detailBtn = null;
	[fcUIAttrAutoSetUIComp("DPSText", "DPSInfo")] private Text _dps_label = null;
	[fcUIAttrAutoSetUIComp("DPSValue", "DPSInfo")] private Text _current_Dps = null;
	/// <summary>
	/// Current second's DPS as a fraction of the best second so far.
	/// </summary>
	[fcUIAttrAutoSetUIComp("Slider", "DPSInfo")] private Slider _current_Dps_Slider = null;
	/// <summary>
	/// Average DPS as a fraction of the best second so far.
	/// </summary>
	[fcUIAttrAutoSetUIComp("Slider_Ave", "DPSInfo")] private Slider _average_Dps_Slider = null;



	[fcUIAttrAutoSetUIComp("DamageText", "MaxDamage")] private Text _damageText_label = null;
	[fcUIAttrAutoSetUIComp("DamageValue", "MaxDamage")] private Text _damageText = null;

	[fcUIAttrAutoSetUIComp("Content", "")] private GameObject _detailContent = null;
	/// <summary>
	/// Template row, hidden in _OnAwake and cloned once per hero by _makeObj.
	/// </summary>
	[fcUIAttrAutoSetUIComp("Character1", "Content")] private GameObject _characterInfo_Origin = null;
	[fcUIAttrAutoSetUIComp("Grid", "Content")] private GridLayoutGroup _characterInfo_Grid = null;
	/// <summary>
	/// Height and position are adjusted in BattleStartInit from the number of heroes.
	/// </summary>
	[fcUIAttrAutoSetUIComp("BG", "Content")] private RectTransform _contentBg = null;
	[fcUIAttrAutoSetUIComp("BottomBG", "Content")] private RectTransform _contentBottomBg = null;



	// 유저 데미지 계산용
	private int _maxDamage = 0;
	// 몬스터 HpBar 전용
	private float _enemyCurrentHp = 0;
	/// <summary>
	/// Handle to the running trailing animation, so a newer HP update can stop it before starting
	/// another.
	/// </summary>
	private Coroutine _enemyHpAni = null;
	private const float _ANIMATION_DELAY = 1.5f;
	/// <summary>
	/// Wait before the trailing bar moves; it is halved each time a drop uses it and restored only
	/// when an animation finishes. For example, a hit waits 1.5s, and if a second hit restarts the
	/// animation during that wait, the new one waits 0.75s.
	/// </summary>
	private float _animationDelayEnemy = _ANIMATION_DELAY;

	// 캐릭터가 6명일땐 17 * 한줄
	private float _bgOrigonSizeY = 0.0f;

	// DPS 갱신 UI 이펙트
	private fcEffectObject _effectobj = null;



	/// <summary>
	/// Pool of rows that only grows; rows beyond the current hero count are reset and hidden
	/// instead of destroyed.
	/// </summary>
	private List<CharacterDpsInfo> _lstCharacterDps = new List<CharacterDpsInfo>();

	/// <summary>
	/// One hero's damage row: it accumulates damage only for its bound battle id and shows that
	/// damage as a share of the total.
	/// </summary>
	internal class CharacterDpsInfo : fcI_AutoSetUIComp
	{
		internal GameObject _obj = null;
		internal fcCharacter _characterInfo = null;
		/// <summary>
		/// -1 means no hero is bound; UpdateDPS compares the attacker's battle id against this
		/// value.
		/// </summary>
		internal int _battleID = -1;

		internal int _damage_total = 0;

		[fcUIAttrAutoSetUIComp("HeroIcon", "")] internal Image _heroIcon = null;
		[fcUIAttrAutoSetUIComp("Score_Bar", "")] internal Slider _damageSlider = null;
		[fcUIAttrAutoSetUIComp("Text", "Score_Bar")] internal Text _Slider_percent = null;
		[fcUIAttrAutoSetUIComp("ScoreText", "")] internal Text _current_DamageTotal = null;
		[fcUIAttrAutoSetUIComp("CharacterName", "")] internal Text _character_name = null;

		public CharacterDpsInfo(GameObject obj)
		{
			_obj = obj;
			// Fills the attributed fields from obj's children; every other method depends on this
			// having run.
			fcUIUtil.Reflection_UI_AutoSetComp<CharacterDpsInfo>(_obj, this);
		}

		public void SetCharacterData(fcCharacter characterInfo)
		{
			_characterInfo = characterInfo;
			// A null hero hides the row, and the row then ignores damage because UpdateDPS checks
			// _characterInfo.
			if (_characterInfo == null)
			{
				_obj.SetActive(false);
				return;
			}
			_character_name.text = _characterInfo.characterData._name;
			_heroIcon.sprite = fcResourceManager.Load<Sprite>(_characterInfo.characterData._icon, fcE_Preload_Type.None);
			_battleID = _characterInfo.battleId;
			// Counters and texts are cleared because pooled rows are reused across battles.
			_damage_total = 0;
			_damageSlider.value = 0.0f;
			_Slider_percent.text = string.Empty;
			_current_DamageTotal.text = fcUIUtil.ConvertNumberToString(_damage_total);
			_obj.SetActive(true);
		}

		public void UpdateDPS(int battleId, int damage, int maxDamage)
		{
			// Every row receives every damage event, and only the row bound to the attacker adds
			// the damage.
			if (battleId != _battleID || _characterInfo == null)
			{
				return;
			}

			_damage_total += damage;
			_current_DamageTotal.text = fcUIUtil.ConvertNumberToString(_damage_total);
			// Share of the running total. For example, a hero total of 300 against a total of 1200
			// gives 0.25, shown as "25.0%". The caller adds the damage to the total first, so the
			// total already includes this hit.
			_damageSlider.value = (float)_damage_total / (float)maxDamage;
			_Slider_percent.text = string.Format("{0:f1}%", _damageSlider.value * 100.0f);			
		}

		public void ResetData()
		{
			_characterInfo = null;
			_battleID = -1;
			_damage_total = 0;
			_damageSlider.value = 0.0f;
			_obj.SetActive(false);
		}
	}

	/// <summary>
	/// Each Bind here is paired with an UnBind in Inner_UnBind for the same handler.
	/// </summary>
	protected override void Inner_Bind()
	{
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate, _UpdateHpBar);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_DpsUpdate, _UpdateDps);
	}

	protected override void Inner_UnBind()
	{
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_TeamHpBarUpdate, _UpdateHpBar);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_DpsUpdate, _UpdateDps);
	}

	protected override void _OnAwake()
	{
		base._OnAwake();

		// Clones copy this inactive state and stay hidden until SetCharacterData activates them.
		_characterInfo_Origin.SetActive(false);
		_damageText_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStageInGame_TotalDamage");
		_dps_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStageInGame_DPS_Label");
		_bgOrigonSizeY = _contentBg.sizeDelta.y;
		// Kept so that repeated BattleStartInit calls offset from the original position instead of
		// adding offsets on top of each other.
		_bottomOriginPos = _contentBottomBg.anchoredPosition;

		_detailBtn.onClick.AddListener(_showDetailChange);
	}

	private void _showDetailChange()
	{
		// Toggles the detail panel between shown and hidden on each press of _detailBtn.
		_detailContent.SetActive(!_detailContent.activeInHierarchy);
	}

	private CharacterDpsInfo _makeObj()
	{
		GameObject obj = Instantiate(_characterInfo_Origin);
		// Passing false keeps the template's local layout values, so the grid places the clone
		// instead of keeping its world position.
		obj.transform.SetParent(_characterInfo_Grid.transform, false);
		CharacterDpsInfo tmpinfo = new CharacterDpsInfo(obj);
		_lstCharacterDps.Add(tmpinfo);
		return tmpinfo;
	}

	private void OnEnable()
	{
		// Also stops any trailing HP animation, and a restarted _CalDps begins its DPS counters
		// from zero.
		StopAllCoroutines();
		StartCoroutine(_CalDps());
	}

	/// <summary>
	/// 배틀캐릭터 생성 후 슬롯 초기화
	/// </summary>
	public void BattleStartInit()
	{
		// After the loop this holds the number of heroes and the index of the first unused row.
		int slotIdx = 0;
		foreach (fcCharacter character in fcSingleton<fcBattleManager>.Instance.p_hero_list.Values)
		{
			CharacterDpsInfo obj = null;
			if (_lstCharacterDps.Count <= slotIdx)
			{
				// 생성
				obj = _makeObj();
			}
			else
			{
				obj = _lstCharacterDps[slotIdx];
			}

			obj.SetCharacterData(character);
			obj._obj.SetActive(true);
			++slotIdx;
		}

		// For example, with a cell height of 100 and 3 heroes the offset is 200: the background
		// shrinks by 200 and the bottom piece moves up by 200. With 6 heroes the offset is -100
		// and the background grows.
		float tmpSizeOffset = _characterInfo_Grid.cellSize.y * (5-slotIdx);
		Vector2 _tmpBgSize = _contentBg.sizeDelta;
		_tmpBgSize.y = _bgOrigonSizeY - tmpSizeOffset;
		_contentBg.sizeDelta = _tmpBgSize;

		Vector2 _tmpBottomPos = _contentBottomBg.anchoredPosition;
		_tmpBottomPos.y = _bottomOriginPos.y + tmpSizeOffset;
		_contentBottomBg.anchoredPosition = _tmpBottomPos;

		// Hides rows left over from an earlier battle that had more heroes.
		for(int i=slotIdx; i<_lstCharacterDps.Count; ++i)
		{
			_lstCharacterDps[i].ResetData();
		}
		_maxDamage = 0;
		_damageText.text = fcUIUtil.ConvertNumberToString(_maxDamage);
	}

///////////////////////////////////////////////////////////////////////////////
// 몬스터 히트 처리
// 단일 몬스터만 HP바 평균 표시
	private void _UpdateHpBar(fcSyncSendInfo_Basic sendinfo)
	{
		// Sums only monsters whose create type is Create; dead ones count 0 current HP and
		// negative HP is clamped to 0.
		float total_hp = 0.0f;
		float current_hp = 0.0f;

		foreach (fcCharacter character in fcSingleton<fcBattleManager>.Instance.p_monster_list.Values)
		{
			if (character.characterInfo.p_Character_create_type != HERO_CREATE_TYPE.Create)
				continue;

			total_hp += character.characterInfo.p_Max_hp;
			current_hp += !character.isLive ? 0 : Mathf.Max(character.characterInfo.p_Hp, 0);
		}

		// A zero total yields 0 instead of dividing by zero.
		var enemyHpRate = total_hp > 0 ? current_hp / total_hp : 0;

		_enemyHp.value = enemyHpRate;
		_hpPercent.text = string.Format("{0:f1}%", _enemyHp.value * 100.0f);
		// The trailing bar is animated only when the target differs from what it currently shows.
		if (_enemyCurrentHp != current_hp)
		{
			// Coroutines cannot start on an inactive object, so the target is stored directly
			// instead.
			if (gameObject.activeInHierarchy)
			{
				if (_enemyHpAni != null)
				{
					StopCoroutine(_enemyHpAni);
				}

				_enemyHpAni = StartCoroutine(_AnimationEnemyHpbar(current_hp, total_hp));
			}
			else
			{
				_enemyCurrentHp = current_hp;
			}
		}
	}

	/// <summary>
	/// 데미지정보 UI 출력
	/// </summary>
	/// <param name="sendinfo"></param>
	private void _UpdateDps(fcSyncSendInfo_Basic sendinfo)
	{
		// Payloads that are not AttackInfo are ignored.
		var attackInfo = sendinfo._data_object as AttackInfo;
		if (attackInfo == null)
		{
			return;
		}
		// The cast drops any fractional part of the damage.
		var damage = (int)attackInfo.damage;
		// The total is updated before the rows, so each row's share is computed against a total
		// that includes this hit.
		_maxDamage += damage;

		_lstCharacterDps.ForEach(x =>
		{
			x.UpdateDPS(attackInfo.attacker_battle_id, damage, _maxDamage);
		});
		_damageText.text = fcUIUtil.ConvertNumberToString(_maxDamage);
	}

	Vector3 _bottomOriginPos = Vector3.one;

	/// <summary>
	/// Waits one frame, resets the labels, then loops forever, once per second: DPS is the growth
	/// of _maxDamage in that second, the average is the sum of those values over elapsed seconds,
	/// and the best second is tracked with an effect each time it rises.
	/// </summary>
	private IEnumerator _CalDps()
	{
		// DOTWeen Delegate Nullptr 덤프가 계속 생김!!
		// : 타겟 디바이스에서만 발생되는 에러이고 Nullptr이 뜨는 함수에 breakpoint가 잡히지 않으므로 임의로 바인딩 했다 바로 풀어준 후 Yield를 한번 줌
		// : break point는 안잡히는데 로그는 출력됨.. 매 프레임 futureCallBack이 nullptr 체크 되는지 체크하고 있다가 futureCallBack이 nullptr이면 없앤 후
		// : 종료하는 것 같음..
		// : 이를 해결 하기 위해서 yield를 시급해 줌으로서 per frame check의 순서를 늦춤!

		/// 1프임 쉬어감니다
		yield return null;

		_current_Dps_Slider.value = 0.0f;
		_maxDps.text = string.Empty;
		_averageDps.text = string.Empty;

		string str_currentDpstemp = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStageInGame_DPS_Value");
		str_currentDpstemp = str_currentDpstemp.Replace("{value}", 0.ToString());

		_current_Dps.text = str_currentDpstemp;

		string str_currentMaxDps = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStageInGame_MAX_DPS");

		str_currentMaxDps = str_currentMaxDps.Replace("{value}", 0.ToString());
		_maxDps.text = str_currentMaxDps;

		// Snapshot of the running total at the start of each one-second window.
		int prevmaxDamage = 0;
		int prevBigDps = 0;

		int dpsSum = 0;
		float timeSecond = 0;

		while (true)
		{
			prevmaxDamage = _maxDamage;
			yield return new WaitForSeconds(1.0f);
			// For example, a total of 5000 at the start and 6200 after the wait gives a DPS of
			// 1200.
			int dps = _maxDamage - prevmaxDamage;

			++timeSecond;
			dpsSum += dps;

			// For example, seconds with 1200, 900 and 600 give 2700 / 3 = 900; the float division
			// is truncated to an int.
			var dps_average = (int)(dpsSum / timeSecond);

			string str_currentDps = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStageInGame_DPS_Value");
			str_currentDps = str_currentDps.Replace("{value}", fcUIUtil.ConvertNumberToString(dps));
			_current_Dps.text = str_currentDps;

			if (_averageDps != null)
			{
				string str_averageDPS = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStageInGame_Avg_DPS_Value");
				str_averageDPS = str_averageDPS.Replace("{value}", fcUIUtil.ConvertNumberToString(dps_average));
				_averageDps.text = str_averageDPS;
				fcSingleton<fcBattleManager>.Instance.UpdateTraingAvgDps(dps_average);
			}


			// Strictly greater, so an equal second neither replays the effect nor resends the
			// value, and seconds with zero DPS never set a best.
			if (prevBigDps < dps)
			{
				prevBigDps = dps;
				string str_maxDps = fcSingleton<fcGameText>.Instance.GetText("UI_TrainningStageInGame_MAX_DPS");
				str_maxDps = str_maxDps.Replace("{value}", fcUIUtil.ConvertNumberToString(prevBigDps));
				fcSingleton<fcBattleManager>.Instance.UpdateTraingMaxDps(prevBigDps);
				_maxDps.text = str_maxDps;
				if (_actionWave != null)
					_actionWave.PlayAction(false);
				if (_effectobj != null)
				{
					Destroy(_effectobj.gameObject);
					_effectobj = null;
				}
				_effectobj = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.TrainingMaxDpsChange, _maxDps.gameObject, 1);
			}

			// Skips the division until at least one second has had positive DPS.
			if (prevBigDps > 0)
			{
				// For example, 600 this second against a best of 1200 puts the slider at 0.5.
				_current_Dps_Slider.value = (float)dps /(float)prevBigDps;
				if (_average_Dps_Slider != null)
					_average_Dps_Slider.value = (float)dps_average / (float)prevBigDps;
			}
		}
	}

	private IEnumerator _AnimationEnemyHpbar(float current_hp, float total_hp)
	{
		// Only an HP drop with delay remaining waits; increases, or drops once the delay is used
		// up, start after a single frame.
		if (_enemyCurrentHp > current_hp && _animationDelayEnemy > 0)
		{
			var delay = _animationDelayEnemy;
			_animationDelayEnemy *= 0.5f;
			yield return new WaitForSeconds(delay);
		}
		else
		{
			yield return null;
		}

		float enemyHpRate = 0.0f;
		// Lerp by deltaTime*2 closes the gap proportionally; once a step no longer moves the value,
		// it snaps to the target so the loop ends.
		while (_enemyCurrentHp != current_hp)
		{
			float nextHp = Mathf.Lerp(_enemyCurrentHp, current_hp, Time.deltaTime * 2.0f);
			// When Time.deltaTime is 0 (time scale 0), the value neither moves nor snaps, so the
			// loop waits until time resumes.
			_enemyCurrentHp = (nextHp == _enemyCurrentHp && Time.deltaTime > 0) ? current_hp : nextHp;
			enemyHpRate = total_hp > 0 ? _enemyCurrentHp / total_hp : 0;
			_enemyHp_dummy.value = enemyHpRate;
			yield return null;
		}

		enemyHpRate = total_hp > 0 ? _enemyCurrentHp / total_hp : 0;
		_enemyHp_dummy.value = enemyHpRate;
		// The delay is restored only when an animation runs to completion, not when a newer update
		// stops it.
		_animationDelayEnemy = _ANIMATION_DELAY;
	}
}
