/*
 * Fills each label with the local text whose code sits at the same array index, then asks
 * _objectSort to re-sort. The code array must be at least as long as the label array.
 */
using UnityEngine;

public class BattleLogWindowTitle : MonoBehaviour 
{
	public UILabel[] _label;
	public int[] _localTextCode;
	
	public GameObject _objectSort;
	
	void Awake()
	{
		for( int i = 0, iMax = _label.Length; i < iMax; ++i )
		{
			_label[i].text = LocalTextData.GetLocalText( _localTextCode[i] );
		}
		
		if( _objectSort != null )
		{
			_objectSort.SendMessage("Sort");
		}
	}
}
