/*
 * Shows one used skill's icon with a fill overlay for its cool time, sized to this object's
 * RectTransform. SetUseSkillInfo binds the skill, looks up its data and icon, and sets the first
 * fill; each Update then refreshes the fill and hides the object once the cool time has ended or
 * nothing is bound.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_SkillCoolTime : MonoBehaviour
{
	public Image _imgSkillIcon;
	public Image _imgCoolTime;

	fcUseSkillInfo _useSkillInfo;
	fcDataInfoSkill _skillData;

	// Use this for initialization
	void Start()
	{
		// Copies this object's size onto the icon so it fills the slot; the overlay is optional
		// and is only resized when assigned.
		_imgSkillIcon.rectTransform.sizeDelta = this.gameObject.GetComponent<RectTransform>().sizeDelta;
		if (_imgCoolTime != null)
		{
			_imgCoolTime.rectTransform.sizeDelta = this.gameObject.GetComponent<RectTransform>().sizeDelta;
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (_useSkillInfo == null || _useSkillInfo.IsEndCoolTime())
		{
			this.gameObject.SetActive(false);
			return;
		}

		if (_imgCoolTime != null)
		{
			float nowCool = _useSkillInfo._coolTime;
			// For example, _coolTime 3 with a data cool time of 10 gives a fill of 0.3.
			_imgCoolTime.fillAmount = nowCool / _skillData._cool_time;
		}
	}

	public void SetUseSkillInfo(fcUseSkillInfo useSkillInfo)
	{
		_useSkillInfo = useSkillInfo;

		_skillData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(
														_useSkillInfo._skillKey,
														fcE_DATAINFO_TYPE.Skill);

		Sprite iconSprite = fcResourceManager.Load<Sprite>(_skillData._skill_icon, fcE_Preload_Type.None);
		if (iconSprite != null)
		{
			this.gameObject.SetActive(true);
			_imgSkillIcon.sprite = iconSprite;
		}
		else
		{
			this.gameObject.SetActive(false);
		}

		if (_imgCoolTime != null)
		{
			float nowCool = _useSkillInfo._coolTime;
			_imgCoolTime.fillAmount = nowCool / _useSkillInfo.GetSkillDataCool();
		}
	}
}
