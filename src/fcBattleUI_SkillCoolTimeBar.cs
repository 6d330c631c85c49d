/*
 * Keeps a horizontal row of cool-time slots, one per entry in the character's used-skill list.
 * Each Update either clears the row, when there is no character, no used skill or the character is
 * dead, or rebuilds it. A rebuild destroys the old slots, then makes a prefab copy per skill,
 * binds it through SetUseSkillInfo and places it beside the previous one. Awake disables the
 * component when the prefab lacks the slot component, so no rebuild runs in that case.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcBattleUI_SkillCoolTimeBar : MonoBehaviour
{
	public GameObject _goSkillCoolTimePrefab;

    fcCharacter _character;
	public fcCharacter Character
	{
		get { return _character; }
		set { _character = value; }
	}
	List<GameObject> _lstSkillCoolTimeObject = new List<GameObject>();
    // Use this for initialization

    void Awake()
    {
        if (_goSkillCoolTimePrefab.GetComponent<fcBattleUI_SkillCoolTime>() == null)
        {
            enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
	{
		if (_character == null || _character._UsedSkills.Count == 0 || !_character.isLive)
		{
			ResetCoolTimeList();
			return;
		}

		UpdateCoolTimeList();
	}

	void ResetCoolTimeList()
	{
		foreach (GameObject goSkillCoolTime in _lstSkillCoolTimeObject)
		{
			GameObject.Destroy(goSkillCoolTime);
		}

		_lstSkillCoolTimeObject.Clear();
	}

	public void UpdateCoolTimeList()
    {
        // 하위 컴포넌트 등록 상태 확인
        if(_goSkillCoolTimePrefab.GetComponent<fcBattleUI_SkillCoolTime>() == null)
        {
            return;
        }

		// The row is rebuilt from scratch on every call, so the list only ever holds the slots
		// made by the latest call.
		ResetCoolTimeList();

		if (_character.isLive == false)
		{
			return;
		}

		float posOffset = 0.0f;

		List<fcUseSkillInfo> lstUseSkillInfo = _character._UsedSkills;
		foreach (fcUseSkillInfo useSkillInfo in lstUseSkillInfo)
		{
			GameObject goNewSkillCoolTime = Instantiate(_goSkillCoolTimePrefab);
			goNewSkillCoolTime.name = "CoolTimeSkill_" + useSkillInfo._skillIndex;
			fcUIUtil.SetRectTransform(goNewSkillCoolTime.GetComponent<RectTransform>(),
									  _goSkillCoolTimePrefab.GetComponent<RectTransform>());
			fcUIUtil.ChangeParent(goNewSkillCoolTime, this.gameObject);

			goNewSkillCoolTime.GetComponent<fcBattleUI_SkillCoolTime>().SetUseSkillInfo(useSkillInfo);
			goNewSkillCoolTime.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(posOffset, 0.0f, 0.0f);
			goNewSkillCoolTime.GetComponent<RectTransform>().sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x, gameObject.GetComponent<RectTransform>().sizeDelta.y);
			goNewSkillCoolTime.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			// Slots sit one bar width apart plus a 1-unit gap; for example, a width of 50 puts
			// slots at x 0, 51 and 102.
			posOffset = posOffset + gameObject.GetComponent<RectTransform>().sizeDelta.x + 1.0f;

			_lstSkillCoolTimeObject.Add(goNewSkillCoolTime);
		}
	}
}
