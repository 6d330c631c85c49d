/*
 * Plays a cut-in for a special skill, in which an icon and its background slide toward larger x.
 * They accelerate toward up to two target x positions while a mask's height grows, then shrinks,
 * and the icon fades in or out. SetData must run first: it plays the sound, loads the character
 * icon, caches transforms, adds a CanvasGroup and records the mask height. Update waits out
 * _delayTime, pauses for _StopDelay after the first target, and deactivates and destroys the
 * object after _playTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_SpecialSkillCutIn : MonoBehaviour
{
	[SerializeField]
	private float _playTime = 2.0f;
	[SerializeField]
	private float _delayTime = 1.0f;
	[SerializeField]
	private float[] _TargetPosX = new float[2];
	[SerializeField]
	private float _StopDelay = 0.5f;
	[SerializeField]
	private float _moveSpeed = 100.0f;
	[SerializeField]
	private float _accelValue_Pos = 1.0f;
	[SerializeField]
	private float _alphaSpeed_value = 1.0f;
	[SerializeField]
	private Image _icon;
	[SerializeField]
	private RectTransform _maskRect;
	[SerializeField]
	private GameObject _moveObject;
	[SerializeField]
	private GameObject _moveObjectBG;
	[SerializeField]
	private float _TargetfadeValue;

	private RectTransform _iconTransform;
	private RectTransform _BgTransform;
	private CanvasGroup _iconCG;

	private float _playtick;
	private float _targetMovePosX;

	private int posXindex;
	const int MaxPosX = 2;	// 부채꼴 연출과 맞지 않으면 코드 수정 요망 부채꼴은 앞과 뒤 두개다 활용해서 2개로 잡고 있음

	private float _origin_MaskHeight;

	private float _startX;

	public void SetData(fcCharacter character)
	{
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.BATTLE_AWAKENINGSKILL, true);
		_icon.sprite = fcResourceManager.Load<Sprite>(character.characterData._icon, fcE_Preload_Type.None);
		_playtick = 0.0f;
		_iconTransform = _moveObject.GetComponent<RectTransform>();
		_BgTransform = _moveObjectBG.GetComponent<RectTransform>();
		_startX = _iconTransform.position.x;
		_iconCG = _icon.gameObject.AddComponent<CanvasGroup>();
        fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.SpecialSKillCutIn, _moveObjectBG, 5);

		_origin_MaskHeight = _maskRect.sizeDelta.y;
		posXindex = 0;
	}

	// Update is called once per frame
	void Update ()
	{
		float delta = Time.deltaTime;
		_playtick += delta;
		if (_playtick >= _playTime)
		{
			_playtick = 0.0f;
			gameObject.SetActive(false);
			// Deactivating stops further Update calls; the destroy follows half a second later.
			Destroy(gameObject, 0.5f);
		}

		_delayTime -= delta;
		if(_delayTime > 0.0f)
		{
			return;
		}

		if (posXindex != 0)
		{
			_StopDelay -= delta;
			if (_StopDelay > 0.0f)
			{
				return;
			}
		}

		// _TargetfadeValue only picks the direction: below 1 fades out, otherwise fades in,
		// clamped to 0..1.
		bool isFadeOut = _TargetfadeValue < 1.0f ? true : false;
		if(isFadeOut)
		{
			_iconCG.alpha -= _alphaSpeed_value * delta;
			if (_iconCG.alpha < 0.0f)
			{
				_iconCG.alpha = 0.0f;
			}
		}
		else
		{
			_iconCG.alpha += _alphaSpeed_value * delta;
			if (_iconCG.alpha > 1.0f)
			{
				_iconCG.alpha = 1.0f;
			}
		}

		float vPosX = _moveSpeed * delta;
		// Speed grows by a fixed amount per frame, not per second.
		_moveSpeed += _accelValue_Pos;

		_targetMovePosX += vPosX;
		Vector3 pos = _iconTransform.position;
		pos.x += vPosX;
		_iconTransform.position = pos;

		pos = _BgTransform.position;
		pos.x += vPosX;
		_BgTransform.position = pos;

		// The mask scales with progress: start 0, target 100 and x 40 give 60 remaining over a
		// length of 100, so the height is 0.4 of the original toward the first target and 0.6
		// toward the second.
		float remainPositionX = _TargetPosX[posXindex] - pos.x;
		if(remainPositionX > 0)
		{
			float motionLength = _TargetPosX[posXindex] - _startX;
			Vector2 sizeDelta = _maskRect.sizeDelta;

			if(posXindex == 0)
				sizeDelta.y = _origin_MaskHeight * (1.0f- remainPositionX / motionLength);
			else
				sizeDelta.y = _origin_MaskHeight * ( remainPositionX / motionLength);

			_maskRect.sizeDelta = sizeDelta;
		}

		if(_TargetPosX[posXindex] < _iconTransform.position.x)
		{
			pos = _iconTransform.position;
			pos.x = _TargetPosX[posXindex];
			_iconTransform.position = pos;

			pos = _BgTransform.position;
			pos.x = _TargetPosX[posXindex];
			_BgTransform.position = pos;
			// sizeDelta
			Vector2 sizeDelta = _maskRect.sizeDelta;
			sizeDelta.y = _origin_MaskHeight;
			_maskRect.sizeDelta = sizeDelta;

			posXindex++;
			// The index stays at the last target, so the second target remains the goal once
			// reached.
			if(posXindex >= MaxPosX)
				posXindex = MaxPosX-1;	// 마지막 인덱스로 고정시킴
		}

	}
}
