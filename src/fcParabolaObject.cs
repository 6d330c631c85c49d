/*
 * Moves an effect along a quadratic Bezier arc from the attacker's bullet start point toward a
 * target, then keeps closing in on the target in a straight line. Init fixes the start and control
 * points and the flight time. Update must then run once per frame; it re-aims at a live target and
 * moves the effect along the arc. A false return from Update means the projectile has lost its
 * effect, attacker or target.
 */
using UnityEngine;

public class fcParabolaObject
{

    #region ==== Inner Var ====
    fcEffectObject _effect;
    fcCharacter _attackerObject;
    fcCharacter _targetObject;
    fcE_Bullet_Target_Type _targetType;
    float _speed;
    Vector3 _startPosition = Vector3.zero;
    Vector3 _targetPosition = Vector3.zero;

    /// <summary>
    /// Elapsed flight time, summed from Time.deltaTime; the arc is used while it stays at or below
    /// _destTime.
    /// </summary>
    float _accTime;
    float _destTime;
    /// <summary>
    /// Battle id of the target at Init, used to spot a target object that now belongs to a
    /// different battle.
    /// </summary>
    int _battleId;

    Vector3 _handlePoint = Vector3.zero;
    #endregion Inner Var
    #region == Update ==
    public fcParabolaObject()
    {

    }
    /// <summary>
    /// Returns false when the effect or attacker is missing, when the target's battle id has
    /// changed, or when the target has no character object. Otherwise it returns true after moving
    /// the effect.
    /// </summary>
    public bool Update()
    {
        if ( _effect == null || _attackerObject == null ) return false;

        if ( _targetObject != null && _battleId != _targetObject.battleId ) return false;

        Vector3 newTargetPosition = Vector3.zero;
        // With a live target, the end point follows the target each frame; with no target, the
        // position fixed at Init is kept.
        if ( _targetObject != null && _battleId == _targetObject.battleId )
        {
            if ( _targetObject.characterObject == null )
            {
                return false;
            }
            switch ( _targetType )
            {
                case fcE_Bullet_Target_Type.Center:
                    newTargetPosition = _targetObject.objectCenter;
                    break;
                default:
                    newTargetPosition = _targetObject.p_position;
                    break;
            }
            _targetPosition = newTargetPosition;
        }
        else
        {
            newTargetPosition = _targetPosition;
        }

        float targetDistance = 0.0f;
        Vector3 targetForward = ( newTargetPosition - _effect.gameObject.transform.position );
        // When the effect is already exactly on the target, the direction is zero, so the facing
        // is left unchanged and the distance stays 0.
        if ( targetForward != Vector3.zero )
        {
            targetDistance = targetForward.magnitude;
            targetForward.Normalize();
            _effect.gameObject.transform.forward = targetForward;
        }

        _Move_Parabola();
        if ( targetDistance < 0.1f )
        {
            return true;
        }
        return true;
    }
    #endregion
    #region == Initialize ==
    /// <summary>
    /// Returns without storing anything when the effect or attacker is null, so a later Update
    /// returns false. Any target object overrides target_position with its center or position,
    /// based on the target type.
    /// </summary>
    public void Init( fcEffectObject effect, fcCharacter attacker_object, fcCharacter target_object, Vector3 target_position, float angle, float speed, fcE_Bullet_Target_Type target_type )
    {
        if ( effect == null || attacker_object == null ) return;

        _effect = effect;
        _attackerObject = attacker_object;
        _targetObject = target_object;
        _speed = speed;
        _targetType = target_type;
        _startPosition = attacker_object.BulletStartPos();

        _targetPosition = target_position;
        if ( target_object != null )
        {
            switch ( _targetType )
            {
                case fcE_Bullet_Target_Type.Center:
                    _targetPosition = target_object.objectCenter;
                    break;
                default:
                    _targetPosition = target_object.p_position;
                    break;
            }
            _battleId = _targetObject.battleId;
        }
        Vector3 targetDir = ( _targetPosition - _startPosition );
        // The control point sits halfway along the straight line and is raised by that half-length
        // times tan(angle). Example: start (0,0,0), target (10,0,0), angle 45 gives the control
        // point (5,5,0).
        float verticalDist = targetDir.magnitude * 0.5f;
        float tangent = Mathf.Tan( angle * Mathf.Deg2Rad );
        Vector2 posUtoV = new Vector2( _targetPosition.x, _targetPosition.z ) - new Vector2( _startPosition.x, _startPosition.z );
        // Flight time uses only the horizontal XZ distance, so a target straight above or below
        // gives 0 and the effect skips the arc. Example: 10 units at speed 5 takes 2 seconds.
        _destTime = posUtoV.magnitude / _speed;
        float verticalHeight = verticalDist * tangent;
        targetDir = targetDir.normalized * verticalDist;
        _handlePoint = targetDir + Vector3.up * verticalHeight;
        _handlePoint += _startPosition;
        _accTime = 0.0f;
    }
    #endregion
    #region == Move ==
    /// <summary>
    /// Evaluates B(t) = (1-t)²·start + 2t(1-t)·control + t²·target. Example: with the points above
    /// and t = 0.5, the weights 0.25, 0.5 and 0.25 give (5,2.5,0), which is half the control
    /// height. The control point stays fixed while the target end moves with the target. After
    /// _destTime, the effect moves straight toward the target at speed × deltaTime per frame.
    /// </summary>
    void _Move_Parabola()
    {
        _accTime += Time.deltaTime;

        if ( _accTime <= _destTime )
        {
            float value = _accTime / _destTime;
            if ( value > 1.0f ) value = 1.0f;
            float uu = ( 1 - value ) * ( 1 - value );
            float vv = 2 * value * ( 1 - value );
            float tt = value * value;
            _effect.gameObject.transform.position = _startPosition * uu + _handlePoint * vv + _targetPosition * tt;
        }
        else
        {
            Move_dir( _targetPosition, _speed * Time.deltaTime );
        }
    }

    void Move_dir( Vector3 target_position, float speed )
    {
        _effect.gameObject.transform.position = Vector3.MoveTowards( _effect.gameObject.transform.position, target_position, speed );
    }
    #endregion
}
