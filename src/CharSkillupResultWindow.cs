/*
 * Shows skill-up results: Awake creates one GrowEffectSkillUpCharItem under each _transformPrant
 * entry, and SetCharSkillUpResultList hands indices to those items by position.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharSkillupResultWindow : MonoBehaviour
{
	public Transform[]					_transformPrant;

	private List<GameObject>			_charIconList		= new List<GameObject>();


	private void Awake()
	{
		for( int i = 0, maxCount = _transformPrant.Length; i < maxCount; ++i )
		{
			Object objPrefab	= Resources.Load( "Prefabs/CharUpgrade/GrowEffectSkillUpCharItem", typeof(GameObject) ) as GameObject;
			GameObject objIcon	= Instantiate( objPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
			Transform trIcon	= objIcon.transform;

			trIcon.parent		= _transformPrant[i];
			trIcon.localScale	= Vector3.one;
			trIcon.localPosition	= Vector3.zero;

			_charIconList.Add( objIcon );
		}
	}


	private void SetCharSkillUpResultList( List<uint> _indexList )
	{
		for( int i = 0, maxCount = _charIconList.Count; i < maxCount; ++i )
		{
			if( i >= _indexList.Count )
				continue;

			// Slots past the end of the list, or given 0, are left untouched and keep whatever
			// they showed before.
			if( _indexList[i] == 0 )
				continue;

			_charIconList[i].SendMessage( "SetIcon", _indexList[i] );
		}
	}
}
