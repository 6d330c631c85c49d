/*
 * Draws a speech bubble above a character's head, holding either a skill's talk text or only the
 * retreat icon. SetData or SetDataIcon binds the character and fills the bubble. Update and both
 * setters project the head position to the screen, easing an extra vertical offset toward zero.
 * Update destroys the given root object once showTime runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_SkillSpeechBox : MonoBehaviour
{
	private fcCharacter _character;
	private Text _skillName;
	private GameObject _goPrefab;
	private Image _backgroundLeft;
	private Image _backgroundCenter;
	private Image _backgroundRight;
	private Image _backgroundTail;
	private GameObject _retreatIconObj;

	[SerializeField]
	private Sprite _enemyBackGroundLeft_img;
	[SerializeField]
	private Sprite _enemyBackGroundRight_img;
	[SerializeField]
	private Sprite _enemyBackGroundCenter_img;
	[SerializeField]
	private Sprite _enemyBackGroundTail_img;

	[SerializeField]
	private Sprite _specailSkillBackGroundLeft_img2;
	[SerializeField]
	private Sprite _specailSkillBackGroundRight_img2;
	[SerializeField]
	private Sprite _specailSkillBackGroundCenter_img2;
	[SerializeField]
	private Sprite _specailSkillBackGroundTail_img2;

	/// <summary>
	/// Fixed height above the head in 1280x720 layout units, multiplied by the screen factor.
	/// </summary>
	public float addPositionY = 35.0f;
	/// <summary>
	/// Extra height that decays toward zero each frame, so the bubble settles down onto
	/// addPositionY.
	/// </summary>
	public float movePositionY = 30.0f;
	public float positionMoveSpeed = 4.0f;
	public float showTime = 1.5f;
	public Color ourTeamColor = new Color();
	public Color EnemyTeamColor = new Color();
	public Color ourTeamSpecailSkillColor = new Color();

	// Use this for initialization
	void Awake () {
		fcUIUtil.FindComponent<Text>(gameObject, "SkillName", ref _skillName);
		fcUIUtil.FindComponent<Image>(gameObject, "Left", ref _backgroundLeft);
		fcUIUtil.FindComponent<Image>(gameObject, "Center", ref _backgroundCenter);
		fcUIUtil.FindComponent<Image>(gameObject, "Right", ref _backgroundRight);
		fcUIUtil.FindComponent<Image>(gameObject, "Tail", ref _backgroundTail);
		_retreatIconObj = fcUIUtil.FindChild(gameObject, "ThrowBackIcon");
	}
	
	// Update is called once per frame
	void Update ()
	{
		showTime -= Time.deltaTime;
		if (showTime < 0.0f)
		{
			// Destroys the object given to SetData or SetDataIcon, so one of them must run before
			// showTime expires.
			GameObject.Destroy(_goPrefab);
			return;
        }

		_UpdatePosition();
	}

	public void SetDataIcon(fcCharacter character,
							GameObject goPrefab,
							float showTime_)
	{
		_goPrefab = goPrefab;
		_character = character;
		showTime = showTime_;
		_retreatIconObj.SetActive(true);	// 벤치 공격 가능 아이콘
		_backgroundLeft.gameObject.SetActive(false);	// 바탕 사각형 I
		_backgroundCenter.gameObject.SetActive(false);	// 바탕 사각형 이
		_backgroundRight.gameObject.SetActive(false);	// 바탕 사각형 人
		_backgroundTail.gameObject.SetActive(false);	// 바탕 사각형 꼬리
		_skillName.gameObject.SetActive(false);		// 스킬이름
		_UpdatePosition();
	}

	public void SetData(fcCharacter character,
						fcDataInfoSkill skill,
						GameObject goPrefab)
	{
		// _character must be assigned before _UpdatePosition, which reads its head position.
		_character = character;
		_skillName.text = skill._skill_Talk;
		_goPrefab = goPrefab;
		_UpdatePosition();
		if (_character.isOurTeam == true)
		{
			_skillName.color = ourTeamColor;
			// Only our-team heroes of Unique rarity or above using a special skill get the
			// alternate sprites, the special color and a 1.5x scale.
			if(_character.characterData._heroRarity >= HERO_RARITY_TYPE.Unique && skill.IsSpecialSkill())
			{
				_skillName.color = ourTeamSpecailSkillColor;
				_backgroundLeft.sprite = _specailSkillBackGroundLeft_img2;
				_backgroundCenter.sprite = _specailSkillBackGroundCenter_img2;
				_backgroundRight.sprite = _specailSkillBackGroundRight_img2;
				_backgroundTail.sprite = _specailSkillBackGroundTail_img2;
				gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			}
		}
		else
		{
			_skillName.color = EnemyTeamColor;
			_backgroundLeft.sprite = _enemyBackGroundLeft_img;
			_backgroundCenter.sprite = _enemyBackGroundCenter_img;
			_backgroundRight.sprite = _enemyBackGroundRight_img;
			_backgroundTail.sprite = _enemyBackGroundTail_img;
		}

		// The center width follows the text width, and the end caps sit at half that width on each
		// side; for example, 120 gives a 120-wide center with caps at x -60 and 60.
		float textWidth = _skillName.preferredWidth;

		RectTransform centerRect = _backgroundCenter.gameObject.GetComponent<RectTransform>();
		centerRect.sizeDelta = new Vector2(textWidth, centerRect.sizeDelta.y);

		RectTransform leftRect = _backgroundLeft.gameObject.GetComponent<RectTransform>();
		leftRect.anchoredPosition3D = new Vector3(-(textWidth/2), leftRect.anchoredPosition3D.y, leftRect.anchoredPosition3D.z);

		RectTransform rightRect = _backgroundRight.gameObject.GetComponent<RectTransform>();
		rightRect.anchoredPosition3D = new Vector3((textWidth/2), rightRect.anchoredPosition3D.y, rightRect.anchoredPosition3D.z);
		
	}

	void _UpdatePosition()
	{
		if (Camera.main == null)
		{
			return;
		}

		// Factor from fcUIUtil.ComputeScreenRate for a 1280x720 layout, applied to the height
		// offsets.
		float fValue = fcUIUtil.ComputeScreenRate(1280.0f, 720.0f);
		Vector3 worldPos = Camera.main.WorldToScreenPoint(_character.p_position_head);
		// Lerp toward 0 by deltaTime times positionMoveSpeed; at 60 fps the factor is about 0.067,
		// so 30 becomes about 28 on the first frame.
		movePositionY = Mathf.Lerp(movePositionY, 0.0f, Time.deltaTime * positionMoveSpeed);
		worldPos.y += (addPositionY + movePositionY) * fValue;
		// The screen-space result is written as the local position with z zeroed, so the depth
		// from the projection is dropped.
		worldPos.z = 0.0f;
		gameObject.transform.localPosition = worldPos;
	}
}
