/*
 * Fills in the battle result header: the win or lose title, an NPC sprite chosen by star count,
 * and the stars. On a campaign, guild war or territorial expansion win, SetTitle calls
 * SetStarActive; other wins hide the star parents. The world boss, party raid and arena observer
 * setters hide both titles, show the battle-end text and load a sprite for that mode. Title
 * objects receive text and sorting through SendMessage.
 */
using UnityEngine;

public class ResultTitle : MonoBehaviour {
	public GameObject _objectWin;
	public GameObject _objectLose;
	public GameObject[] _objectStar;
	public GameObject[] _objectStarParents;
	public GameObject _objectNPCSprite;
	public GameObject _objectBattleEndText;

	private GameObject  _objectTitle;

	/// <summary>
	/// Index passed to CampaignModeData.Data: 0 by default, set to 1 in season two campaign
	/// battles.
	/// </summary>
	private int _seasonType = 0;

	private void SetTitle( ResultData _data )
	{
		string _title = string.Empty;

		int _getStarCount = _data.GetResultStar();

		_objectNPCSprite.SetActive( true );
		_objectBattleEndText.SetActive( false );

		if(_data.IsResultWin())
		{
			_objectTitle = _objectWin;

			_objectWin.SetActive( true );
			_objectLose.SetActive( false );

			if( BattlePlayManager.IsCampaignBattleModeAllSeason() ||
				BattlePlayManager.IsGuildWar() ||
				BattlePlayManager.IsTerritorialExpansion() )
			{
				SetStarActive(_data);

				if( BattlePlayManager.IsCampaignSeason2BattleMode() )
				{
					_seasonType = 1;
				}

				string _winPath = CampaignModeData.Data(_seasonType).GetCampaignSeasonModeData().GetBattleResultCharPathByStar(_getStarCount);
					
				// One and two stars pick different title texts. Any other count uses the last
				// branch. All three branches send the same sprite path.
				if(_getStarCount == 1)
				{
					_objectNPCSprite.SendMessage("ChangeSpriteByPath", _winPath);
					_title = LocalTextData.GetLocalText(1222);
				}
				else if(_getStarCount == 2)
				{
					_objectNPCSprite.SendMessage("ChangeSpriteByPath", _winPath);
					_title = LocalTextData.GetLocalText(1221);
				}
				else
				{
					_objectNPCSprite.SendMessage("ChangeSpriteByPath", _winPath);
					_title = LocalTextData.GetLocalText(1220);
				}
			}
			else
			{
				// Other winning modes always use the three-star sprite path.
				_objectNPCSprite.SendMessage("ChangeSpriteByPath", CampaignModeData.Data(_seasonType).GetCampaignSeasonModeData().GetBattleResultCharPathByStar(3));
				_title = LocalTextData.GetLocalText(144);
				_objectTitle.SendMessage("SetText", _title );
				StarInVisibleMode();
			}
		}
		else
		{
			if( BattlePlayManager.IsCampaignSeason2BattleMode() )
			{
				_seasonType = 1;
			}

			_objectNPCSprite.SendMessage("ChangeSpriteByPath", CampaignModeData.Data(_seasonType).GetCampaignSeasonModeData().GetBattleResultCharPathByStar(0));
			_objectTitle = _objectLose;

			_objectWin.SetActive( false );
			_objectLose.SetActive( true );

			_title = LocalTextData.GetLocalText(145);

			_objectTitle.SendMessage("SetText", _title );
		}

		// Runs for both outcomes once _objectTitle is chosen, so the shown title always gets its
		// text and sort.
		_objectTitle.SendMessage("SetText", _title );
		_objectTitle.SendMessage("Sort");
	}

	private void SetWorldBossResult()
	{
		_objectWin.SetActive( false );
		_objectLose.SetActive( false );
		_objectBattleEndText.SetActive( true );

		WorldBossBasic _basic = BattlePlayManager.GetWorldBossBasic ();

		_objectNPCSprite.SetActive( true );
		_objectNPCSprite.SendMessage("ChangeSpriteByPath", _basic._battleResultImagePath);
	}

	private void SetPartyRaidResult()
	{
		_objectWin.SetActive( false );
		_objectLose.SetActive( false );
		_objectBattleEndText.SetActive( true );

		_objectNPCSprite.SetActive( true );
		_objectNPCSprite.SendMessage("ChangeSpriteByPath", CampaignModeData.Data(_seasonType).GetCampaignSeasonModeData().GetBattleResultCharPathByStar(3));
	}

	private void SetArenaObserverResult()
	{
		_objectWin.SetActive( false );
		_objectLose.SetActive( false );
		_objectBattleEndText.SetActive( true );

		ArenaTournamentBasicList _basic = ArenaTournamentData.GetArenaTournamentBasicList();

		// Without tournament data, the NPC sprite keeps its earlier active state and image.
		if( _basic != null )
		{
			_objectNPCSprite.SetActive( true );
			_objectNPCSprite.SendMessage("ChangeSpriteByPath", _basic._observerBattleResultImagePath );
		}
	}

	private void SetStarActive( ResultData _data )
	{
		int _surLimit = 0;
		int _trnLimit = 0;

		for (int i = 0, iCount = _objectStar.Length; i < iCount; i++) 
		{
			_objectStar[i].SetActive(false);
		}

		// If more than one mode check is true, the limits from the later block are used; if none
		// is true, both limits stay 0.
		if( BattlePlayManager.IsCampaignBattleModeAllSeason() )
		{
			CampaignModeBattleBasic basic = BattlePlayManager.GetCampaignModeBattleBasic ();
			_surLimit = basic._getStarSurvivalLimit;
			_trnLimit = basic._getStarTurnLimit;
		}

		if( BattlePlayManager.IsGuildWar() )
		{
			GuildBattleModeData basic = GuildInfoData.GetGuildBattleModeData();
			_surLimit = basic._guildBattleStarKOLimit;
			_trnLimit = basic._guildBattleStarTurnLimit;
		}

		if( BattlePlayManager.IsTerritorialExpansion() )
		{
			TerritoryInvenBasic basic = BattlePlayManager.GetTerritoryInvenBasic();
			_surLimit = basic.GetObjectBasic()._territorialStarKOLimit;
			_trnLimit = basic.GetObjectBasic()._territorialStarTurnLimit;
		}

		// The first star is always given. The second needs died characters at or under the KO
		// limit, the third a turn count at or under the turn limit. Example: with limits 1 and 20,
		// 1 death in 25 turns gives two stars.
		_objectStar[0].SetActive( true );

		if( _data.GetDiedChar() <= _surLimit )
		{
			_objectStar[1].SetActive( true );
		}
		
		if( _data.GetTurnCount() <= _trnLimit )
		{
			_objectStar[2].SetActive( true );
		}
	}

	private void StarInVisibleMode()
	{
		// Deactivating the parents hides the stars whatever their own active state.
		for (int i = 0, iCount = _objectStarParents.Length; i < iCount; i++) 
		{
			_objectStarParents[i].SetActive( false );
		}
	}
}
