/*
 * Moves this UI element off screen, or back in, following the shared UI-out state. On enable it
 * records its original x position, and also its y rotation if _bRotation is set. In load level 7
 * it then registers with UIDisableObjectList and applies the current state. On disable it restores
 * the recorded values. Hidden means x = 50000, or a 90-degree y turn for rotating elements.
 */
using UnityEngine;

public class UIDisableController : MonoBehaviour 
{
	public bool _bRotation = false;

	private float _originPositionx = 0;
	private float _originRotationy = 0;
	private Transform _tranform;

	#region System
	private void OnEnable()
	{
		_tranform = transform;
		
		_originPositionx = _tranform.localPosition.x;
		if(_bRotation == true)
		{
			_originRotationy = _tranform.localEulerAngles.y;	
		}

		// Outside load level 7, or with no list in the scene, the element is neither registered
		// nor moved.
		if ( LoadingManager.GetLoadLevel () != 7 )
            return;

        if ( UIDisableObjectList.instance == null )
            return;

        UIDisableObjectList.instance.AddDisableObjectList ( gameObject );

        SetMoveScreenInOut ( UIDisableManager.IsUIOut () );
	}
	
	private void OnDisable()
	{
		_tranform.localPosition = new Vector3(_originPositionx, _tranform.localPosition.y, _tranform.localPosition.z);	
		if(_bRotation == true)
		{
			_tranform.localEulerAngles = new Vector3(_tranform.localEulerAngles.x, _originRotationy, _tranform.localEulerAngles.z);
		}
	}
	#endregion

    private void SetMoveScreenInOut(bool _bOut)
	{
        if(_bOut == true)
		{
			if(_bRotation == true)
			{
				_tranform.localEulerAngles = new Vector3(_tranform.localEulerAngles.x, 90.0f, _tranform.localEulerAngles.z);
			}
			else
			{
				_tranform.localPosition = new Vector3(50000, _tranform.localPosition.y, _tranform.localPosition.z);
			}
		}
		else
		{
			if(_bRotation == true)
			{
				_tranform.localEulerAngles = new Vector3(_tranform.localEulerAngles.x, _originRotationy, _tranform.localEulerAngles.z);
			}
			else
				_tranform.localPosition = new Vector3(_originPositionx, _tranform.localPosition.y, _tranform.localPosition.z);
		}
	}
}
