/*
 * Shows one icon per character type that may use an enchant and can move itself to a given local
 * position.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnchantUsableList : MonoBehaviour 
{
	private enum EnchantCharTypeArray : int
	{
		ECT_ATTACK = 0,
		ECT_DEFENSE,
		ECT_MAGIC,
		ECT_RECOVERY,
		MAX
	}
	
	public Transform _transform;
	/// <summary>
	/// Slots are indexed by the private enum, not by CharType values. The inspector order must
	/// therefore be attack, defense, magic, recovery.
	/// </summary>
	public GameObject[] _objectCharTypeList = new GameObject[(int)EnchantCharTypeArray.MAX];

	void SetTransform(Vector3 _pos)
	{
		// Falls back to this object's own transform when none is assigned.
		if(_transform == null)
			_transform = transform;
		
		_transform.localPosition = _pos;
	}
		
	void SetUsableList(List<int> _usableCharTypeList)
	{
		// Every icon is hidden first, so only types in the given list end up visible. Duplicate
		// entries are harmless and values that match no case are ignored.
		for(int i=0, imax=(int)EnchantCharTypeArray.MAX; i<imax; i++)
		{
			_objectCharTypeList[i].SetActive(false);
		}
	
	
		for(int i=0, imax = _usableCharTypeList.Count; i<imax; i++)
		{
			switch( (CharType)_usableCharTypeList[i])
			{
				case CharType.CT_ATTACK :
					_objectCharTypeList[(int)EnchantCharTypeArray.ECT_ATTACK].SetActive(true);
				break;
				case CharType.CT_DEFENSE :				
					_objectCharTypeList[(int)EnchantCharTypeArray.ECT_DEFENSE].SetActive(true);
				break;
				case CharType.CT_MAGIC :				
					_objectCharTypeList[(int)EnchantCharTypeArray.ECT_MAGIC].SetActive(true);
				break;
				case CharType.CT_RECOVERY :				
					_objectCharTypeList[(int)EnchantCharTypeArray.ECT_RECOVERY].SetActive(true);
				break;			
			}
		}
		
		gameObject.SendMessage("Sort");
	}
}
