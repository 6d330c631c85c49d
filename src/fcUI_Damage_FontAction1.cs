/*
 * Animates a damage number. SetData enlarges the label to _startScale times its screen-adjusted
 * base scale, doubled for critical hits, and records the character's head position. Update shrinks
 * the label linearly back to that base over _scale_duration. Past a progress threshold, Update
 * enables a fcUI_MoveActionRound that MoveActionRoundSetting has already configured and disabled.
 */
using UnityEngine;
using System;

public class fcUI_Damage_FontAction1 : MonoBehaviour 
{
	[Serializable]
	public class MoveActionRoundSetting
	{
		[SerializeField]
		public fcUI_MoveActionRound _actionRound;
		[SerializeField]
		public float _scrollUp = -10f;
		[SerializeField]
		public float _scrollSide = -10f;
		[SerializeField]
		public float _scrollSpeedDegree = 80f;

		/// <summary>
		/// Copies the serialized path settings into the move component, gives it the target
		/// position, then disables it so it moves only once Play enables it.
		/// </summary>
		public void SetData(Vector3 targetPostion, float addHeight)
		{
			if (_actionRound == null)
				return;

			_actionRound._scrollUp = _scrollUp;
			_actionRound._scrollSide = _scrollSide;
			_actionRound._scrollSpeedDegree = _scrollSpeedDegree;
			_actionRound._addHeight = addHeight;
			_actionRound.SetData(targetPostion);
			_actionRound.enabled = false;
		}

		public void Play()
		{
			if (_actionRound == null)
				return;

			_actionRound.enabled = true;
		}
	}

	private const float _kStandardScreenWidth = 1280f;
	private const float _kStandardScreenHeight = 720f;

	public float _addHeight = 50f;
	public float _addGapHeight = 30f;
	public float _scale_duration = 0.5f;
	public float _startScale = 5f;
	
    public MoveActionRoundSetting _actionRoundSetting;
	public float _roundActionDelay = 0.7f;
	public bool _addRoundAction;

	/// <summary>
	/// SetData reads this, so it must be set before SetData for the doubled size to apply.
	/// </summary>
	[NonSerialized]
	public bool _isCritical;

    private float _currentScrollTime;

    private Vector3 _targetPosition;
    private Transform _targetTrans;

    private Vector3 _originScale = Vector3.zero;

	/// <summary>
	/// A zero duration yields rate 0, so the label stays at its enlarged size rather than dividing
	/// by zero.
	/// </summary>
	private float _ScrollTimeRate { get { return _scale_duration == 0 ? 0 : ( _currentScrollTime / _scale_duration ); } }

	// Update is called once per frame
	void Update () 
    {
        if (Camera.main == null || _targetTrans == null)
            return;

        _currentScrollTime = Mathf.Min(_scale_duration, _currentScrollTime + Time.deltaTime);

        // With _startScale 5 and duration 0.5, at 0.25 s the scale is 5 − 2.5 = 2.5 times base; at
        // rate 0.8 it reaches base and is held there below.
        _targetTrans.localScale = _originScale * _startScale - _originScale * _startScale * _ScrollTimeRate;

        if (_originScale.x >= _targetTrans.localScale.x)
        { 
            _targetTrans.localScale = _originScale;
        }

		// The threshold compares progress, not seconds: 0.7 means 70% of _scale_duration, after
		// which Play is called again each frame.
		if(_ScrollTimeRate >= _roundActionDelay && _actionRoundSetting != null)
        {
			_actionRoundSetting.Play();            
        }
	}

    public void SetData(Transform targetTransform, fcCharacter targetCharacter, fcUI_MoveActionRound _actionRound = null)
    {
        _currentScrollTime = 0;

        _targetTrans = targetTransform;

        _targetPosition = targetCharacter.p_position_head;
		
		int scaleRate = 1;
		if (_isCritical)
			scaleRate = 2;

        _originScale = _targetTrans.localScale * scaleRate * fcUIUtil.ComputeScreenRate(_kStandardScreenWidth, _kStandardScreenHeight);
        _targetTrans.localScale *= _startScale * scaleRate * fcUIUtil.ComputeScreenRate(_kStandardScreenWidth, _kStandardScreenHeight);

		if (_actionRound != null)
        {
			_actionRoundSetting._actionRound = _actionRound;
		}

		if (_addRoundAction && _actionRoundSetting._actionRound == null)
        {
			_actionRoundSetting._actionRound = gameObject.AddComponent<fcUI_MoveActionRound>();
		}

		if(_actionRoundSetting != null)
		{
			// The height grows with the character's damage font count, e.g. 50 + 30 × 2 = 110 for
			// a count of 2.
			_actionRoundSetting.SetData(_targetPosition, _addHeight + _addGapHeight * targetCharacter.p_DamageFontCount);
		}

	}
}
