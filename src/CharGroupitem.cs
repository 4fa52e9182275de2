/*
 * Shows one character slot in a group's grid. When clicked, it builds an IllustrationViewInfo from
 * its CharGroup and sends it as OpenIllustrationWindow to the object set by SetEventTrigger.
 */
using UnityEngine;

public class CharGroupitem : MonoBehaviour
{
	public UILabel _labelCharName;
    public UIButton _buttonCharGroupItem;
    public GameObject _objectCharIcon;
	private GameObject _objectCharGroupContain;

	private CharGroup _charGroup;

	private void SetEventTrigger( GameObject _object )
	{
		_objectCharGroupContain = _object;
	}

	/// <summary>
	/// An empty slot keeps its GameObject active but disables the button and label and hides the
	/// icon, so it shows as a blank cell.
	/// </summary>
	private void EmptyCharGroupItem()
	{
        _buttonCharGroupItem.enabled = false;
		_labelCharName.enabled = false;

        if (_objectCharIcon != null)
        {
            _objectCharIcon.SetActive(false);
        }
    }

    private void SetCharGroupItem( CharGroup _basic )
	{
		_charGroup = _basic;

        _buttonCharGroupItem.enabled = true;
        _labelCharName.enabled = true;

        _objectCharIcon.SetActive(true);
        if (_charGroup != null)
		{
			_labelCharName.text = _charGroup._npcName;
            _objectCharIcon.SendMessage("ChangeSpriteByPath", _charGroup._illustItemIcon);
        }
	}

	public void OnClickSelect()
	{
		// Clicks are ignored until a target is set, and while that target is inactive in the
		// hierarchy.
		if( _objectCharGroupContain != null && _objectCharGroupContain.activeInHierarchy )
		{
			// A slot whose model is empty or the text none shows a one-second message and opens
			// nothing.
			if( string.IsNullOrEmpty( _charGroup._npcPrefeb ) || _charGroup._npcPrefeb == "none" )
			{
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( "CharGroupitem _charGroup._npcPrefeb is none" , this.gameObject , MsgBoxType.MSG_TIMECLOSE , 1.0f , MsgCommandType.MCT_NONE , string.Empty , string.Empty , "GUI1*textbar_char1" ) );
				GameUtil.LogWarning( "CharGroup _npcPrefeb is Null" );
				return;
			}

			bool _isReverse = false;
			string _model = _charGroup._npcPrefeb;

			// 우측 캐릭터를 따로 사용할 시 적용
			if( !string.IsNullOrEmpty( _charGroup._npcPrefebR ) && _charGroup._npcPrefebR != "none" )
			{
				// _isReverse is true only when the right-side model replaces the default one.
				_isReverse = true;
				_model = _charGroup._npcPrefebR;
			}

			CharBasic _Info = null;
			// A _charCode of 0 skips the CharBasic lookup, so the info is passed on as null.
			if( _charGroup._charCode != 0 )
			{
				_Info = CharInfoData.GetCharBasicByCode( _charGroup._charCode );
			}
			_objectCharGroupContain.SendMessage( "OpenIllustrationWindow" , new IllustrationViewInfo( _Info , _charGroup._npcName , _charGroup._npcHelpText , _model , _isReverse ) );
		}
	}
}
