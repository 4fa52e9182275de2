/*
 * Shows the current main quest of a campaign season on a button and opens the main quest window
 * when clicked. On level 7, OnEnable hides the button outside campaign battle; otherwise it loads
 * the mission for the battle's season. GetCurrentMission hides the button on level 7, or falls
 * back to the season's last mission on level 6, when no current one is returned.
 * SetMissionInvenBasic then shows one of three states. A click fades into OnClickProcess, which
 * passes the mission to the window and registers UpdateMission to refresh the button afterwards.
 */
using UnityEngine;

public class MainQuestMenuButton : MonoBehaviour
{
	public GameObject	_objectMainQuestWindow;
	public GameObject	_objectCurrentQuest;
	public GameObject	_objectNpcIcon;
	public GameObject	_objectClear;
	public GameObject	_objectAllClear;

	public UILabel		_labelCurrentTitle;

	private MissionInvenBasic		_missionInvenBasic	= null;
	/// <summary>
	/// -1 means no season has been chosen yet. UpdateMission reuses this stored value.
	/// </summary>
	int								_seasonType			= -1;

	void OnEnable()
	{
		// Without AppMonitor the button keeps whatever it showed before.
		if( AppMonitor.instance == null )
		{
			return;
		}

		if( AppMonitor.instance.GetCurrentLevel() == 7 )
		{
			if( BattlePlayManager.IsCampaignBattleModeAllSeason() == false )
			{
				gameObject.SetActive( false );
				return;
			}
			else
			{
				CampaignModeBattleBasic battleData = BattlePlayManager.GetCampaignModeBattleBasic();
				if( battleData != null )
				{
					GetCurrentMission( battleData._seasonType );
				}
			}
		}
	}

	void UpdateMission()
	{
		GetCurrentMission( _seasonType );
	}

	/// <summary>
	/// The parameter hides the field of the same name. -1 leaves the stored season unchanged, but
	/// the lookups below still use the parameter, so a call with -1 queries with -1.
	/// </summary>
	void GetCurrentMission( int _seasonType = -1 )
	{
		if( _seasonType != -1 )
		{
			this._seasonType = _seasonType;
		}

		_missionInvenBasic = MissionManager.GetCurrentMainQuestInvenBasic( _seasonType );

		if( _missionInvenBasic == null )
		{
			if( AppMonitor.instance.GetCurrentLevel() == 7 )
			{
				gameObject.SetActive( false );
				return;
			}
			else if( AppMonitor.instance.GetCurrentLevel() == 6 )
			{
				// Falls back to the last mission so the lobby button still has something to show.
				_missionInvenBasic = MissionManager.GetLastMainQuestInvenBasic( (CampaignModeSeasonType)_seasonType );
			}
		}

		SetMissionInvenBasic( _missionInvenBasic );
	}

	void SetMissionInvenBasic( MissionInvenBasic _basic )
	{
		// On null, the previous mission and display stay as they were.
		if( _basic == null )
		{
			return;
		}
		_missionInvenBasic = _basic;

		MissionDataBasic missionDataBasic = _missionInvenBasic.GetMissionDataBasic();
		_objectNpcIcon.SendMessage( "ChangeSpriteByPath", missionDataBasic._iconFileName );
		
		_objectClear.SetActive( false );
		_objectAllClear.SetActive( false );
		_objectCurrentQuest.SetActive( false );
		
		// All-clear requires the completed mission to be the very object returned as the season's
		// last mission. A completed mission that is not the last shows _objectClear instead.
		if( _missionInvenBasic.GetMissionInvenState() == MissionInvenState.MIS_COMPLETE
			&& _missionInvenBasic == MissionManager.GetLastMainQuestInvenBasic( (CampaignModeSeasonType)_seasonType ) )
		{
			_objectAllClear.SetActive( true );
		}
		else if( _missionInvenBasic.GetMissionInvenState() == MissionInvenState.MIS_GOING )
		{
			_objectCurrentQuest.SetActive( true );
            _labelCurrentTitle.text = string.Format("{0}", missionDataBasic._name);
            // Resizes the label to fit the new title.
            _labelCurrentTitle.AssumeNaturalSize();
		}
		else
		{
			_objectClear.SetActive( true );
		}
	}

	void OnClick()
	{
		if( _missionInvenBasic == null )
		{
			GameUtil.Log( "MainQuestMenuButton missionInvenBasic is null" );
			return;
		}

		BlackScene.instance.SetFadeIn( OnClickProcess );
	}

	void OnClickProcess()
	{
		_objectMainQuestWindow.SetActive( true );
        _objectMainQuestWindow.SendMessage("SetMissionInvenBasic", _missionInvenBasic);
        _objectMainQuestWindow.SendMessage("SetEventTrigger", gameObject);
		// UpdateMission re-reads the mission for the stored season type.
		_objectMainQuestWindow.SendMessage( "SetCloseFuction", "UpdateMission" );
	}
}
