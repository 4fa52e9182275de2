/*
 * Shown when the arena opponent gives up: enabling it plays a sound, disables the arena widget,
 * tells the result manager the game ended this way and sets the message, then waits
 * _inActiveSeconds. After the wait it sends the give-up clear request for the current arena mode,
 * and the completion callback requests the give-up reward and hides the window; observer mode
 * skips the server and finishes locally.
 */
using UnityEngine;
using System.Collections;

public class ArenaEnemyGiveUpWindow : MonoBehaviour {
    public GameObject _objectGameWidgetArena;
    public GameObject _objectGameResultManager;

    public GameObject _objectMessage;
    
    public Color _colorMessageDetachTop;
    public Color _colorMessageDetachBottom;
    
    public float _inActiveSeconds;
    
    void OnEnable() {
        GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._battleArenaEnemyGiveUp);
        
        _objectGameWidgetArena.SendMessage("DisableUI");
        _objectGameResultManager.SendMessage("SetBattleReadyState", BattleReadyState.BRS_BATTLE_START);
        _objectGameResultManager.SendMessage("GameEndArenaEnemyGiveUp");
        
        SetMessage();
        StartCoroutine("InActiveProcess", _inActiveSeconds);
    }

    void SetMessage() {
        if(BattlePlayManager.IsArenaTournamentObserverMode()) {
            // Detach type 1 or 2 puts the blue or red user's ID in place of "@" in the same text;
            // type 3 and any other value each use their own fixed text.
            int detachType = ArenaObserverManager.DetachInfoType;
            if(detachType == 3)
                _objectMessage.SendMessage("SetText", LocalTextData.GetLocalText(725));
            else if(detachType == 1)
                _objectMessage.SendMessage("SetText", LocalTextData.GetLocalText(724).Replace("@", ArenaObserverManager.BlueUserInfo.UserID));
            else if(detachType == 2)
                _objectMessage.SendMessage("SetText", LocalTextData.GetLocalText(724).Replace("@", ArenaObserverManager.RedUserInfo.UserID));
            else
                _objectMessage.SendMessage("SetText", LocalTextData.GetLocalText(1874));
        }
        else {
            _objectMessage.SendMessage("SetText", LocalTextData.GetLocalText(1874));
        }
    }

    IEnumerator InActiveProcess(float _seconds) {
        yield return new WaitForSeconds(_seconds);
        EnemyGiveUpClearRequest();
    }

    /// <summary>
    /// Modes are tested in this order; if none match, no request is made and the window stays open.
    /// </summary>
    void EnemyGiveUpClearRequest() {
        if (BattlePlayManager.IsArenaBattleMode()) {
            WebServerModule.instance.Request(
                new ArenaGiveUpNoneBattleClearRequest(_objectGameResultManager, OnCompleteEnemyGiveUpNoneBattleClear));
        }
        else if (BattlePlayManager.IsArenaFriendlyMode()) {
            WebServerModule.instance.Request(
                new ArenaFriendlyGiveUpNoneBattleClearRequest(_objectGameResultManager, OnCompleteEnemyGiveUpNoneBattleClear));
        }
        else if (BattlePlayManager.IsArenaTournamentMode()) {
            WebServerModule.instance.Request(
                new ArenaTournamentGiveUpNoneBattleClearRequest(_objectGameResultManager, OnCompleteEnemyGiveUpNoneBattleClear));
        }
        else if (BattlePlayManager.IsArenaTournamentObserverMode()) {
            OnObserverEnd();
        }
    }

    void OnCompleteEnemyGiveUpNoneBattleClear() {
        _objectGameResultManager.SendMessage("ArenaEnemyGiveUpResultReward");
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Observer finish: records a blue win, clears both teams' battle character lists and zeroes
    /// the currency before the same reward step the server path uses.
    /// </summary>
    void OnObserverEnd() {
        _objectGameResultManager.SendMessage("SetResultType", ResultType.RESULT_BLUE_WIN);      
        BattlePlayManager.GetOwnerPlayData().InitBattleCharList();
        BattlePlayManager.GetEnemyPlayData().InitBattleCharList();
        BattlePlayManager.ResultData.SetCurrency(0, 0, 0, 0, 0);
        
        _objectGameResultManager.SendMessage("ArenaEnemyGiveUpResultReward");
        gameObject.SetActive(false);
    }
}
