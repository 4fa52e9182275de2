/*
 * Shows one character as an icon with a coloured name label. Awake builds the icon under
 * _transformCharIcon and hides both parts. SetIcon looks the character up by inventory index,
 * fills the icon through SendMessage calls, and passes grow type, star and name to SetName for the
 * label. Disabling the object hides both parts again, so a reused item starts blank.
 */
using UnityEngine;

public class GrowEffectUpgradeCharItem : MonoBehaviour 
{
	public GameObject	_objectCharName;
	public Transform	_transformCharIcon;
	public Vector3		_iconScale = Vector3.one;
	public Vector3		_iconPos = Vector3.zero;

	public Color[]		_colorNormalChar;
	public Color[]		_colorAwakeChar;
	public Color[]		_colorAwakenCompletChar;

	private GameObject	_objectCharIcon;

	private void Awake()
	{
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		Transform myTransform = _objectCharIcon.transform;
		myTransform.parent		= _transformCharIcon;
		myTransform.localScale	= _iconScale;
		myTransform.localPosition = _iconPos;

		SetEmpty(false);
	}

	private void OnDisable()
	{
		SetEmpty(false);
	}

	/// <summary>
	/// Despite the parameter name, passing false hides both the icon and the name, and passing true
	/// shows both.
	/// </summary>
	private void SetEmpty( bool _active )
	{
		_objectCharIcon.SetActive( _active );
		_objectCharName.SetActive( _active );
	}

	/// <summary>
	/// This method is private, so it is reachable by name through SendMessage. If the inventory
	/// entry or its base data is missing, it logs and returns before touching the display, so
	/// whatever was shown before stays.
	/// </summary>
	private void SetIcon( uint _invenIndex )
	{ 
		CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex( _invenIndex );
		if( charInven == null ){
			GameUtil.Log( "GrowEffectUpgradeCharItem - SetIcon / CharInvenBasic is null" );
			return;
		}

		CharBasic charBasic = charInven.GetCharBasic();
		if( charBasic == null ){
			GameUtil.Log( "GrowEffectUpgradeCharItem - SetIcon / CharBasic is null" );
			return;
		}

		SetEmpty( false );

		// 캐릭터
		_objectCharIcon.SetActive( true );
		_objectCharIcon.SendMessage( "SetStar",			charBasic );
		_objectCharIcon.SendMessage( "SetCharPath",		charInven.GetCharDesignBasic()._uiIconImageName );		
		_objectCharIcon.SendMessage( "SetCharType",		charBasic._type );
		_objectCharIcon.SendMessage( "SetLevelByData",	new IconLevelData( charInven.GetLevel(), charBasic._growthInfo._maxLevel ) );
		_objectCharIcon.SendMessage( "SetSkillLevel",	charInven.GetTotalSkillLevel() );
		_objectCharIcon.SendMessage( "SetRune",			charInven );

		// Name
		SetName( charBasic._growType, charBasic._star, charBasic._name );
	}

	/// <summary>
	/// Grow type 3 picks the awakening-complete palette, any other positive type picks the awake
	/// palette, and zero or below picks the normal one. Each palette is indexed by star minus one,
	/// so a 3-star awake character reads _colorAwakeChar[2]. _star must therefore be at least 1 and
	/// within the array length.
	/// </summary>
	private void SetName( int _growType, int _star, string _name )
	{
		Color color;
		if (_growType == 3) {
			color = _colorAwakenCompletChar[_star - 1 ];
		} else if ( _growType > 0 ){
			color = _colorAwakeChar[_star - 1 ];
		} else {
			color = _colorNormalChar[_star - 1 ];
		}
		
		_objectCharName.SetActive( true );
		_objectCharName.SendMessage( "SetText", _name );
		_objectCharName.SendMessage( "SetTextColor", color );
	}
}
