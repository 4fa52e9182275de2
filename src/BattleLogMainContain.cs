/*
 * Builds the header of a battle log screen: on wake it fills the blue and red team titles and a
 * place title naming the current stage, and later it switches sub-titles for the chosen tab and
 * opens a guide window. For a team whose leader code is 0, the leader is read from that player's
 * info card, either after an asynchronous web server request when the card reports IsSync, or at
 * once otherwise. Both routes end in the team's OnComplete handler, which stores the leader in the
 * play data and then sends the title. Other objects get their data through SendMessage, so the
 * method names sent must exist on components of those objects.
 */
using UnityEngine;
using System.Text;

public class BattleLogMainContain : MonoBehaviour
{
	public GameObject _objectBlueTitle;
	public GameObject _objectRedTitle;
	public GameObject _objectLogGridItemList;
	public GameObject _objectGuideWindow;
	/// <summary>
	/// One entry per tab. SelectWindow indexes it from 0 to 3 by tab type.
	/// </summary>
	public GameObject[] _objectSubTitle = new GameObject[4];
	public UILabel _labelPlaceTitle;
	
	private BattleLogTabType _tabType;
	private BattlePlayData _blueData;
	private BattlePlayData _redData;
	/// <summary>
	/// Kept between Awake and the request callback so the completion handler reads the leader from
	/// the same card.
	/// </summary>
	private GamePlayerInfoCardBasic _bluePlayerinfobasic;
	private GamePlayerInfoCardBasic _redPlayerinfobasic;
	
	void Awake()
	{
		_objectBlueTitle.SetActive(true);
		_objectRedTitle.SetActive(true);
		
		_blueData = BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE);
		_redData = BattlePlayManager.GetPlayData(TeamType.TEAM_RED);
		
		
		// With a leader code of 0 the title waits until the leader is filled from the player info
		// card. Any other code sends the title straight away.
		if(_blueData.GetLeaderChar()._code == 0)
		{
			// other Server Sync esp.
			_bluePlayerinfobasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_blueData.GetUniqueIndex());
			// When IsSync is true a fresh request is made and the handler runs on its completion.
			// Otherwise the handler runs now with the card's current data.
			if(_bluePlayerinfobasic.IsSync())
			{
				WebServerModule.instance.Request(
					new OtherUserDataRequest(_blueData.GetUniqueIndex(), OnCompleteOtherUserDataRequestBlue));
			}
			else
			{
				OnCompleteOtherUserDataRequestBlue();
			}
			
		}
		else
		{
			_objectBlueTitle.SendMessage("SetBattleLogTeamTitle", 
			                             new BattleLogTeamTitle(
				TeamType.TEAM_BLUE,
				_blueData.GetID(),
				_blueData.GetLeaderChar(),
				BattlePlayManager.GetWinTeam()));
		}
		
		
		if(_redData.GetLeaderChar()._code == 0)
		{
			_redPlayerinfobasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_redData.GetUniqueIndex());
			if(_redPlayerinfobasic.IsSync())
			{
				WebServerModule.instance.Request(
					new OtherUserDataRequest(_redData.GetUniqueIndex(), OnCompleteOtherUserDataRequestRed));
			}
			else
			{
				OnCompleteOtherUserDataRequestRed();
			}
		}
		else
		{
			_objectRedTitle.SendMessage("SetBattleLogTeamTitle", 
			                            new BattleLogTeamTitle(
				TeamType.TEAM_RED,
				_redData.GetID(),
				_redData.GetLeaderChar(),
				BattlePlayManager.GetWinTeam()));
		}
		
		
		
		SetPlaceTitle();
	}
	
	/// <summary>
	/// Builds the label text from the current battle mode, and modes not listed leave the label
	/// empty. For example, devil castle gives local text 3124, then " - ", then the stage name.
	/// </summary>
	void SetPlaceTitle()
	{
		StringBuilder _sb = new StringBuilder();
		_sb.Length = 0;
		
		string _slash = "-";
		BattleModeType _battleraidtype = (BattleModeType)BattlePlayManager.GetBattleModeType();
		
		switch( _battleraidtype )
		{
		case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1:
		case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2:
			CampaignModeBattleBasic _basic = 
				BattlePlayManager.GetCampaignModeBattleBasic();
			
			// If no campaign data exists, the title stays empty.
			if( _basic  != null )
			{
				// The stage name is chosen by the last played stage level of the campaign's
				// season.
				_sb.Append( _basic.GetBattleStageName( 
					(StageLevelValue)UserCampaignManager.GetLastPlayStageLevel(_basic._seasonType) ) );
			}
			break;
		case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
		case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
		case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
			SpecialModeBattleBasic _specialmodebasic = 
				BattlePlayManager.GetSpecialModeBattleBasic();
			
			_sb.Append( _specialmodebasic.GetBattleStageName(
				SpecialModeManager.GetCurrentModeType()) );
			break;
		case BattleModeType.BATTLE_MODE_DEVIL_CASTLE:
			DevilCastleModeBasic _devilcastlebasic = 
				BattlePlayManager.GetDevilCastleModeBasic();
			
			_sb.Append( LocalTextData.GetLocalText(3124) ).Append(" ")
				.Append(_slash).Append(" ")
				.Append(_devilcastlebasic._stageName);
			
			break;
		case BattleModeType.BATTLE_MODE_WORLD_BOSS:
		case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
			
			WorldBossBasic _worldbossbasic = 
				BattlePlayManager.GetWorldBossBasic();
			
			_sb.Append( _worldbossbasic._entranceTitleText );
			
			break;
		case BattleModeType.BATTLE_MODE_ESCORT:
			
			// The escort point is looked up by the current progress stage.
			EscortBattlePointBasic _escortbasic = EscortBattleInfoData.GetPointBasicByIndex(
																EscortBattleManager.GetProgressStage());
			_sb.Append(LocalTextData.GetLocalText(1244)).Append(" ").Append(_slash).Append(" ").Append(_escortbasic._name);
			break;
		
		case BattleModeType.BATTLE_MODE_TERRITORIAL_EXPANSION:
			TerritoryInvenBasic _territoryBasic = BattlePlayManager.GetTerritoryInvenBasic();
			_sb.Append(LocalTextData.GetLocalText(1245)).Append(" ").Append(_slash).Append(" ").Append(_territoryBasic.GetObjectBasic()._name);
			break;
		case BattleModeType.BATTLE_MODE_PARTY_RAID:
			
			PartyInvenBasic _partyInven = BattlePlayManager.GetPartyInvenBasic();
			
			// Both the party inventory and its dungeon data must exist, or the title stays empty.
			// The result is the dungeon name, " - ", then the localized level text for the dungeon
			// level.
			if( _partyInven != null ) {
				
				PartyRaidBattleBasic _partyDungeonBasic = 
					PartyRaidData.GetPartyRaidBattleBasicByIndex(_partyInven.DungeonIndex);
				
				if( _partyDungeonBasic != null ) {
					int _levelLocalTextIndex =
						PartyRaidData.GetDungeonLevelTextCode(_partyInven.DungeonLevel);
					
					_sb.Append(_partyDungeonBasic._dungeonNameText).Append(" ").Append(_slash).Append(" ")
					.Append(LocalTextData.GetLocalText(_levelLocalTextIndex));
				}
			}
			break;
		}
		
		
		_labelPlaceTitle.text = _sb.ToString();
	}
	
	/// <summary>
	/// A tab button sends its unique index, which is cast to the tab type. Only the matching
	/// sub-title stays active, and an index outside 0 to 3 hides all four but is still forwarded to
	/// the grid list.
	/// </summary>
	void SelectWindow(int _uniqueIndex)
	{
		_tabType = (BattleLogTabType)_uniqueIndex;
		
		for(int i=0; i<4; ++i)
		{
			if(i == (int)_tabType)
				_objectSubTitle[i].SetActive(true);
			else
				_objectSubTitle[i].SetActive(false);
		}
		_objectLogGridItemList.SendMessage("SetTabType", _tabType);
	}
	
	public void OnClickHowToStronger()
	{
		_objectGuideWindow.SetActive(true);
		
		_objectGuideWindow.SendMessage("CurrentSelectIndex", GameUtil.ParseInt(0));
	}

	/// <summary>
	/// The defeat guide type is first mapped to a guide tab index to select, and then the guide
	/// content is set by the same type.
	/// </summary>
	void OnClickGuideGroupIndex(int _type)
	{
		_objectGuideWindow.SetActive(true);
		_objectGuideWindow.SendMessage("CurrentSelectIndex", 
		                               GuideData.GetDefeatGuideTabIndexByType(_type));
		_objectGuideWindow.SendMessage("SetGuideByDefeatGuideType", _type);
	}
		
	/// <summary>
	/// Runs either as the request callback or directly from Awake. The leader is copied from the
	/// card into the play data before the title is sent, so the title carries that leader.
	/// </summary>
	void OnCompleteOtherUserDataRequestBlue()
	{
		// leader CharData.
		_blueData.SetLeaderChar(_bluePlayerinfobasic.GetLeaderCharData());
		
		_objectBlueTitle.SendMessage("SetBattleLogTeamTitle", 
		                             new BattleLogTeamTitle(
			TeamType.TEAM_BLUE,
			_blueData.GetID(),
			_blueData.GetLeaderChar(),
			BattlePlayManager.GetWinTeam()));
	}
	
	void OnCompleteOtherUserDataRequestRed()
	{
		// leader CharData.
		_redData.SetLeaderChar(_redPlayerinfobasic.GetLeaderCharData());
		
		_objectRedTitle.SendMessage("SetBattleLogTeamTitle", 
		                            new BattleLogTeamTitle(
			TeamType.TEAM_RED,
			_redData.GetID(),
			_redData.GetLeaderChar(),
			BattlePlayManager.GetWinTeam()));
	} 
}
