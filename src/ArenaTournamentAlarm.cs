/*
 * Shows the arena tournament match-ready alarm to tournament players. A loop runs every frame,
 * checks whether the alarm may show, and when a match is ready plays a sound, shows a large
 * countdown for a fixed time, then a small one. The alarm is hidden by moving it far to the right
 * and shown again by restoring its starting position. _isShowAlarm stops repeats until
 * ReAlarmCount clears it after the configured interval, or until the alarm is blocked. Pausing
 * stops every coroutine and resuming restarts the loop; the button either moves to the tournament
 * screen or, in level 7, asks before loading level 6.
 */
using System.Collections;
using UnityEngine;

public class ArenaTournamentAlarm : MonoBehaviour
{
    public GameObject _objectUiMoveController = null;
    public GameObject _objectLargeAlarmTimer = null;
    public GameObject _objectSmallAlarmTimer = null;

    public float _largeAlarmSeconds;

    /// <summary>
    /// While any of these objects is active in the hierarchy the alarm stays hidden; see
    /// IsActiveCheck.
    /// </summary>
    public GameObject[] _objectCheckActiveArray = null;

    /// <summary>
    /// Set when an alarm cycle starts and cleared by ReAlarmCount, by a blocked frame or by resume,
    /// so one ready match shows the alarm once per repeat interval.
    /// </summary>
    private bool _isShowAlarm = false;

    private Vector3 _alarmPosition = Vector3.zero;

    private Transform _transform = null;

    //---------------------------------------------------
    void Awake()
    {
        _transform = gameObject.transform;
        // Saved so Process can bring the alarm back after parking it at x = 10000.
        _alarmPosition = _transform.localPosition;
    }

    //---------------------------------------------------	
    public void OnClickMoveTournament()
    {
        // Clicks are ignored while a level change is in progress.
        if (LoadingManager.IsNotChangeLevel() == true)
        {
            return;
        }

        if (LoadingManager.GetLoadLevel() == 7 && FindObjectManager.instance)
        {
            // In level 7 a yes/no box targeting this object is shown instead of moving directly.
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(481), gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2170, 1693));
            return;
        }

        _objectUiMoveController.SendMessage("SelectTarget", new UIMoveControllerBasic(43, 0, 0, null, string.Empty));
    }

	private void OnMsgOk()
    {
		// The lobby's default window is set before the fade, so it is already in place when level
		// 6 loads.
		LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_ARENA_TOURNAMENT);
        BlackScene.instance.SetFadeIn(LoadLobbyScene);
    }

    private void LoadLobbyScene()
    {
        UIDisableManager.SetLobbyMoveInitionliaze();
        LoadingManager.LoadLevelAsync(6, string.Empty);
    }

    //---------------------------------------------------
    void OnEnable()
    {
        StartCoroutine("Process");
    }

    //---------------------------------------------------
    void OnApplicationPause(bool pause)
    {
        if(pause == true)
        {
            StopAllCoroutines();
        }
        else
        {
            // Cleared on resume so a ready match shows the alarm again right after the pause.
            _isShowAlarm = false;
            StartCoroutine("Process");
        }
    }

    //---------------------------------------------------
    private IEnumerator Process()
    {       
        // Non-players never see either timer and the loop never starts.
        if (ArenaTournamentManager.ArenaTournamentInfo.IsTournamentPlayer() == false)
        {	       
            _objectLargeAlarmTimer.SetActive(false);
            _objectSmallAlarmTimer.SetActive(false);
            yield break;   
        }

        // Waits out any level change before the per-frame checks begin.
        while (LoadingManager.IsNotChangeLevel() == true)
        {          
            yield return null;
        }

        while (true)
        {
            if (IsActiveCheck() == true)
            {
                if (_isShowAlarm == false && ArenaTournamentManager.IsPossibleMatchReady() == true)
                {
                    // Any earlier cycle is stopped first, so large alarms and repeat timers do not
                    // stack.
                    StopCoroutine("ProcessLargeAlarm");
                    StopCoroutine("ReAlarmCount");

                    _isShowAlarm = true;

                    _transform.localPosition = _alarmPosition;

                    int _seconds = ArenaTournamentManager.ArenaTournamentInfo.EndRemainSeconds;

                    // With no time left nothing starts, and _isShowAlarm stays true until the
                    // alarm is blocked or the app resumes.
                    if (_seconds > 0)
                    {
                        StartCoroutine("ProcessLargeAlarm", _seconds);
                        StartCoroutine("ReAlarmCount");
                    }
                }
            }
            else
            {
                _isShowAlarm = false;
                // Moving it keeps this object active; deactivating it would stop its coroutines,
                // including this loop.
                _transform.localPosition = new Vector3(10000.0f, 0.0f);
            }

            yield return null;
        }
    }

    //---------------------------------------------------
    private IEnumerator ReAlarmCount()
    {
        // Once the configured repeat interval passes, the next frame of Process may show the alarm
        // again.
        yield return new WaitForSeconds((float)ArenaTournamentData.GetArenaTournamentBasicList()._alarmRepeatSecond);

        _isShowAlarm = false;
    }

    //---------------------------------------------------
    private IEnumerator ProcessLargeAlarm(int _seconds)
    {
        GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaTournamentAlarm);
        
        _objectSmallAlarmTimer.SetActive(false);
        _objectLargeAlarmTimer.SetActive(true);

        _objectLargeAlarmTimer.SendMessage("SetTimer", _seconds);
        _objectLargeAlarmTimer.SendMessage("SetShow", 0.0f);
	
	    yield return new WaitForSeconds(_largeAlarmSeconds);
		
	    _objectLargeAlarmTimer.SendMessage("SetHide");

        ShowSmallAlarm();
    }

    //---------------------------------------------------
    private void ShowSmallAlarm()
    {
        // Re-reads the remaining time, since _largeAlarmSeconds have passed since the large timer
        // started.
        int _seconds = ArenaTournamentManager.ArenaTournamentInfo.GetEndRemainSeconds();

        if (_seconds > 0)
        {
            _objectSmallAlarmTimer.SetActive(true);
            _objectSmallAlarmTimer.SendMessage("SetTimer", _seconds);
            _objectSmallAlarmTimer.SendMessage("SetShow", 0.0f);
        }
    }

    //---------------------------------------------------
    private bool IsActiveCheck()
    {
        // An empty array blocks nothing and leaves the decision to the tournament manager.
        for (int i = 0, maxValue = _objectCheckActiveArray.Length; i < maxValue; ++i)
        {
            if (_objectCheckActiveArray[i].activeInHierarchy == true)
            {
                return false;
            }
        }

        return ArenaTournamentManager.IsPossibleAlarmMessage;
    }
}
