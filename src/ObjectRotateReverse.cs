/*
 * Turns each listed child to face backwards (a 180° turn about y) on request, and puts the
 * children back to identity rotation when this component is disabled. The reset is skipped while
 * the application is quitting or when LoadingManager.IsNotChangeLevel() returns false.
 */
using UnityEngine;

public class ObjectRotateReverse : MonoBehaviour
{
	public GameObject[] _childList;

	bool _reverse = false;
	bool _appQuit = false;

	void OnApplicationQuit()
	{
		_appQuit = true;
	}

	void OnDisable()
	{
		if( _appQuit == true )
			return;

		if( LoadingManager.IsNotChangeLevel() == false )
			return;

		// The reset runs only after a ReverseRotate call. Clearing the flag stops a repeated
		// disable from resetting the rotations again.
		if( _reverse == true )
		{
			for( int i = 0; i < _childList.Length; i++ )
			{
				if( _childList[i] == null )
					continue;
				
				Transform _transform = _childList[i].transform;
				_transform.localRotation = Quaternion.identity;
			}
			_reverse = false;
		}
	}

	void ReverseRotate()
	{
		if( LoadingManager.IsNotChangeLevel() == false )
			return;

		if( _childList == null )
			return;

		_reverse = true;

		for( int i = 0; i < _childList.Length; i++ )
		{
			// Null slots are skipped, so gaps in the array are allowed.
			if( _childList[i] == null )
				continue;
			
			Transform _transform = _childList[i].transform;
			_transform.localRotation = Quaternion.Euler( 0f, 180f, 0f );
		}
	}
}
