/*
 * Drives a lobby's intro animation using four groups of transforms: top, left, right and bottom.
 * Start records each group's resting local positions, moves the groups away by per-group offsets,
 * and then starts Initialize. SetInPos, SetOutPos, BlindIn and BlindOut all read the recorded
 * positions by array index, so Start must fill them before any of these run. Initialize reads the
 * static LobbyDefaultWindow state. It then either plays the animated entry or snaps everything
 * into place and opens the requested window, after which it clears the request. StartBlindIn and
 * StartBlindOut stop every coroutine on this component before starting their slide, so only one
 * slide writes positions at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LobbyCreator : MonoBehaviour
{
    /// <summary>
    /// Objects that SetActiveObjectList switches on, only on the animated entry path and half a
    /// second before the slide-in starts; null entries are skipped.
    /// </summary>
    public GameObject[] _objectActiveList;

    /// <summary>
    /// Transforms that move together as the top group; each slot pairs by index with an entry in
    /// _topBlindScenePos, and every loop skips null slots.
    /// </summary>
    public Transform[] _transformTopBlind;

    /// <summary>
    /// Left group, handled the same way as the top group but offset by _leftStartPos.
    /// </summary>
    public Transform[] _transformLeftBlind;

    /// <summary>
    /// Right group, offset by _rightStartPos.
    /// </summary>
    public Transform[] _transformRightBlind;

    /// <summary>
    /// Bottom group, offset by _bottomStartPos.
    /// </summary>
    public Transform[] _transformBottomBlind;

    /// <summary>
    /// Added to each top transform's resting local position to get its hidden position; for
    /// example, a rest of (0, 300, 0) with this set to (0, 200, 0) puts the transform at (0, 500,
    /// 0) while hidden.
    /// </summary>
    public Vector3 _topStartPos;

    public Vector3 _leftStartPos;

    public Vector3 _rightStartPos;

    public Vector3 _bottomStartPos;

    /// <summary>
    /// Resting local positions captured in Start, one per array entry (a placeholder for null
    /// transforms); SetInPos and the coroutines index these by the array index.
    /// </summary>
    private List<Vector3> _topBlindScenePos = new List<Vector3>();

    private List<Vector3> _leftBlindScenePos = new List<Vector3>();

    private List<Vector3> _rightBlindScenePos = new List<Vector3>();

    private List<Vector3> _bottomBlindScenePos = new List<Vector3>();

    /// <summary>
    /// Windows indexed in Initialize by the LobbyWindowType value minus one, so value 1 maps to
    /// element 0; the array must be long enough for every window type that can be requested.
    /// </summary>
    public GameObject[] _objectMainWindowList;

    /// <summary>
    /// Must be assigned, because SetInPos reads activeSelf on it directly and sends it LobbyEnter
    /// only while it is active.
    /// </summary>
    public GameObject _objectMainInfo;

    /// <summary>
    /// Receives SelectTarget with the stored UIMoveControllerBasic after the lobby opens, on either
    /// path in Initialize.
    /// </summary>
    public GameObject _objectUiMoveController;



    #region MonoBehaviour Func
    /// <summary>
    /// Records the resting positions before anything moves the transforms, and this order matters
    /// because SetOutPos adds offsets to the stored values. A null or empty array leaves its list
    /// empty, which causes no harm because every later loop checks the same array before indexing.
    /// </summary>
    void Start()
    {
        int i = 0;
        int max = 0;

        if (_transformTopBlind != null && _transformTopBlind.Length > 0)
        {
            i = 0;
            max = _transformTopBlind.Length;
            for (; i < max; ++i)
            {
                // Null entries get a placeholder so the list index always matches the array index.
                if (_transformTopBlind[i] == null)
                {
                    _topBlindScenePos.Add(Vector3.zero);
                    continue;
                }

                _topBlindScenePos.Add(_transformTopBlind[i].localPosition);
            }
        }

        // Same capture for the left group; null slots get a zero placeholder here as well, so
        // indices stay aligned.
        if (_transformLeftBlind != null && _transformLeftBlind.Length > 0)
        {
            i = 0;
            max = _transformLeftBlind.Length;
            for (; i < max; ++i)
            {
                if (_transformLeftBlind[i] == null)
                {
                    _leftBlindScenePos.Add(Vector3.zero);
                    continue;
                }


                _leftBlindScenePos.Add(_transformLeftBlind[i].localPosition);
            }
        }

        if (_transformRightBlind != null && _transformRightBlind.Length > 0)
        {
            i = 0;
            max = _transformRightBlind.Length;
            for (; i < max; ++i)
            {
                if (_transformRightBlind[i] == null)
                {
                    _rightBlindScenePos.Add(Vector3.zero);
                    continue;
                }


                _rightBlindScenePos.Add(_transformRightBlind[i].localPosition);
            }
        }

        if (_transformBottomBlind != null && _transformBottomBlind.Length > 0)
        {
            i = 0;
            max = _transformBottomBlind.Length;
            for (; i < max; ++i)
            {
                if (_transformBottomBlind[i] == null)
                {
                    _bottomBlindScenePos.Add(Vector3.zero);
                    continue;
                }


                _bottomBlindScenePos.Add(_transformBottomBlind[i].localPosition);
            }
        }

        // Moves the groups to their hidden positions in the same frame the capture happens, so the
        // lobby never shows them at rest before the intro.
        SetOutPos();

        // Initialize waits one frame before reading the default window.
        StartCoroutine("Initialize");
    }

    /// <summary>
    /// Stops any slide or Initialize still in progress when the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnDiable()
    {
        StopAllCoroutines();
    }

    #endregion MonoBehaviour Func




    #region Initialize
    /// <summary>
    /// Switches on every non-null entry; a null array does nothing.
    /// </summary>
    void SetActiveObjectList()
    {
        if (_objectActiveList != null)
        {
            for (int i = 0, max = _objectActiveList.Length; i < max; ++i)
            {
                if (_objectActiveList[i] == null)
                    continue;

                _objectActiveList[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Snaps each non-null transform to its captured resting position. Both the end of BlindIn and
    /// the non-animated path of Initialize call this, so LobbyEnter is sent on both paths. It
    /// indexes the lists filled in Start by array position.
    /// </summary>
    void SetInPos()
    {
        int i = 0;
        int max = 0;

        if (_transformTopBlind != null && _transformTopBlind.Length > 0)
        {
            i = 0;
            max = _transformTopBlind.Length;
            for (; i < max; ++i)
            {
                if (_transformTopBlind[i] == null)
                    continue;

                _transformTopBlind[i].localPosition = _topBlindScenePos[i];
            }
        }

        if (_transformLeftBlind != null && _transformLeftBlind.Length > 0)
        {
            i = 0;
            max = _transformLeftBlind.Length;
            for (; i < max; ++i)
            {
                if (_transformLeftBlind[i] == null)
                    continue;


                _transformLeftBlind[i].localPosition = _leftBlindScenePos[i];
            }
        }

        if (_transformRightBlind != null && _transformRightBlind.Length > 0)
        {
            i = 0;
            max = _transformRightBlind.Length;
            for (; i < max; ++i)
            {
                if (_transformRightBlind[i] == null)
                    continue;


                _transformRightBlind[i].localPosition = _rightBlindScenePos[i];
            }
        }

        if (_transformBottomBlind != null && _transformBottomBlind.Length > 0)
        {
            i = 0;
            max = _transformBottomBlind.Length;
            for (; i < max; ++i)
            {
                if (_transformBottomBlind[i] == null)
                    continue;


                _transformBottomBlind[i].localPosition = _bottomBlindScenePos[i];
            }
        }

        // An inactive _objectMainInfo gets no LobbyEnter message at all.
        if (_objectMainInfo.activeSelf)
        {
            _objectMainInfo.SendMessage("LobbyEnter");
        }
    }

    /// <summary>
    /// Places each non-null transform at its resting position plus its group's offset, which is the
    /// point where BlindIn starts and BlindOut ends; unlike SetInPos, it sends no message.
    /// </summary>
    void SetOutPos()
    {
        int i = 0;
        int max = 0;

        if (_transformTopBlind != null && _transformTopBlind.Length > 0)
        {
            i = 0;
            max = _transformTopBlind.Length;
            for (; i < max; ++i)
            {
                if (_transformTopBlind[i] == null)
                    continue;

                _transformTopBlind[i].localPosition = _topBlindScenePos[i] + this._topStartPos;
            }
        }

        if (_transformLeftBlind != null && _transformLeftBlind.Length > 0)
        {
            i = 0;
            max = _transformLeftBlind.Length;
            for (; i < max; ++i)
            {
                if (_transformLeftBlind[i] == null)
                    continue;

                _transformLeftBlind[i].localPosition = _leftBlindScenePos[i] + this._leftStartPos;
            }
        }

        if (_transformRightBlind != null && _transformRightBlind.Length > 0)
        {
            i = 0;
            max = _transformRightBlind.Length;
            for (; i < max; ++i)
            {
                if (_transformRightBlind[i] == null)
                    continue;


                _transformRightBlind[i].localPosition = _rightBlindScenePos[i] + this._rightStartPos;
            }
        }

        if (_transformBottomBlind != null && _transformBottomBlind.Length > 0)
        {
            i = 0;
            max = _transformBottomBlind.Length;
            for (; i < max; ++i)
            {
                if (_transformBottomBlind[i] == null)
                    continue;

                _transformBottomBlind[i].localPosition = _bottomBlindScenePos[i] + this._bottomStartPos;
            }
        }
    }

    /// <summary>
    /// Linear blend from _startPos to _targetPos: a rate of 0 gives the start and a rate of 1 gives
    /// the target; for example, a start of (0, 500, 0), a target of (0, 300, 0) and a rate of 0.25
    /// give 500 - 200 * 0.25 = (0, 450, 0).
    /// </summary>
    void SetTransformPos(Transform _transform, Vector3 _startPos, Vector3 _targetPos, float _rate)
    {
        _transform.localPosition = _startPos - (_startPos - _targetPos) * _rate;
    }

    /// <summary>
    /// Stopping everything first means a BlindOut still running cannot keep writing positions
    /// alongside the new slide.
    /// </summary>
    void StartBlindIn()
    {
        StopAllCoroutines();
        StartCoroutine("BlindIn");
    }

    /// <summary>
    /// Counterpart of StartBlindIn, for the slide out.
    /// </summary>
    void StartBlindOut()
    {
        StopAllCoroutines();
        StartCoroutine("BlindOut");
    }


    #endregion Initialize



    #region Coroutine Process
    /// <summary>
    /// Moves every group from its hidden position to rest over 0.3 seconds, one step per frame. The
    /// rate 1 - cos(t / 0.3 * pi / 2) starts slowly and speeds up: at t = 0.15 s it is 1 - cos(pi /
    /// 4), about 0.29, so each transform has covered roughly 29% of its path.
    /// </summary>
    IEnumerator BlindIn()
    {
        int i = 0;
        int max = 0;

        float _currentTime = 0.0f;
        float _moveSec = 0.3f;

        while (true)
        {
            // Time is added before the check, so the very first frame already moves the
            // transforms, and a single long frame can finish the slide at once.
            _currentTime += Time.deltaTime;

            // Ending through SetInPos rather than the curve places every transform at its exact
            // rest position regardless of frame timing, and it also sends LobbyEnter.
            if (_currentTime >= _moveSec)
            {
                SetInPos();
                break;
            }

            float _rateValue = 1 - Mathf.Cos((_currentTime / _moveSec) * Mathf.PI / 2);

            if (_transformTopBlind != null && _transformTopBlind.Length > 0)
            {
                i = 0;
                max = _transformTopBlind.Length;
                for (; i < max; ++i)
                {
                    if (_transformTopBlind[i] == null)
                        continue;

                    SetTransformPos(_transformTopBlind[i], _topBlindScenePos[i] + this._topStartPos, _topBlindScenePos[i], _rateValue);
                }
            }

            if (_transformLeftBlind != null && _transformLeftBlind.Length > 0)
            {
                i = 0;
                max = _transformLeftBlind.Length;
                for (; i < max; ++i)
                {
                    if (_transformLeftBlind[i] == null)
                        continue;

                    SetTransformPos(_transformLeftBlind[i], _leftBlindScenePos[i] + this._leftStartPos, _leftBlindScenePos[i], _rateValue);
                }
            }

            if (_transformRightBlind != null && _transformRightBlind.Length > 0)
            {
                i = 0;
                max = _transformRightBlind.Length;
                for (; i < max; ++i)
                {
                    if (_transformRightBlind[i] == null)
                        continue;

                    SetTransformPos(_transformRightBlind[i], _rightBlindScenePos[i] + this._rightStartPos, _rightBlindScenePos[i], _rateValue);
                }
            }

            if (_transformBottomBlind != null && _transformBottomBlind.Length > 0)
            {
                i = 0;
                max = _transformBottomBlind.Length;
                for (; i < max; ++i)
                {
                    if (_transformBottomBlind[i] == null)
                        continue;

                    SetTransformPos(_transformBottomBlind[i], _bottomBlindScenePos[i] + this._bottomStartPos, _bottomBlindScenePos[i], _rateValue);
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Reverse of BlindIn: start and target are swapped, so on the same curve the groups leave
    /// their rest positions slowly and speed up, finishing exactly hidden through SetOutPos after
    /// 0.3 seconds.
    /// </summary>
    IEnumerator BlindOut()
    {
        int i = 0;
        int max = 0;

        float _currentTime = 0.0f;
        float _moveSec = 0.3f;

        while (true)
        {
            _currentTime += Time.deltaTime;

            if (_currentTime >= _moveSec)
            {
                SetOutPos();
                break;
            }

            float _rateValue = 1 - Mathf.Cos((_currentTime / _moveSec) * Mathf.PI / 2);

            if (_transformTopBlind != null && _transformTopBlind.Length > 0)
            {
                i = 0;
                max = _transformTopBlind.Length;
                for (; i < max; ++i)
                {
                    if (_transformTopBlind[i] == null)
                        continue;

                    SetTransformPos(_transformTopBlind[i], _topBlindScenePos[i], _topBlindScenePos[i] + this._topStartPos, _rateValue);
                }
            }

            if (_transformLeftBlind != null && _transformLeftBlind.Length > 0)
            {
                i = 0;
                max = _transformLeftBlind.Length;
                for (; i < max; ++i)
                {
                    if (_transformLeftBlind[i] == null)
                        continue;

                    SetTransformPos(_transformLeftBlind[i], _leftBlindScenePos[i], _leftBlindScenePos[i] + this._leftStartPos, _rateValue);
                }
            }

            if (_transformRightBlind != null && _transformRightBlind.Length > 0)
            {
                i = 0;
                max = _transformRightBlind.Length;
                for (; i < max; ++i)
                {
                    if (_transformRightBlind[i] == null)
                        continue;

                    SetTransformPos(_transformRightBlind[i], _rightBlindScenePos[i], _rightBlindScenePos[i] + this._rightStartPos, _rateValue);
                }
            }

            if (_transformBottomBlind != null && _transformBottomBlind.Length > 0)
            {
                i = 0;
                max = _transformBottomBlind.Length;
                for (; i < max; ++i)
                {
                    if (_transformBottomBlind[i] == null)
                        continue;

                    SetTransformPos(_transformBottomBlind[i], _bottomBlindScenePos[i], _bottomBlindScenePos[i] + this._bottomStartPos, _rateValue);
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Waits one frame, then acts on the requested default window. With LWT_NONE it activates
    /// _objectActiveList, waits 0.5 seconds, slides the groups in and starts the lobby BGM. Any
    /// other value snaps the groups to rest, opens the matching window and clears the request, so
    /// the next lobby load takes the animated path unless a new request is set.
    /// </summary>
    IEnumerator Initialize()
    {
        yield return null;

		// The enum value is used as an array index below, so window type n opens
		// _objectMainWindowList[n - 1]; for example, a value of 3 opens element 2.
		int defaultWindowType = (int)LobbyDefaultWindow.GetDefaultWindow();

		if(defaultWindowType == (int)LobbyWindowType.LWT_NONE)
        {
            SetActiveObjectList();
            yield return new WaitForSeconds(0.5f);

            StartBlindIn();
            GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);

            // On this path SelectTarget is sent right after the slide starts, without waiting on
            // LoadingManager.
            if (LobbyDefaultWindow.GetUiMoveItemBasic() != null)
                _objectUiMoveController.SendMessage("SelectTarget", LobbyDefaultWindow.GetUiMoveItemBasic());
		}
		else
		{
            // No animation on this path: the groups jump straight to rest, and LobbyEnter is sent
            // at once if _objectMainInfo is active.
            SetInPos();

            if (_objectMainWindowList[defaultWindowType - 1] != null)
            {
                _objectMainWindowList[defaultWindowType - 1].SetActive(true);

                // Values 9, 10 and 14 get extra setup: the window for 9 receives
                // SetSpecialModeWindowData, while 10 and 14 set the flag on DuelHistoryManager and
                // NewStarDuelHistoryManager respectively.
                if (defaultWindowType == 9)
                    _objectMainWindowList[defaultWindowType - 1].SendMessage("SetSpecialModeWindowData");
                else if (defaultWindowType == 10)
                    DuelHistoryManager.SetBattleOutToDuelMainMove(true);
                else if (defaultWindowType == 14)
                    NewStarDuelHistoryManager.SetBattleOutToDuelMainMove(true);
            }

			// Clearing the request here makes it one-shot; the stored UIMoveControllerBasic is not
			// cleared.
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_NONE);

            if (LobbyDefaultWindow.GetUiMoveItemBasic() != null)
            {
                // Polls each frame until LoadingManager.IsNotChangeLevel returns false, then
                // selects the target only if the controller exists and is active in the hierarchy.
                while (LoadingManager.IsNotChangeLevel() == true)
                    yield return null;

                if (_objectUiMoveController != null && _objectUiMoveController.activeInHierarchy == true)
                    _objectUiMoveController.SendMessage("SelectTarget", LobbyDefaultWindow.GetUiMoveItemBasic());
            }


		}
    }
    #endregion Coroutine Process
}

/// <summary>
/// Static hand-off that Initialize reads: other code sets which window the next lobby should open
/// and an optional UIMoveControllerBasic to select. Initialize resets the window type to LWT_NONE
/// after using it, while the controller stays set until InitUiMoveControllerBasic or another set
/// call.
/// </summary>
public static class LobbyDefaultWindow
{
    /// <summary>
    /// LWT_NONE means the lobby plays its animated entry.
    /// </summary>
    static LobbyWindowType _lobbyWindowType = LobbyWindowType.LWT_NONE;

    public static void SetDefaultWindow(LobbyWindowType _type)
    {
        _lobbyWindowType = _type;
    }

    public static LobbyWindowType GetDefaultWindow()
    {
        return _lobbyWindowType;
    }

    /// <summary>
    /// Null means there is no target; both branches of Initialize check for null before sending
    /// SelectTarget.
    /// </summary>
    static UIMoveControllerBasic _uiMoveControllerBasic = null;

    public static void InitUiMoveControllerBasic()
    {
        _uiMoveControllerBasic = null;
    }

    public static void SetUiMoveControllerbasic(UIMoveControllerBasic _basic)
    {
        _uiMoveControllerBasic = _basic;
    }

    public static UIMoveControllerBasic GetUiMoveItemBasic()
    {
        return _uiMoveControllerBasic;
    }

}
