/*
 * Moves its object toward a target plus offset at _fMoveSpeed units per second, then snaps onto
 * that point and destroys itself once it has passed it. SetData must supply a target, because
 * Update does nothing while the target is null.
 */
using UnityEngine;

public class fcTargetMove : MonoBehaviour {
	
	private bool				_bTargetObj = false;
    private GameObject			_targetObject = null;    
    private float               _fMoveSpeed = 1f;
	
	private Vector3				_addPosition = Vector3.zero;
	
	
	private bool				p_bTargetObj	{ get{return _bTargetObj;}}

	void Update () 
    {
        if(_targetObject == null)
            return;

		Vector3 targetDirToMove = (_targetObject.transform.position + _addPosition) - transform.position;
        targetDirToMove.Normalize();  
 
        transform.position +=  targetDirToMove * _fMoveSpeed * Time.deltaTime;
		
		Vector3 normalDirToTarget = (_targetObject.transform.position + _addPosition) - transform.localPosition; // 타겟 위치 (이동할 대상)
		normalDirToTarget.Normalize();
		// A dot product at or below zero means the direction to the target now points against the
		// step just taken, so the step overshot the target.
		float dotValue = Vector3.Dot(targetDirToMove, normalDirToTarget);

		if(dotValue <= 0.0f)
		{
			transform.position = _targetObject.transform.position + _addPosition;
			
			Object.DestroyObject(gameObject);
		}
        

	}
    
    
    public void SetData(GameObject targetObject, Vector3 addPosition, float speed)
    {
        _targetObject = targetObject;
        _addPosition = addPosition;
        _fMoveSpeed = speed;
    }
}
