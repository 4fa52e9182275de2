/*
 * Drives arena lobby entry. Enabling it plays arena music, shows the arena story once per story
 * code for each user, then requests phase, usable character and owner data. When owner data
 * arrives, it refreshes the lobby parts, fades the black scene and walks a chain of reward steps:
 * tournament cheer rewards, then the week reward, then the new-season notice and ranking icon.
 * _rewardGoodsList is shared by these steps and cleared before each reward request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaWindow : MonoBehaviour 
{
	public GameObject				_objectLargeTalkWindow;
	public GameObject				_objectShopWindow;
	public GameObject				_objectFriendlyMatchListWindow;
	public GameObject				_objectRankingButton;
	public GameObject				_objectMatchingButton;
	public GameObject				_objectCheerResultButton;
	public GameObject				_objectNpcContain;
	public GameObject				_objectRewardInfoContain;
	public GameObject				_objectUsableCharContain;
	public GameObject				_objectUsableCharTooltip;
	public GameObject 				_objectPhaseItemList;
	/// <summary>
	/// This is private, so it is not set in the inspector. It is looked up by name when owner arena
	/// data arrives and stays null before that.
	/// </summary>
	private GameObject 				_objectArenaMatchingWindow;
	public GameObject				_objectTournamentCheerGetReward;
	public GameObject				_objectWeekResultWindow;

	/// <summary>
	/// Filled by SetRewardGoods and replaced by SetWeekRewardGoodsList. The completion callbacks
	/// read its count to decide whether to show rewards or move on to the season check.
	/// </summary>
	private List<RandomGoodsBasic> 	_rewardGoodsList = new List<RandomGoodsBasic>();

	public void OnClickUsableCharTooltip()
	{
		_objectUsableCharTooltip.SetActive( true );
	}
	
	void OnClickMatchingStart()
	{
		// The checks run in order: matching allowed, usable attack characters, then inventory
		// room. The first failure ends the click before the matching window opens.
		if( ArenaManager.IsAbleMatching(true) == false ) return;
		
		if( ArenaManager.IsAbleAttackCharCheck() == false )
		{
			if (FindObjectManager.instance == true)
			{
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(1824), null, MsgBoxType.MSG_SHADOW_OK, 
				                                                              0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
			}
			return;
		}
		
		// With no InventoryMaxCheckManager instance, the inventory check is skipped and matching
		// still starts.
		if (InventoryMaxCheckManager.instance == true)
		{
			if (InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() == false)
			{
				return;
			}
		}
		
		_objectArenaMatchingWindow.SetActive( true );
		_objectArenaMatchingWindow.SendMessage( "StartArenaMatching" );
	}
	
	void OnClickFriendlyMatchListWindow()
	{
		if( ArenaManager.IsAbleMatching(true) == false ) return;
		
		if( ArenaManager.IsAbleAttackCharCheck() == false )
		{
			if (FindObjectManager.instance == true)
			{
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(1824), null, MsgBoxType.MSG_SHADOW_OK, 
				                                                              0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
			}
			return;
		}
		
		// Unlike matching start, no inventory check is made before opening the friendly match
		// list.
		_objectFriendlyMatchListWindow.SetActive( true );
		_objectFriendlyMatchListWindow.SendMessage( "SelectTabIndex", GameUtil.ParseInt( (int)FriendlyMatchListWindow.TabIndex.REQUEST ) );
	}
	
	void OnEnable()
	{
		GameUtil.PlayAudio( SoundType.ST_BGM, SoundExtendData.Data._modeArena );
		ShowModeStory();
	}
	
	void OnDisable()
	{
		// Nothing is stopped and the music is left alone while a level change is under way.
		if( LoadingManager.IsNotChangeLevel() == true )
		{
			return;
		}
		
		StopAllCoroutines();
		
		if( LoadingManager.IsNotChangeLevel() == false )
		{
			GameUtil.PlayAudio( SoundType.ST_BGM, SoundExtendData.Data._mainLobby );	
		}
	}
	
	void OnApplicationPause( bool _pause )
	{
		// Acts only on resume: running coroutines are stopped, and the lobby is refreshed a frame
		// later.
		if( _pause == false )
		{
			StopAllCoroutines();
			StartCoroutine( "AfterApplicationPause" );
		}
	}
	
	void ShowModeStory()
	{
		int _arenaStoryCode = ArenaBattleInfoData.Info._storyCode;
		// The last story code shown is stored per user index in PlayerPrefs. When it equals the
		// current code, the story is skipped.
		int _arenaStoryIndex = PlayerPrefs.GetInt( "_arena_story_" + UserDataManager.UserData.GetUserIndex() );
		
		if( _arenaStoryIndex != _arenaStoryCode )
		{
			StoryDataBasic _basic = StoryData.GetStoryDataBasicByCode( _arenaStoryCode );
			if( _basic == null )
			{
				RequestArenaData();
				return;
			}
			
			_objectLargeTalkWindow.SetActive(true);
			_objectLargeTalkWindow.SendMessage("SetTalkValue", 
			                                   new LargeTalkValue( _basic.GetStartTalkList(), base.gameObject, "RequestArenaData", true, false ) );
			
			// The code is saved as soon as the story window opens, not when it finishes.
			PlayerPrefs.SetInt( "_arena_story_" + UserDataManager.UserData.GetUserIndex(), _arenaStoryCode );
			PlayerPrefs.Save();
		}
		else
		{
			RequestArenaData();
		}
	}
	
	void RequestArenaData()
	{
		// 페이즈 정보 로드 한번 하고..
		WebServerModule.instance.Request( new ArenaPhaseInfoRequest( null ) );
		
		// The registered arena characters, then the owner's data.
		WebServerModule.instance.Request( new ArenaUsableCharSelectRequest( null ) );
		
		// 그다음 아레나 Owner의 데이터 받아오고..
		WebServerModule.instance.Request( new OwnerArenaDataRequest( base.gameObject, OnCompleteOwnerArenaData ) );
	}
	
	void OnRequestFailed()
	{
		if( FindObjectManager.instance != null )
		{
			BlackScene.instance.SetFadeOut( null, 0.3F );
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(1964), base.gameObject, MsgBoxType.MSG_SHADOW_OK, 
		                                                                 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
		}
	}
	
	void OnMsgOk()
	{
		OnClose();
	}
	
	void OnClose()
	{
		// While the matching window is active, closing sends a cancel to it instead of hiding the
		// arena.
		if( _objectArenaMatchingWindow != null 
		   && _objectArenaMatchingWindow.activeInHierarchy == true )
		{
			_objectArenaMatchingWindow.SendMessage( "OnClickCancelMaching" );
		}
		else
		{
			base.gameObject.SetActive( false );
		}
	}
	
	IEnumerator AfterApplicationPause()
	{
		// Waits one frame after resume before closing the shop and refreshing the lobby parts.
		yield return null;
		
		if( _objectShopWindow.activeInHierarchy == true )
		{
			_objectShopWindow.SendMessage("OnClose");
		}
		
		ShowArenaMode();
	}
	
	void OnCompleteOwnerArenaData()
	{
		// The lookup happens only while the field is null. If FindObjectManager is missing, the
		// field stays null and OnClose hides the window directly.
		if (_objectArenaMatchingWindow == null)
		{
			if( FindObjectManager.instance != null )
			{
				_objectArenaMatchingWindow = FindObjectManager.instance.GetObject("ArenaMatchingWindow");
			}
		}
		
		StartEnterProcess();
	}

	void StartEnterProcess()
	{
		ShowArenaMode();
		SetPhaseInfoList();

		// ShowReward runs only from the fade callback, so reward windows open after the lobby
		// parts have been filled.
		BlackScene.instance.SetFadeOut(OnCompleteBlackSceneFadeIn, 0.3F);

	}
	
	void OnCompleteBlackSceneFadeIn()
	{
		ShowReward();
	}
	
	void ShowArenaMode()
	{
		SetNpcText();
		
		_objectNpcContain.SendMessage( "SetNpc" );
		_objectUsableCharContain.SendMessage( "SetData" );
		_objectRewardInfoContain.SendMessage( "SetInfo" );
		_objectCheerResultButton.SendMessage( "SetIssue" );
	}
	
	void SetNpcText()
	{
		string _text = string.Empty;
		if( ArenaTournamentManager.GetOpenState() == ArenaTournamentOpenState.ATOS_ENTRY_WEEK )
		{
			_text = LocalTextData.GetLocalText(1891);
		}
		else
		{
			// Outside the tournament entry week, the help text depends on whether matching is
			// allowed. The check is made here with false, while the click handlers pass true.
			_text = ArenaManager.IsAbleMatching(false) == false ? 
				ArenaBattleInfoData.Info._registerBeforeNpcHelpText : ArenaBattleInfoData.Info._registerAfterNpcHelpText;
		}
		_objectNpcContain.SendMessage( "SetHelpText", _text );
	}
	
	void SetPhaseInfoList()
	{
		_objectPhaseItemList.SendMessage("Initialize");
		// Started by name, so StopAllCoroutines on resume or disable also cancels it.
		StartCoroutine("DelaySetMatchingButton");
	}
	
	IEnumerator DelaySetMatchingButton()
	{
		// 일부 디바이스의 경우 Widget들의 width, height를 정상적으로 받지 못하는 경우가 있다.
		// 딱 한 프레임이면 정상적으로 Widget의 width, height를 얻을 수 있기에 1프레임 지연처리 해준다.		
		yield return null;
		
		_objectMatchingButton.SendMessage("SetButton");
	}
	
	void CheckRankingSeason()
	{
		// An unclaimed week reward is taken first; the week result window sends ArenaNewSeasonCheck when it closes.
		if( ArenaManager.GetWeekRewardAcquire() != (int)EArenaWeekReward.COMPLETE )
		{
			// Cleared before the request so that OnCompleteWeekReward counts only goods gathered
			// for this request.
			_rewardGoodsList.Clear();
			WebServerModule.instance.Request( new OwnerArenaWeekRankingRewardRequest( base.gameObject, OnCompleteWeekReward ) );
			return;
		}
		
		// Reached only once the week reward is complete. A new season shows a notice and reloads
		// phase info; the ranking icon is updated either way.
		if( ArenaManager.IsNewSeason() == true )
		{
			if( FindObjectManager.instance != null )
			{
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(1851), null, MsgBoxType.MSG_SHADOW_OK, 
			                                                             0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
			}
			
			WebServerModule.instance.Request( new ArenaPhaseInfoRequest( null ) );
		}
		
		_objectRankingButton.SendMessage( "SetIcon", ArenaManager.IsNewPhaseRanking() );
	}
	
	void SetWeekRewardGoodsList( List<RandomGoodsBasic> _goodsList )
	{
		// Replaces the list object itself. The same instance is then handed to the week result
		// window, which removes entries from it.
		_rewardGoodsList = _goodsList;
	}
	
	void OnCompleteWeekReward()
	{
		// With no goods, the week result window is skipped and the season check runs again.
		if( _rewardGoodsList.Count > 0 )
		{
			_objectWeekResultWindow.SetActive( true );
			_objectWeekResultWindow.SendMessage( "SetWeekResult", _rewardGoodsList );
		}
		else
		{
			CheckRankingSeason();
		}
	}
	
	void ArenaNewSeasonCheck()
	{
		CheckRankingSeason();
	}
	
	void ShowReward()
	{
		// Tournament cheer rewards are handled before any week reward or season check.
		if( ArenaTournamentManager.IsExistTournamentCheerHitReward == true  )
		{
			_rewardGoodsList.Clear();
			WebServerModule.instance.Request( new ArenaTournamentCheerRewardRequest( 
				(int)ArenaTournamentGroupRound.ATGR_WEEK, base.gameObject, OnCompleteGetRewardRequest ) );
		}
		else
		{
			CheckRankingSeason();
		}
	}
	
	void SetRewardGoods( RandomGoodsBasic _basic )
	{
		_rewardGoodsList.Add( _basic );
	}
	
	void OnCompleteGetRewardRequest()
	{
		if( _rewardGoodsList.Count > 0 )
		{
			_objectTournamentCheerGetReward.SetActive( true );
			// The reward window is given this object as its event target along with the shared
			// list.
			_objectTournamentCheerGetReward.SendMessage( "SetEventTrigger", base.gameObject );
			_objectTournamentCheerGetReward.SendMessage( "SetRewardList", _rewardGoodsList );
		}
		else
		{
			CheckRankingSeason();
		}
	}
	
	void ShowRewardViewer()
	{
		if( _rewardGoodsList.Count > 0 )
		{
			// Shows the first reward. The viewer is built with this object and
			// "OnCloseRewardViewer", which shows the next entry the same way until the list is
			// empty, then runs the season check.
			CreateViewer( _rewardGoodsList[0] );
		}
		else
		{
			CheckRankingSeason();
		}
	}
	
	void CreateViewer( RandomGoodsBasic _rewardBasic )
	{
		// The entry is removed before the viewer opens, so when the viewer closes the count
		// already reflects only the rewards still to show.
		_rewardGoodsList.Remove( _rewardBasic );
		
		if( FindObjectManager.instance != null )
		{
			FindObjectManager.instance.SetViewer( new ViewerCardInfo( _rewardBasic._type, _rewardBasic._code, _rewardBasic._count, 
		                                                             0, 0, null, base.gameObject,
		                                                             "OnCloseRewardViewer", true, 0 ) );
		}
	}
	
	void OnCloseRewardViewer()
	{
		if( _rewardGoodsList.Count > 0 )
		{
			CreateViewer( _rewardGoodsList[0] );
		}
		else
		{
			CheckRankingSeason();
		}
	}
}
