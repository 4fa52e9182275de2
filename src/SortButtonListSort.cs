/*
 * Lines up the listed buttons in a row each time the object is enabled.
 */
using UnityEngine;

public class SortButtonListSort : MonoBehaviour 
{
	// Inspector ................................................................
	public Transform[] _transButtonList;
	public float _startX;
	public float _distanceX;
	//---------------------------------------------------------------------------
	void OnEnable () 
	{
		int _count = _transButtonList.Length;
		for(int i=0; i < _count; ++i)
		{
			// Each button goes at _startX plus i steps of _distanceX, with y and z at 0. For
			// example, a start of -100 and a step of 50 give -100, -50 and 0.
			_transButtonList[i].localPosition = new Vector3(_startX + (_distanceX * i), 0, 0);
		}
	}
}
