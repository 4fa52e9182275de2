/*
 * Runs a character-group browser. SelectWindow takes the first group from CharGroupData, shows
 * that group's name and description, and tells the group grid and the character grid to build
 * themselves for it. Later group picks arrive as SelectGroupType and character picks as
 * OpenIllustrationWindow, which are the message names that CharGroupList and CharGroupitem send.
 */
using UnityEngine;

public class CharGroupContain : MonoBehaviour
{
	public GameObject _objectGroupGridPanel;
	public GameObject _objectGroupGridList;
	public GameObject _objectCharListGridPanel;
	public GameObject _objectCharListItemGridList;

	public UILabel _labelGroupName;
	public UILabel _labelGroupDescription;
	public GameObject _illustrationWindow;

	void OnDisable()
	{
		_objectGroupGridPanel.SetActive(false);
		_objectCharListGridPanel.SetActive(false);
	}

	private void SelectWindow()
	{
		// With no groups there is nothing to select, so the panels are left as they are.
		if( CharGroupData.GetCharGroupbasicList().Count == 0 )
		{
			//Empty Data
			return;
		}

		// The first entry's _groupIndex is the default group.
		int _groupType = CharGroupData.GetCharGroupbasicList()[0]._groupIndex;

		SelectGroupType( _groupType );

		_objectGroupGridPanel.SetActive(true);
		_objectGroupGridList.SendMessage( "InitializeGroupList" , _groupType );

		_objectCharListGridPanel.SetActive(true);
		_objectCharListItemGridList.SendMessage( "InitializeGroupList" , _groupType );
	}

	private void UnSelectWindow()
	{
		_objectGroupGridPanel.SetActive(false);
		_objectCharListGridPanel.SetActive(false);
	}

	private void SelectGroupType( int _groupType )
	{
		_objectCharListGridPanel.SetActive(true);
		_objectCharListItemGridList.SendMessage( "InitializeGroupList" , _groupType );

		// The group is found by _groupIndex, not by list position. When nothing matches, a
		// one-second message box and a warning appear, and the labels keep their old text.
		CharGroupBasic _match = CharGroupData.GetCharGroupbasicList().Find( delegate(CharGroupBasic r){ return r._groupIndex == _groupType; } );
		if( _match == null )
		{
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( "CharGroupBasic _groupType is none" , this.gameObject , MsgBoxType.MSG_TIMECLOSE , 1.0f , MsgCommandType.MCT_NONE , string.Empty , string.Empty , "GUI1*textbar_char1" ) );
			GameUtil.LogWarning( "CharGroupBasic _groupType is none" );
			return;
		}

		_labelGroupName.text = _match._groupTypeName;
		_labelGroupDescription.text = _match._groupDescription;
	}

	private void OpenIllustrationWindow( IllustrationViewInfo _illustViewInfo )
	{
		// The modal is looked up only when the field is unassigned, and the result is cached. If
		// FindObjectManager.instance is null, the field stays as it was.
		if( FindObjectManager.instance != null && _illustrationWindow == null )
		{
			_illustrationWindow = FindObjectManager.instance.GetObject( "IllustrationWindow - Modal" );
		}
		_illustrationWindow.SetActive(true);
		//Send SetCharInfo
		_illustrationWindow.SendMessage( "SetCharInfo" , _illustViewInfo );

		_illustrationWindow.SendMessage( "SelectTabIndex" , GameUtil.ParseInt( 0 ) );
	}


}
