/*
 * Shows a territory object's looting panel and starts a looting battle from it. SetInfo arrives by
 * message and stores the TerritoryInvenBasic. It switches the possible and impossible widgets by
 * the possible looting count and restarts a one-second countdown that writes the remaining time to
 * a label. OnClickEnter checks the daily clear count and the looting count, stores a sampled
 * reward count on the inventory object and sends an enter request. Its callback then either
 * reports a zero reward and refreshes the tile, or sets up BattlePlayManager and fades into the
 * battle scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TerritorialObjectInfoLooting : MonoBehaviour
{
    public GameObject _objectExpansion = null;
    public GameObject _objectPossible = null;
    public GameObject _objectImpossible = null;
    public GameObject _objectCompleteTime = null;
    public GameObject _objectInfo = null;
    public GameObject _objectStarRewardInfo = null;
    public GameObject _objectEnterButton = null;

    TerritoryInvenBasic _territoryInvenBasic = null;

    public void OnClickEnter()
    {
        // OnClickEnter does nothing until SetInfo has stored an inventory object.
        if (_territoryInvenBasic == null)
            return;

        // Both count guards are inside this check, so when no FindObjectManager instance exists
        // they are skipped and the request is sent directly.
        if (FindObjectManager.instance)
        {
            // A clear count of zero or below shows a message and sends no request; the looting
            // count below follows the same rule.
            int cectearCount = UserDataManager.DailyData.GetTerritoryClearCount();
            if(cectearCount <= 0)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2631), null, MsgBoxType.MSG_SHADOW_OK));
                return;
            }

            int lootingCount = TerritorialData.GetPossibleLootingCount(_territoryInvenBasic, 3);
            if(lootingCount <= 0)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2635), null, MsgBoxType.MSG_SHADOW_OK));
                return;
            }
        }

        // The sampled count is written onto the inventory object before the request, so
        // OnCompleteEnter can read it back through GetRewardLootingCount once the server answers.
        int rewardSampling = TerritorialData.GetRewardResourceSampling(_territoryInvenBasic, true);
        _territoryInvenBasic.SetRewardLootingCount(rewardSampling);

        WebServerModule.instance.Request(new TerritoryBattleEnterRequest(_objectExpansion, _territoryInvenBasic.GetObjectIndex(), OnCompleteEnter));
    }

    // 터전 배틀 전투 시작
    void OnCompleteEnter()
    {
        // The panel hides on every completion, and that disable runs OnDisable, which stops the
        // countdown coroutine.
        gameObject.SetActive(false);

        // A stored reward count of zero starts no battle: a message is shown, the object info is
        // requested again, and OnCompleteRefreshObjectInfo then tells the expansion object to
        // redraw its tile.
        if(_territoryInvenBasic.GetRewardLootingCount() == 0)
        {
            if (FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2703), null, MsgBoxType.MSG_SHADOW_OK));
            }
            WebServerModule.instance.Request(new TerritoryObjectInfoRequest(_territoryInvenBasic.GetObjectIndex(), TerritorialManager.CurrentOwnerIndex, OnCompleteRefreshObjectInfo));
            return;
        }

        // All battle settings (map, simulation seconds, mode, play data) are set before
        // StartBattle, and the scene load waits for the fade-in to finish through
        // LoadBattleViewScene.
        BattlePlayManager.SetBackgroundMapIndex(_territoryInvenBasic.GetObjectBasic()._battleMapIndex);
        BattlePlayManager.SetSimulationSeconds(0);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_TERRITORIAL_EXPANSION, true);
        BattlePlayManager.SetPlayDataByTerritorialExpansion(_territoryInvenBasic);

        BattlePlayManager.StartBattle();

        BlackScene.instance.SetFadeIn(LoadBattleViewScene);
    }

    // 채굴 이후 오브젝트 정보 갱신
    void OnCompleteRefreshObjectInfo()
    {
        _objectExpansion.SendMessage("RefreshTerritorialTile");
    }

    // 채굴러 진입
    void LoadBattleViewScene()
    {
        // The UI map path comes from the background map index set in OnCompleteEnter, so this only
        // works after that setup has run.
        LoadingManager.LoadLevelAsync(7, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
    }

    // 외부 오픈 시 정보 세팅
    void SetInfo(TerritoryInvenBasic _invenBasic)
    {
        // A null argument keeps the previous inventory object and leaves the running countdown
        // untouched.
        if (_invenBasic == null)
            return;

        _territoryInvenBasic = _invenBasic;

        int lootingCount = TerritorialData.GetPossibleLootingCount(_territoryInvenBasic, 3);
        SetLootingPossibleInfo(lootingCount);

        // The countdown is stopped by name first, so calling SetInfo again while the panel is open
        // leaves only one countdown running.
        StopCoroutine("ProcessExtractionTime");
        StartCoroutine("ProcessExtractionTime", _territoryInvenBasic.GetCompleteSeconds());
    }

    #region - Looting Possible Infomation -
    void SetLootingPossibleInfo(int _rewardCount)
    {
        // Exactly one of the possible and impossible widgets is active, and the info text and the
        // enter button colour use the same count > 0 test.
        _objectPossible.SetActive(_rewardCount > 0);
        _objectImpossible.SetActive(_rewardCount <= 0);

        int localID = (_rewardCount <= 0) ? 2625 : 2624;
        _objectInfo.SendMessage("SetText", LocalTextData.GetLocalText(localID));
        SetEnterButton(_rewardCount > 0);

        UpdateLootingCount();
    }

    void SetEnterButton(bool _isEnter)
    {
        // This only changes the button's colour; OnClickEnter still checks the counts on its own.
        _objectEnterButton.SendMessage("SetWidgetColor", _isEnter);
    }

    void UpdateLootingCount()
    {
        // The star reward widget gets the whole inventory object, not the count passed to
        // SetLootingPossibleInfo.
        _objectStarRewardInfo.SendMessage("SetInfo", _territoryInvenBasic);
    }

    #endregion

    #region - Looting Complete Time -
    IEnumerator ProcessExtractionTime(int _completeSeconds)
    {
        // Zero or negative seconds show the finished text at once and end the coroutine.
        if(_completeSeconds <= 0)
        {
            _objectCompleteTime.SendMessage("SetText", LocalTextData.GetLocalText(12305));
            yield break;
        }

        // Integer division splits the total into hours, minutes and seconds; for example, 3725
        // seconds gives 1 hour, 2 minutes and 5 seconds.
        int _remainHour = Mathf.RoundToInt(_completeSeconds / 3600);
        int _remainMin = Mathf.RoundToInt((_completeSeconds / 60) % 60);
        int _remainSec = Mathf.RoundToInt(_completeSeconds % 60);

        System.Text.StringBuilder _sb = new System.Text.StringBuilder();

        while (true)
        {
            // The same builder is reused every tick; setting its length to zero clears it without
            // a new allocation.
            _sb.Length = 0;

            // The label shows the largest nonzero unit and every unit below it: 1:02:05 shows all
            // three, 0:02:05 drops the hours, and 0:00:00 writes only the suffix text.
            if (_remainHour > 0)
            {
                _sb.Append(_remainHour)
                    .Append(LocalTextData.GetLocalText(10))
                    .Append(_remainMin)
                    .Append(LocalTextData.GetLocalText(9))
                    .Append(_remainSec)
                    .Append(LocalTextData.GetLocalText(8));
            }
            else if (_remainMin > 0)
            {
                _sb.Append(_remainMin)
                    .Append(LocalTextData.GetLocalText(9))
                    .Append(_remainSec)
                    .Append(LocalTextData.GetLocalText(8));
            }
            else if (_remainSec > 0)
            {
                _sb.Append(_remainSec)
                    .Append(LocalTextData.GetLocalText(8));
            }

            _sb.Append(" ").Append(LocalTextData.GetLocalText(333));

            _objectCompleteTime.SendMessage("SetText", _sb.ToString());

            yield return new WaitForSeconds(1f);

            // Counting down borrows like a clock: from 1:00:00 the seconds go to -1 and become 59,
            // the minutes do the same, and the hours drop to 0, giving 0:59:59. The loop ends only
            // when the hours fall below zero, which is one tick after 0:00:00 has been shown.
            _remainSec -= 1;
            if(_remainSec < 0)
            {
                _remainSec += 60;
                _remainMin -= 1;
                if(_remainMin < 0)
                {
                    _remainMin += 60;
                    _remainHour -= 1;
                    if(_remainHour < 0)
                    {
                        break;
                    }
                }
            }
        }

        // When the countdown runs out, the same finished text as in the zero-seconds case replaces
        // the timer.
        _objectCompleteTime.SendMessage("SetText", LocalTextData.GetLocalText(12305));
    }

    void OnDisable()
    {
        StopCoroutine("ProcessExtractionTime");
    }

    /// <summary>
    /// On pause every coroutine on this component stops. On resume the countdown starts again from
    /// the value GetCompleteSeconds returns at that moment, not from the value it had when paused.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            StopAllCoroutines();
        }
        else
        {
            StartCoroutine("ProcessExtractionTime", _territoryInvenBasic.GetCompleteSeconds());
        }
    }
    #endregion
}
