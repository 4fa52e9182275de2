/*
 * Holds one scene-wide instance that keeps a pending main-quest mission and opens the main quest
 * window with it once nothing else is in the way. SetMissionInvenBasic stores the mission and
 * passes it to the quest button. On the allowed levels it also starts WaitActiveQuest, which calls
 * CheckActiveQuest one frame later and then once a second. When the checks pass, CheckActiveQuest
 * fades into ActiveQusetWindow. ActiveQuest hands the mission to the window and clears the stored
 * field, so each stored mission opens the window once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainQuestHelper : MonoBehaviour
{
	/// <summary>
	/// Cached instance. OnDestroy and OnApplicationQuit null it, so the next access to the getter
	/// searches the scene again instead of returning a destroyed object.
	/// </summary>
	private static MainQuestHelper	s_instance							= null;

	public GameObject		_objectMainQuestWindow;
	/// <summary>
	/// While any of these objects is itself active (activeSelf), CheckActiveList blocks the window
	/// from opening.
	/// </summary>
	public GameObject[]		_objectActiveCheckList;
    /// <summary>
    /// Every one of these objects must be active, or CheckActiveList blocks the window from
    /// opening.
    /// </summary>
    public GameObject[]     _objectDisableCheckList;
	public GameObject		_objectQuestButton;

	/// <summary>
	/// Blocking objects registered at runtime and checked the same way as _objectActiveCheckList.
	/// AddDynamicActiveObject adds each object only once.
	/// </summary>
	private List<GameObject>	_objectDynamicActiveCheckList		= new List<GameObject>();

	/// <summary>
	/// Mission waiting to be shown; null means nothing is pending. ActiveQuest sets it back to null
	/// after passing it to the window.
	/// </summary>
	private MissionInvenBasic	_missionInvenBasic					= null;

	public static MainQuestHelper instance
	{
		get
		{
			if( null == s_instance )
			{
				// The scene search runs only while the cache is null. If nothing is found, the
				// getter logs and returns null, and the next access searches again.
				s_instance = FindObjectOfType( typeof( MainQuestHelper ) ) as MainQuestHelper;

				if( null == s_instance )
				{
					GameUtil.Log ("MainQuestHelper Fail to Get");
				}
			}
			return s_instance;
		}
	}
	
	void OnDestroy()
	{
		s_instance = null;
	}
	
	void OnApplicationQuit()
	{
		s_instance = null;
	}

	public void FirstLobbyEnter()
	{
		// 시작하자마자 메인퀘스트창이 보이고 있을때
		if (_objectMainQuestWindow.activeSelf)
		{
			return;
		}

		// Only fetches when nothing is pending, so a mission set earlier is not replaced.
		if (_missionInvenBasic == null)
		{
			SetMissionInvenBasic (MissionManager.GetCurrentMainQuestInvenBasicAllSeason ());
		}
	}

	public void SetMainQuestButton()
	{
		// Overwrites the pending mission without starting the wait coroutine, unlike
		// SetMissionInvenBasic.
		_missionInvenBasic = MissionManager.GetCurrentMainQuestInvenBasicAllSeason ();

		_objectQuestButton.SetActive(true);
		// SetActive(true) does not make the button active in the hierarchy when a parent is
		// inactive, so the message is sent only if it really is.
		if( _objectQuestButton.activeInHierarchy == true )
		{
			// -1 tells GetCurrentMission not to overwrite the button's stored season type.
			_objectQuestButton.SendMessage( "GetCurrentMission", -1 );
		}
	}

	public void AddDynamicActiveObject( GameObject _object )
	{
		if( _objectDynamicActiveCheckList.Contains( _object ) == false )
		{
			_objectDynamicActiveCheckList.Add( _object );
		}
	}

	public void SetMissionInvenBasic( MissionInvenBasic _basic )
	{
		_missionInvenBasic = _basic;
		// Passing null clears the pending mission. The button is not updated and no wait is
		// started.
		if( _missionInvenBasic == null )
		{
			return;
		}

		_objectQuestButton.SetActive(true);
		if( _objectQuestButton.activeInHierarchy == true )
		{
			_objectQuestButton.SendMessage( "SetMissionInvenBasic", _missionInvenBasic );
		}

		// On any other level the mission stays pending and no polling starts.
		if( isAbleActiveQuestProcess() == true )
		{
			WaitActiveQuestProcess();
		}
	}

	/// <summary>
	/// Returns true on level 6. On level 7 it returns true only once the battle play state is
	/// BPST_BATTLE_RESULT_END. Every other level returns false.
	/// </summary>
	bool isAbleActiveQuestProcess()
	{
		if( AppMonitor.instance.GetCurrentLevel() == 6 )
		{
			return true;
		}
		else if( AppMonitor.instance.GetCurrentLevel() == 7 )
		{
			if( BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_RESULT_END )
			{
				return true;
			}
		}
		return false;
	}

	public void WaitActiveQuestProcess()
	{
		// Stops any earlier polling loop so only one runs; this also stops any other coroutine on
		// this component. The string form of StartCoroutine is needed so
		// StopCoroutine("WaitActiveQuest") can stop it.
		StopAllCoroutines();
		StartCoroutine( "WaitActiveQuest" );
	}

	public MissionInvenBasic GetNewInsertMission()
	{
		return _missionInvenBasic;
	}

	/// <summary>
	/// _isActiveCheck is the quest alarm switch. If it is on and a blocking object is showing, the
	/// method returns and polling goes on. If it is off, the list checks are skipped, and once a
	/// mission is pending in the right newbie state, polling stops without opening the window; the
	/// mission stays pending.
	/// </summary>
	public void CheckActiveQuest( bool _isActiveCheck )
	{
		if( _isActiveCheck == true && CheckActiveList() == false  )
		{
			return;
		}

        if (CheckStateList() == false)
        {
            return;
        }

		if( _isActiveCheck == true )
		{
			BlackScene.instance.SetFadeIn( ActiveQusetWindow );
		}

		// Reached only after CheckStateList passes, so polling stops whether or not a fade was
		// requested.
		StopCoroutine( "WaitActiveQuest" );		
	}

	IEnumerator WaitActiveQuest()
	{
		// The first check waits one frame after the coroutine starts.
		yield return null;

		while( true )
		{
			// The setting is read on every pass, so toggling it takes effect within a second.
			CheckActiveQuest(GameSettingManager.GameSettingData.IsSwitchOption(GameSettingSwitchType.GGST_QUEST_ALARM));
			yield return new WaitForSeconds(1.0f);
		}
	}

	public void ActiveQusetWindow()
	{
		ActiveQuest();
	}

	public void ActiveQuest( int _seasonType = -1 )
	{
		// With nothing pending, this looks up the season's current mission and returns without
		// opening the window. What it finds stays pending for the next call. If nothing is found
		// and the window is already open, the window is given that season's last mission.
		if( _missionInvenBasic == null )
		{
			_missionInvenBasic = MissionManager.GetCurrentMainQuestInvenBasic( _seasonType );
			if( _missionInvenBasic == null && _objectMainQuestWindow.activeSelf == true )
			{
				_objectMainQuestWindow.SendMessage( "SetMissionInvenBasic", MissionManager.GetLastMainQuestInvenBasic( (CampaignModeSeasonType)_seasonType ) );
			}
			return;
		}

		_objectMainQuestWindow.SetActive(true);

		_objectMainQuestWindow.SendMessage( "SetStempAnim", true );
		_objectMainQuestWindow.SendMessage( "SetMissionInvenBasic", _missionInvenBasic );
		// Clearing it makes CheckStateList fail, so polling can't reopen the same mission.
		_missionInvenBasic = null;

		StopCoroutine( "WaitActiveQuest" );
	}

    bool CheckStateList()
    {
        if (_missionInvenBasic == null)
        {
            return false;
        }

        // The newbie state must be exactly 5.
        if (UserDataManager.UserData.GetNewbieState() != 5)
        {
            return false;
        }

        return true;
    }

	/// <summary>
	/// True only when no object in either active list is active, every object in the disable list
	/// is active, and the web view is neither on its first open nor showing. If WebViewManager has
	/// no instance, the web view checks are skipped.
	/// </summary>
	bool CheckActiveList()
	{
		int i = 0;
		int listLen = 0;

		listLen = _objectActiveCheckList.Length;
		for( i = 0 ; i < listLen ; ++i )
		{
			if( _objectActiveCheckList[i].activeSelf == true )
			{
				return false;
			}
		}

		listLen = _objectDynamicActiveCheckList.Count;
		for( i = 0 ; i < listLen ; ++i )
		{
			if( _objectDynamicActiveCheckList[i].activeSelf == true )
			{
				return false;
			}
		}

        listLen = _objectDisableCheckList.Length;
        for (i = 0; i < listLen; ++i)
        {
            if (_objectDisableCheckList[i].activeSelf == false)
            {
                return false;
            }
        }

        if (WebViewManager.instance != null)
        {
            if (WebViewManager.instance.IsFirstOpen == true)
            {
                return false;
            }

            if (WebViewManager.instance.IsWebView() == true)
            {
                return false;
            }
        }

		return true;
	}
}
