/*
 * A modal that shows the AI opponent grid while it is enabled and starts a PvE AI arena battle
 * when an opponent is selected. OnSelectAiBattle first checks that the arena is open and that
 * enough energy remains, showing a message box and stopping if either check fails. It then fills
 * ArenaManager's AI and opponent match data from the chosen entry, configures BattlePlayManager
 * and loads the battle level asynchronously.
 */
using UnityEngine;

public class ArenaModeAiModal : MonoBehaviour 
{
	public GameObject _objectGrid;
	
	//====================================================
	// Function
	//====================================================
	void OnEnable()
	{
		_objectGrid.SetActive(true);
	}
	
	void OnDisable()
	{
	    _objectGrid.SetActive(false);
	}

	void OnSelectAiBattle(ArenaAiItemData _data)
	{
		// Any arena state other than 1 counts as closed.
		if(GlobalDateManager.GetTodayArenaState() != 1) //아레나 개장 시간 체크
		{
			if(FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1370), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty));
				
			return;
		}
		
		// Selection is blocked when the remaining swords are fewer than the energy cost; an
		// exactly equal amount is allowed.
		if(UserDataManager.DailyData.GetArenaSword() < ArenaBattleInfoData.Info._arenaEnergyPoint) //잔여 횟수 체크
		{
			if(FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(169), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty));
				
			return;
		}
										
		ArenaBattleAIBasic _basic = _data.GetAIBasic();
		
		//=====================================================
		ArenaManager.SetMatchBattleVSMode(ArenaBattleMode.ABM_MODE1); //아레나 모드 설정 (ai배틀은 1)
		ArenaManager.SetArenaAIMatchData(ArenaAIModeType.AAMT_PVE_AI, _data.GetSimpleDeckData(), _basic._code, _basic.GetCreateSeed(ArenaAIModeType.AAMT_PVE_AI) ); 		 //ai전적 정보
		
		//=====================================================
		SimpleBattleData _leaderData = default;
		CharBasic _leaderCharBasic;
		
		//=====================================================
		_leaderData = _data.GetLeaderBattleData();
		_leaderCharBasic = _leaderData.GetCharBasic();		
		
		// The opponent side uses the AI stage's rating and name and the leader character's code.
		// Match counts, title and tier are zero, and the display ID is empty.
		int _rating = _basic._aiStageRating;
		string _nickName = _basic._stageName;
		short _currentMatchCount = 0;
		int _lastMatchCount = 0;		
		int _leaderCode = _leaderCharBasic._code;
		int _titleCode = 0;
		string _displayPlayerID = string.Empty;
		int _displayTierType = 0;
		
		ArenaManager.SetArenaMatchData(0, ArenaManager.GetRandomTeam(), uint.MaxValue, _rating, _nickName, _currentMatchCount, _lastMatchCount, _leaderCode, _titleCode, _displayPlayerID, _displayTierType);
		//=====================================================
		
        GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMatchingOK);
		// The map index comes from the shared AI basic list, not from the selected entry.
		BattlePlayManager.SetBackgroundMapIndex(ArenaBattleInfoData.GetArenaBattleAIBasicList()._arenaBattleMapIndex);
		BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_AI_ARENA, true);
		// The mode type is set before the arena play data is built and the battle is started. The
		// level load comes last, so it uses the map index set above.
		BattlePlayManager.SetPlayDataByArena();
		BattlePlayManager.StartBattle();
        LoadingManager.LoadLevelAsync(LevelType.LT_BATTLE, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
	}
}
