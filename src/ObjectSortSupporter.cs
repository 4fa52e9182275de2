/*
 * On Awake, fills each label with localized text looked up by the code at the same index, then
 * activates each sort parent and sends it "Sort".
 */
using UnityEngine;

public class ObjectSortSupporter : MonoBehaviour
{
	public UILabel[] _label;
	public int[] _localCode;
	public GameObject[] _objectSortParent;
	public bool _isAppPatch = true;

	void Awake()
	{
		int i = 0;
		int _listCount = 0;

		// 텍스트 적용
		i = 0;
		_listCount = _label.Length;
		for( ; i < _listCount; i++ )
		{
			if( _label[i] == null )
				continue;

			// A label with no matching code gets an empty string. For example, 3 labels and 2
			// codes leaves the third label blank.
			if( i < _localCode.Length )
				_label[i].text = GetLocalText( _localCode[i] );
			else
				_label[i].text = string.Empty;
		}

		// 정렬 실행
		i = 0;
		_listCount = _objectSortParent.Length;
		for( ; i < _listCount; i++ )
		{
			if( _objectSortParent[i] == null )
				continue;

			_objectSortParent[i].SetActive( true );
			// SetActive(true) can still leave the object inactive in the hierarchy when an
			// ancestor is inactive. In that case no message is sent.
			if( _objectSortParent[i].activeInHierarchy == true )
				_objectSortParent[i].SendMessage( "Sort" );
		}
	}

	string GetLocalText( int _code )
	{
		// _isAppPatch chooses which text table to read from.
		if( _isAppPatch == true )
			return AppPatchTextData.GetLocalText( _code );
		else
			return LocalTextData.GetLocalText( _code );
	}
}
