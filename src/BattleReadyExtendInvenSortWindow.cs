/*
 * Drives the sort buttons of a battle-ready inventory. SetInvenType fixes whether the character or
 * the friend list is sorted and shows only as many buttons as that list allows. OnSelectButton
 * stores the picked sort in UserDataManager and tells the calling window through SendMessage.
 * SelectButtons then marks the buttons from the stored sort, so the stored values, not the click,
 * decide what is shown as selected.
 */
using UnityEngine;

public class BattleReadyExtendInvenSortWindow : MonoBehaviour
{
	// ボタン配列
	public GameObject[] _objectButtonList;

	// 呼び出し元オブジェクト
	public GameObject _objectBattleReadyExtendWindow;

	// ソート数は所持数に合わせる
	// 所持キャラ
	public int _invenCharCount;
	// 所持フレンド
	public int _invenFriendCount;
	// 所持デュエルデッキセットキャラ
	public int _invenDuelDeckSettingCount;

	// このインベントリのタイプ
	private BattleReadyExtendInvenSortType _invenType = BattleReadyExtendInvenSortType.BREIST_CHAR;

	// ソート項目
	private BattleReadyExtendInvenSortItemData _sortItemData = new BattleReadyExtendInvenSortItemData( CharSortType.CIST_STAR, true );
	
	/**
	 * 指定されたインベントリのタイプを設定
	 * @param	_type	インベントリのタイプ
	 */
	private void SetInvenType( BattleReadyExtendInvenSortType _type )
	{
		_invenType = _type;

		// ソート数は所持数に合わせる
		int _cnt = 0;
		// Duel, guild deck and new-star duel setting modes limit buttons by the deck-setting
		// count; every other mode uses the character count. For example, with a count of 3 and
		// five buttons, buttons 0 to 2 are shown and 3 and 4 are hidden.
		if ( BattlePlayManager.IsDuelBattleSettingMode() || BattlePlayManager.IsGuildDeckSetting() ||BattlePlayManager.IsNewStarDuelSettingMode()) {
			_cnt = _invenDuelDeckSettingCount;
		} else {
			_cnt = _invenCharCount;
		}

		for (int i = 0;  i < _objectButtonList.Length; ++i) {
			if (_invenType == BattleReadyExtendInvenSortType.BREIST_CHAR) {
				if (i < _cnt) {
					_objectButtonList[ i ].SetActive (true);
				}
				else {
					_objectButtonList[ i ].SetActive (false);
				}
			}
			else {
				// The friend type ignores _cnt and uses the friend count instead.
				if (i < _invenFriendCount) {
					_objectButtonList[ i ].SetActive (true);
				}
				else {
					_objectButtonList[ i ].SetActive (false);
				}
			}
		}

		// This must run after activation because SelectButtons skips inactive buttons.
		SelectButtons();
	}

	private void OnSelectButton( CharSortType _sortType )
	{
		switch ( _invenType )
		{
		case BattleReadyExtendInvenSortType.BREIST_CHAR:
			// Picking the current type again only flips direction for battle level and battle
			// cost. For any other type it returns without notifying the window or refreshing the
			// buttons. A new type always starts descending.
			if ( UserDataManager.BattleCharInvenSortType == (int)_sortType )
			{
				switch ( (CharSortType)UserDataManager.BattleCharInvenSortType )
				{
				case CharSortType.CIST_BATTLE_LEVEL:
				case CharSortType.CIST_BATTLE_COST:
					UserDataManager.BattleCharInvenSortDescending = !UserDataManager.BattleCharInvenSortDescending;
					break;
				default:
					return;
				}
			}
			else
			{
				UserDataManager.BattleCharInvenSortDescending = true;
			}

			UserDataManager.BattleCharInvenSortType = (int)_sortType;

			_objectBattleReadyExtendWindow.SendMessage( "OnCharChanageByCharSortCommit" );
			break;
		case BattleReadyExtendInvenSortType.BREIST_FRIEND:
			if ( UserDataManager.BattleFriendInvenSortType == (int)_sortType )
			{
				// Friend sorting has no direction, so picking the same type again does nothing.
				return;
			}
			UserDataManager.BattleFriendInvenSortType = (int)_sortType;

			_objectBattleReadyExtendWindow.SendMessage( "OnFriendChanageByFriendSortCommit" );
			break;
		}

		SelectButtons();
	}

	/**
	 * ボタンの色状態を選択状態にして設定
	 */
	private void SelectButtons()
	{
		switch (_invenType)
		{
		case BattleReadyExtendInvenSortType.BREIST_CHAR:
			_sortItemData._sortType = (CharSortType)UserDataManager.BattleCharInvenSortType;
			_sortItemData._sortDescending = UserDataManager.BattleCharInvenSortDescending;
			break;
		case BattleReadyExtendInvenSortType.BREIST_FRIEND:
			_sortItemData._sortType = (CharSortType)UserDataManager.BattleFriendInvenSortType;
			// Friend sorts are always shown as descending, whatever is stored.
			_sortItemData._sortDescending = true ;
			break;
		}

		for (int i = 0; i < _objectButtonList.Length; i++)
		{
			// Hidden buttons are not told about the selection.
			if (!_objectButtonList[i].activeInHierarchy)
			{
				continue;
			}
			_objectButtonList[i].SendMessage("SetSelectedCheck", _sortItemData);
		}
	}

}
