/*
 * Shows the evolution section for one character: current and next star sprites when a next form
 * exists, otherwise a completion message. Calls must arrive as SetViewerType, then SetInvenBasic,
 * then SetStar. SetViewerType clears the inventory entry, and SetStar reads both stored values to
 * decide whether the button and issue badges appear.
 */
using UnityEngine;

public class CharAbilltyEvolutionInfo : MonoBehaviour {
	public GameObject _objectIconContain;
	public GameObject _objectButton;

	public GameObject _objectIssueIcon;
	public GameObject _objectIssueIconTab;

	public UISprite _spriteCurrentStar;
	public UISprite _spriteNextStar;
	public GameObject _objectComplete;

	CharInvenBasic _charInvenBasic;

	CharBasic _currentCharBasic;
	CharBasic _nextCharBasic;

	int _charViewerType;

	/// <summary>
	/// Prefixes only; the star count is appended to form the full sprite name.
	/// </summary>
	string _iconStarSilver = "icon_star_silver";
	string _iconStarGold = "icon_star_gold";
	string _iconStarViolet = "icon_star_violet";

	void SetViewerType( int _type ) {
		_charInvenBasic = null;
		_charViewerType = _type;
	}
	void SetInvenBasic( CharInvenBasic _invenBasic ) {
		_charInvenBasic = _invenBasic;
	}
	void SetStar( CharBasic _basic ) {
		_currentCharBasic = null;
		_nextCharBasic = null;

		_objectIssueIcon.SetActive( false );
		_objectIssueIconTab.SetActive( false );

		_objectComplete.SetActive( false );
		_objectIconContain.SetActive( false );
		_currentCharBasic = _basic;
		// The LIMIT grow type never looks up a next form, so it always ends in the completion
		// branch.
		if (_currentCharBasic._growType != (short)CharClassType.CHAR_CLASS_TYPE_LIMIT) {
			_nextCharBasic = CharInfoData.GetCharBasicByCode( _currentCharBasic._nextCharCode );
		}
		if (_nextCharBasic != null) {
			_objectIconContain.SetActive( true );
			_objectButton.SetActive( false );
			CharViewerType _type = (CharViewerType)_charViewerType;
			switch (_type) {
			// Only inventory selection shows the button. The badges also need an inventory entry
			// that reports it can evolve.
			case CharViewerType.CVT_INVEN_SELECT:
				_objectButton.SetActive( true );
				if (_charInvenBasic != null && _charInvenBasic.IsAbleEvolution()) {
					_objectIssueIcon.SetActive( true );
					_objectIssueIconTab.SetActive( true );
				}
				break;
			case CharViewerType.CVT_NORMAL:
				break;
			case CharViewerType.CVT_NEW:
				
				break;
			case CharViewerType.CVT_OTHER_PLAYER_CHAR:
				
				break;
			case CharViewerType.CVT_JUST_DISPLAY_CHAR:
				
				break;
			}
			string _iconStarString = string.Empty;
			// The color comes from the current form's grow type and is used for both sprites. For
			// example, a silver 3-star going to 4 shows icon_star_silver3 and icon_star_silver4.
			if (_currentCharBasic._growType == (short)CharClassType.CHAR_CLASS_TYPE_SPECIAL) {
				_iconStarString = _iconStarViolet;
			}
			else if (_currentCharBasic._growType == (short)CharClassType.CHAR_CLASS_TYPE_LIMIT 
			         || _currentCharBasic._growType == (short)CharClassType.CHAR_CLASS_TYPE_AWAKEN) {
				_iconStarString = _iconStarGold;
			}
			else {
				_iconStarString = _iconStarSilver;
			}
			_spriteCurrentStar.spriteName = _iconStarString + _currentCharBasic._star;
			_spriteNextStar.spriteName = _iconStarString + _nextCharBasic._star;
			_spriteCurrentStar.MakePixelPerfect();
			_spriteNextStar.MakePixelPerfect();

		}
		else {
			_objectComplete.SetActive( true );
			// SPECIAL, NORMAL, or stars already at max evolution show text 1426. Any other form
			// without a next form shows 2227.
			if (_currentCharBasic._growType == (short)CharClassType.CHAR_CLASS_TYPE_SPECIAL 
			    || _currentCharBasic._growType == (short)CharClassType.CHAR_CLASS_TYPE_NORMAL 
			    || _currentCharBasic._maxEvolution == _currentCharBasic._star) {
				_objectComplete.SendMessage( "SetText" , LocalTextData.GetLocalText( 1426 ) );
			}
			else {
				_objectComplete.SendMessage( "SetText" , LocalTextData.GetLocalText( 2227 ) );
			}
		}
	}

}
