/*
 * Opens the mission tab window and picks its starting tab from the first configured issue type
 * that is unactive, mapped through ChangeTabIndex.
 */
using UnityEngine;

public class LobbyButtonMission : MonoBehaviour
{
	public GameObject	_objectTabWindow;

	public IssueType[]	_issueType = null;

	int					_tabIndex = 0;

	void OnClick()
	{
		if( _objectTabWindow == null )
			return;

		_tabIndex = 0;
		for( int i = 0; i < _issueType.Length; ++i )
		{
			// 활성화 된 이슈 타입이 있을시
			if( IssueManager.IssueActiveObjectTypeByIssueType( _issueType[ i ] ) == IssueActiveObjectType.IAOT_UNACTIVE )	
			{
				_tabIndex = ChangeTabIndex( _issueType[ i ] );

				break;
			}
		}

		_objectTabWindow.SetActive( true );
		_objectTabWindow.SendMessage( "CurrentSelectIndex", _tabIndex );
	}

	/// <summary>
	/// Daily rewards map to tab 0, achievements to 1 and weekly to 4. Any other type falls back to
	/// tab 0.
	/// </summary>
	int ChangeTabIndex( IssueType _issueType )
	{
		switch ( _issueType ) 
		{
		case IssueType.IT_DAY_MISSION_REWARD :
			return 0;

		case IssueType.IT_ACHIEVEMENT_MISSION_REWARD :
			return 1;

		case IssueType.IT_WEEK_MISSION_REWARD :
			return 4;
		}

		return 0;
	}

	void SetTabIndex( int _index )
	{
		_tabIndex = _index;
	}
}
