/*
 * Result-screen button that opens a review posts window for the stage just played. Awake reads the
 * battle mode, hides the button for the listed modes, and takes a sub-index from that mode's basic
 * data. On click, the mode and that sub-index are sent as ReviewPostsListData. The window is found
 * once through FindObjectManager and is hidden when this button is disabled, unless the level is
 * not changing.
 */
using UnityEngine;

public class ResultStageReviewPostsButton : MonoBehaviour {

	public GameObject _objectSprite;
	public UISprite _spriteBox;
	public UILabel _labelText;

	private GameObject _objectReviewPostsWindow;

	private int _mainCode;
	private int _subCode;

	void Awake()
	{
		_mainCode = BattlePlayManager.GetBattleModeType();

		BattleModeType eType = (BattleModeType)_mainCode;

		// Modes not matched by any case keep _subCode at 0, and the button stays active.
		switch (eType) {
		case BattleModeType.BATTLE_MODE_NONE:   
		case BattleModeType.BATTLE_MODE_ESCORT:
		case BattleModeType.BATTLE_MODE_SIMULATION:
		case BattleModeType.BATTLE_MODE_TERRITORIAL_EXPANSION:
		case BattleModeType.BATTLE_MODE_TERRITORIAL_HISTORY:
		case BattleModeType.BATTLE_MODE_ARENA:
		case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
		case BattleModeType.BATTLE_MODE_ARENA_FRIENDLY:
		case BattleModeType.BATTLE_MODE_DUEL_HISTORY:
		case BattleModeType.BATTLE_MODE_DUEL_PLAY:
		case BattleModeType.BATTLE_MODE_GUILDWARS:
		case BattleModeType.BATTLE_MODE_WORLD_BOSS:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_HISTORY:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY:
		case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
		case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT:
		case BattleModeType.BATTLE_MODE_ARENA_HISTORY:
		case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_HISTORY:
		case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER:
			gameObject.SetActive(false);
			return;
		case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1:
		case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2:
			{
				CampaignModeBattleBasic basic = BattlePlayManager.GetCampaignModeBattleBasic();
				_subCode = basic._index;
			}
			break;

		case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
		case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
			_subCode = BattlePlayManager.GetSpecialModeBattleBasic()._index;
			break;

		case BattleModeType.BATTLE_MODE_DEVIL_CASTLE:
			_subCode = BattlePlayManager.GetDevilCastleModeBasic()._index;
			break;

		case BattleModeType.BATTLE_MODE_PARTY_RAID:
			_subCode = BattlePlayManager.GetPartyInvenBasic().DungeonIndex;
			break;
		}

		// With no FindObjectManager instance the field stays null, and OnDisable's null check then
		// skips it.
		if( _objectReviewPostsWindow == null && FindObjectManager.instance != null )
		{
			_objectReviewPostsWindow = FindObjectManager.instance.GetObject("ReviewWindow") as GameObject;
		}

		SetTitle();
	}

	private void SetTitle()
	{
		_objectSprite.SetActive(false);

		// A win shows the label only with three or more stars; below that the sprite stays hidden
		// and the box width is not touched. A loss always shows it.
		if (BattlePlayManager.IsOwnerWin()) {
			if( BattlePlayManager.GetResultStar() >= 3 )
			{
				_objectSprite.SetActive(true);
				_labelText.text = LocalTextData.GetLocalText (1554);
			}
			else
			{
				return;
			}
		} 
		else
		{
			_objectSprite.SetActive(true);
			_labelText.text = LocalTextData.GetLocalText (1555);
		}

		// Sizes the background 40 units wider than the localized label text.
		_spriteBox.width = _labelText.width + 40;
	}

	void OnDisable()
	{
		// When LoadingManager reports no level change, the review window is left as it is.
		if( LoadingManager.IsNotChangeLevel() )
		{
			return;
		}

		if(_objectReviewPostsWindow != null && _objectReviewPostsWindow.activeSelf)
		{
			_objectReviewPostsWindow.SetActive(false);
		}
	}
		
	public void OnClickReviewPosts()
	{
		_objectReviewPostsWindow.SetActive(true);
		_objectReviewPostsWindow.SendMessage ("SetReviewWindow", new ReviewPostsListData (_mainCode, _subCode));
	}
}
