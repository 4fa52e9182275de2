/*
 * Fills the default lobby loading layout from a randomly chosen loading entry. It adds an optional
 * NPC prefab under the prefab holder and sets the NPC script text. When the character code
 * resolves, it also shows the character's card image, name, type icon and help text. With no entry
 * the layout stays untouched, and with an unknown character it stops after the script text.
 */
using UnityEngine;

public class EnterLoadingDefault : MonoBehaviour
{
	public GameObject	_objectChar;
	public Transform	_transformCharPrefabsParent;

	public UISprite		_spriteTypeIcon;
	public UILabel		_labelName;
	public UILabel		_labelTargetHelp;
	public UILabel		_labelScrpiteText;

	private string _charTypeSpriteName = "type";

	void Awake()
	{
		LobbyLoadingBasic _loadingImageBasic = LoadingTipData.GetLoadingImageBasicRandom();
		if( _loadingImageBasic == null )
			return;

		// npc
		if( _loadingImageBasic._npcPrefabs != "none" )
		{
			// The name "none" means this entry has no NPC prefab.
			GameObject _resultObject = ResourceManager.LoadBundleToGameObject( BundleType.Prefab, _loadingImageBasic._npcPrefabs );
			if( _resultObject != null )
			{
				Transform tr = _resultObject.transform;
				
				tr.parent		= _transformCharPrefabsParent;
				tr.localScale	= Vector3.one;
				tr.localPosition = Vector3.zero;
												
				_resultObject.SetActive( true );
			}
		}

		_labelScrpiteText.text = _loadingImageBasic._npcScripte;

		CharBasic _charBasic = CharInfoData.GetCharBasicByCode( _loadingImageBasic._charCode );
		if( _charBasic == null )
			return;

		_objectChar.SetActive( true );
		_objectChar.SendMessage( "ChangeSpriteByPath", _charBasic.GetCharDesignBasic( 0 )._uiCardImageName );
		_objectChar.SendMessage( "MakePixelPerfect" );

		_labelName.text				= _charBasic._name;
		_spriteTypeIcon.spriteName	= _charTypeSpriteName + _charBasic._type.ToString();
		_labelTargetHelp.text		= _charBasic._help;
	}
}
