/*
 * Shows a random first-entry loading image when the returned path is neither empty nor "none", and
 * logs a warning either way.
 */
using UnityEngine;

public class EnterLoadingFirstEntry : MonoBehaviour
{
	public GameObject _objectSprite;

	void Awake()
	{

		string _pathName = LoadingTipData.GetRandomFirstEntryLoadingPathName();
		if( string.IsNullOrEmpty( _pathName ) == false && _pathName != "none" )
		{
			Debug.LogWarning( "SetPath" );

			_objectSprite.SetActive( true );
			_objectSprite.SendMessage( "ChangeSpriteByPath", _pathName );
		}
		else
		{
			Debug.LogWarning( "SetPath Fail" );
		}
	}
}
