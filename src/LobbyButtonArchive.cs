/*
 * Opens the mail tab window when clicked and picks its starting tab from the first configured
 * issue type that is unactive or new. Archive types choose the archive tab, the new-notice type
 * chooses the notice tab, and anything else leaves the mail tab.
 */
using UnityEngine;

public class LobbyButtonArchive : MonoBehaviour
{
	/// <summary>
	/// Values are the tab indices sent through CurrentSelectIndex, so their order must match the
	/// window's tabs.
	/// </summary>
	enum MailContainType
	{
		MCT_MAIL = 0,
		MCT_ARCHIVE,
		MCT_NOTICE,
	}

	public GameObject	_objectTabWindow;

	public IssueType[]	_issueType = null;

	int					_tabIndex = 0;

	void OnClick()
	{
		if( _objectTabWindow == null )
			return;

		// Reset on every click, so a value given to SetTabIndex lasts only until the next click.
		_tabIndex = (int)MailContainType.MCT_MAIL; // default는 우편함

		for( int i = 0; i < _issueType.Length; ++i )
		{
			// Only the first match decides. A matched type that the switch does not list still
			// ends the search, and the tab stays on mail.
			if ( IssueManager.IssueActiveObjectTypeByIssueType( _issueType[ i ] ) == IssueActiveObjectType.IAOT_UNACTIVE
				|| IssueManager.IssueActiveObjectTypeByIssueType( _issueType[ i ] ) == IssueActiveObjectType.IAOT_NEW )
			{
				switch (_issueType [i]) {
				case IssueType.IT_ARCHIVE:
				case IssueType.IT_ARCHIVE_NEW_ACTIVE_RESOURCE:
					_tabIndex = (int)MailContainType.MCT_ARCHIVE;
					break;
				case IssueType.IT_MAIL:
				case IssueType.IT_NEW_MAIL:
					_tabIndex = (int)MailContainType.MCT_MAIL;
					break;
				case IssueType.IT_NOTICE_NEW:
					_tabIndex = (int)MailContainType.MCT_NOTICE;
					break;
				}
				break;
			}
		}

		_objectTabWindow.SetActive( true );
		_objectTabWindow.SendMessage( "CurrentSelectIndex", _tabIndex );
	}

	void SetTabIndex( int _index )
	{
		_tabIndex = _index;
	}
}
