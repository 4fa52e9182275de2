/*
 * Switches the guild war lobby window between a lobby state and a defence deck-setting state,
 * driving a deck batch object through SendMessage. OnEnable starts in the lobby state, hides the
 * deck-setting panel, loads the defence play data and activates the deck batch object with this
 * object as its event trigger. Entering deck setting hides the lobby, moves the camera and shows
 * the new panel through SetWindow 0.3 seconds later. Returning to the lobby asks for confirmation
 * when the deck has changed, then hides the deck panel and moves the camera back, and
 * OnCompleteHideProcess shows the lobby 0.2 seconds after that.
 */
using System.Collections;
using UnityEngine;
public class GuildBattleLobbyStateChanger : MonoBehaviour
{
  /// <summary>
  /// Guild battle lobby window state type
  /// 길드전 로비랑 방어팀 정리 하는 win type
  /// </summary>
	private enum GuildBattleLobbyWindowStateType {
		GBLWST_LOBBY,
		GBLWST_DECK_SETTING
	}

  /// <summary>
  /// Back button setter
  /// 백버튼 셋팅
  /// </summary>
	public GameObject _objectBackButtonSetter;
  /// <summary>
  /// 로비
  /// </summary>
	public GameObject _objLobby;
  /// <summary>
  /// 방어팀 win
  /// </summary>
	public GameObject _objDeckSetting;
  /// <summary>
  /// 터치 포커스
  /// </summary>
	public GameObject _objectFocusObject;
  /// <summary>
  /// Object deck batch
  /// </summary>
	public GameObject _objectDeckBatchManager;
  /// <summary>
  /// Cam move data
  /// </summary>
  public DeckBatchCamMoveData _camModeData;
  /// <summary>
  /// 상태
  /// </summary>
	GuildBattleLobbyWindowStateType _windowState;

	Vector3 _tutorialButtonPos;

  /// <summary>
  /// Set by OnApplicationQuit so that OnDisable leaves the deck batch object alone while the
  /// application is quitting.
  /// </summary>
  bool _applicationQuit = false;

  void OnApplicationQuit()
  {
    _applicationQuit = true;
  }

  void OnEnable()
  {

    _windowState = GuildBattleLobbyWindowStateType.GBLWST_LOBBY;
    _objDeckSetting.SendMessage("Hide");
    BattlePlayManager.SetPlayDataByGuildWarsDefence();
    BattlePlayManager.SetBattleModeType( BattleModeType.BATTLE_MODE_GUILDWAR_LOBBY , true );
    _objectDeckBatchManager.SetActive( true );
    // Registering this object as the event trigger is what lets messages such as
    // OnCompleteBatchCreatePlayData come back to this component.
    _objectDeckBatchManager.SendMessage("SetEventTrigger", gameObject);
  }

  /// <summary>
  /// Does the same camera, check-stop and hide steps that ChangeGuildLobby ends with, so the deck
  /// batch returns to its lobby look.
  /// </summary>
  void OnCompleteBatchCreatePlayData()
  {
    _objectDeckBatchManager.SendMessage( "MoveNormal" , _camModeData );
    _objectDeckBatchManager.SendMessage( "StopDeckChangeCheckProcess" );
    _objectDeckBatchManager.SendMessage("SendFunctionExtendDeckBatchWindow", "LeaveDeckBatchToHide");
  }
  /// <summary>
  /// 로비 종료시 deckbatch 셋팅
  /// </summary>
	void OnDisable()
  {

    if(_applicationQuit)
    {
      return;
    }
    
    // When IsNotChangeLevel is true, the deck batch object is left active.
    if( LoadingManager.IsNotChangeLevel() ) return;

    if (_objectDeckBatchManager != null)
    {
      _objectDeckBatchManager.SetActive(false);
    }
  }

  /// <summary>
  /// 길드 딱 첨 셋팅
  /// </summary>
  void SetWindow()
  {
    _objectFocusObject.SetActive(false);

    if (_windowState == GuildBattleLobbyWindowStateType.GBLWST_LOBBY)
    {
      base.gameObject.SendMessage("CheckMemberIsDeckInfo");
      _objLobby.SendMessage("Show");
      _objectDeckBatchManager.SetActive(true);
      _objectDeckBatchManager.SendMessage("SetDeckBatchType", (int)DeckBatchType.DBT_GUILDWAR);
      _objectDeckBatchManager.SendMessage("SetBattleMap", BattlePlayBasic.BattleMapType.GUILD_WAR);
      // The focus object was hidden at the start of this method and is shown again only when the
      // guild war deck has zero characters.
      if (CharDeckManager.GetGuildwarDeckCharCount() == 0)
      {
        _objectFocusObject.SetActive(true);
      }
      GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeGuildwarLobby);
    }
    else if (_windowState == GuildBattleLobbyWindowStateType.GBLWST_DECK_SETTING)
    {
      _objDeckSetting.SendMessage("Show");
      _objectDeckBatchManager.SetActive(true);
      _objectDeckBatchManager.SendMessage("StartDeckChangeCheckProcess");
      _objectDeckBatchManager.SendMessage("SendFunctionExtendDeckBatchWindow", "SetBattleReadyStart");
      _objectDeckBatchManager.SendMessage("SetDeckBatchType", (int)DeckBatchType.DBT_GUILDWAR);
      _objectDeckBatchManager.SendMessage("SetBattleMap", BattlePlayBasic.BattleMapType.GUILD_WAR);
      GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeGuildwarDeckSetting);
    }
  }

  /// <summary>
  /// 길드 딱 정리
  /// </summary>
	public void OnClickGuildWarDefenceDeck()
  {
    // Already in deck setting, so a repeated click does not restart the transition.
    if (_windowState == GuildBattleLobbyWindowStateType.GBLWST_DECK_SETTING)
    {
      return;
    }

    BackButtonManager.SetBattleReadyExtendWindowButtonBlock(false);
    
    _objectBackButtonSetter.SendMessage( "HideMainfo" );

    BattlePlayManager.SetBattleModeType( BattleModeType.BATTLE_MODE_GUILDWAR_DECKSETTING , true );
    
    // The state must change before HideProcess, which picks what to hide from the current state;
    // here that is the lobby.
    _windowState = GuildBattleLobbyWindowStateType.GBLWST_DECK_SETTING;
    HideProcess();

    _objectDeckBatchManager.SetActive(true);

    _objectDeckBatchManager.SendMessage("MoveDeckSetting", _camModeData);
    // The coroutine is started by name and gets 0.3 as its delay, so SetWindow runs after the
    // camera move has begun.
    StartCoroutine("DelaySetWindow", 0.3f);
  }

  void HideProcess()
  {
    if (_windowState == GuildBattleLobbyWindowStateType.GBLWST_DECK_SETTING)
    {
      _objLobby.SendMessage("Hide");
    }
    else
    {
      _objDeckSetting.SendMessage("Hide");
    }
  }

  IEnumerator DelaySetWindow(float _sec)
  {
    yield return new WaitForSeconds(_sec);
    SetWindow();
  }

  /// <summary>
  /// 로비로 이동
  /// </summary>
	public void OnClickGuildLobby()
  {
    // With unsaved deck changes a yes/no box opens with this object as its target, and nothing
    // else happens here; the confirmation arrives later in OnMsgOk.
    if (CharDeckManager.IsDeckChange())
    {
      if (FindObjectManager.instance != null) 
      {
        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2326), gameObject, MsgBoxType.MSG_YESNO, 0, 2330, 2331));
      }

      return;
    }

    ChangeGuildLobby();
  }

  /// <summary>
  /// Acts only in guild deck setting mode: it reloads the defence play data, compares the guild war
  /// deck against it, refreshes the deck batch if active, then goes back to the lobby.
  /// </summary>
  void OnMsgOk()
  {
    if (BattlePlayManager.IsGuildDeckSetting())
    {
      BattlePlayManager.SetPlayDataByGuildWarsDefence();
      CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetGuildwarDeck(), BattlePlayManager.GetOwnerPlayData());

      if (_objectDeckBatchManager.activeInHierarchy)
      {
        _objectDeckBatchManager.SendMessage("SetPlayData");
      }

      ChangeGuildLobby();
    }
  }


  void ChangeGuildLobby()
  {
    if (_windowState == GuildBattleLobbyWindowStateType.GBLWST_LOBBY)
    {
      return;
    }

    // The back button block is turned on here and turned off again when deck setting is entered.
    BackButtonManager.SetBattleReadyExtendWindowButtonBlock(true);

    _objectBackButtonSetter.SendMessage("ChangeBackgroundType", BackgroundType.BG_GUILDWARS);
    BattlePlayManager.SetBattleModeType( BattleModeType.BATTLE_MODE_GUILDWAR_LOBBY, true );
    
    _windowState = GuildBattleLobbyWindowStateType.GBLWST_LOBBY;
    HideProcess();

    _objectDeckBatchManager.SetActive(true);
    _objectDeckBatchManager.SendMessage("MoveNormal", _camModeData);
    _objectDeckBatchManager.SendMessage("StopDeckChangeCheckProcess");
    _objectDeckBatchManager.SendMessage("SendFunctionExtendDeckBatchWindow", "LeaveDeckBatchToHide");
  }

  /// <summary>
  /// The lobby is shown only through this path: in lobby state a finished hide schedules SetWindow
  /// after 0.2 seconds, while in deck setting it does nothing.
  /// </summary>
  void OnCompleteHideProcess()
  {
    if (_windowState == GuildBattleLobbyWindowStateType.GBLWST_LOBBY)
    {
      StartCoroutine("DelaySetWindow", 0.2f);
    }
  }
}
