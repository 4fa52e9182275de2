/*
 * Builds and keeps the turn-order strip of character icons for a blue-versus-red battle.
 * CreateBattleCharIcon spawns an icon for each character that has a character set.
 * SortSequenceList then merges both teams' sequence lists into _sequenceList through SortCharList,
 * and ResetMovePosition moves the icons into place in that order. Later turn, phase and death
 * updates pass state to the icons by SendMessage, and every method reads _sequenceList as the
 * shared order.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameWidgetCharGrid : MonoBehaviour {

    public UILabel _labelRound;

    public float _iconWidth;
    public Vector3 _iconStartPosition;
    public Vector3 _iconStartScale;
    public float _iconMoveSeconds;

    private BattlePlayData _battlePlayDataBlue;
    private BattlePlayData _battlePlayDataRed;

    private BattleCharData _currentTurnChar;
    private int _currentTurn;

    private List<BattleCharData> _sequenceList;

    private List<BattleCharData> _newSequenceBlueList;
    private List<BattleCharData> _newSequenceRedList;

    /// <summary>
    /// Starts at 1, so the label reads Round.1 before any SetPhase call.
    /// </summary>
    private int _currentPhase = 1;

    public GameWidgetCharGrid()
    {
        _sequenceList = new List<BattleCharData>();
        _newSequenceBlueList = new List<BattleCharData>();
        _newSequenceRedList = new List<BattleCharData>();
    }

    void CreateBattleCharIcon()
    {
        // Both play data objects are cached here and read later by SortSequenceList, so this
        // method must run before any sorting.
        _battlePlayDataBlue = BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE);
        _battlePlayDataRed = BattlePlayManager.GetPlayData(TeamType.TEAM_RED);

        Transform parentTransform = this.transform;

        List<BattleCharData> blueCharList = _battlePlayDataBlue.GetBattleCharDataList();
        for (int i = 0, iMax = blueCharList.Count; i < iMax; ++i)
        {
            if (blueCharList[i].GetChar() == null)
            {
                continue;
            }

            blueCharList[i].SetCharIconObject(PrefabsManager.instance.GetPrefabs("Prefabs/Play/GameWidgetCharIcon", parentTransform));

            blueCharList[i].CharIconTransform.localScale = _iconStartScale;
            blueCharList[i].CharIconTransform.localPosition = _iconStartPosition;
        }


        List<BattleCharData> redCharList = _battlePlayDataRed.GetBattleCharDataList();
        for (int i = 0, iMax = redCharList.Count; i < iMax; ++i)
        {
            if (redCharList[i].GetChar() == null)
            {
                continue;
            }

            redCharList[i].SetCharIconObject(PrefabsManager.instance.GetPrefabs("Prefabs/Play/GameWidgetCharIcon", parentTransform));

            redCharList[i].CharIconTransform.localScale = _iconStartScale;
            redCharList[i].CharIconTransform.localPosition = _iconStartPosition;
        }

        SortSequenceList();

        SetPhaseLabel();
    }

    void SortSequenceList()
    {
        // SortCharList only appends, so the list is emptied first to rebuild the whole order.
        _sequenceList.Clear();

        // Starts from the side that BattlePlayManager reports as attacking first. The true flag
        // makes each picked icon refresh its cool-time colour and drop its turn marker.
        SortCharList(_battlePlayDataBlue.GetBattleCharDataSequenceList(), _battlePlayDataRed.GetBattleCharDataSequenceList(), BattlePlayManager.IsBlueFirstAttack(), true);

        ResetMovePosition();
    }

    /// <summary>
    /// Merges the two team lists into _sequenceList, taking living characters in list order and
    /// hiding the icons of dead ones. A side hands over when its list runs out, or when the pick
    /// reports IsPhaseStartNextTurnEnemy outside continuous-turn mode; otherwise the same side
    /// picks again. Example: blue [B1, B2] and red [R1], blue first, with B1 handing over. B1 is
    /// taken, then R1; red is now exhausted, so blue resumes with B2, giving B1, R1, B2.
    /// </summary>
    void SortCharList(List<BattleCharData> _blueList, List<BattleCharData> _redList, bool _blueTurn, bool _nextRound)
    {
        int currentBlueIndex = 0;
        int currentRedIndex = 0;

        BattleCharData charData = null;

        while (true)
        {
            charData = null;
            if (_blueTurn)
            {
                
                // The index persists across passes, so each side resumes where it stopped and no
                // character is taken twice.
                for (int i = _blueList.Count; currentBlueIndex < i; ++currentBlueIndex)
                {
                    if(true == _blueList[currentBlueIndex].IsDie())
                    {
                        if(null != _blueList[currentBlueIndex].GetCharIconObject())
                        {
                            _blueList[currentBlueIndex].GetCharIconObject().SetActive(false);
                        }
                        continue;
                    }

                    charData = _blueList[currentBlueIndex++];
                    break;
                }

                // 나머지 캐릭터들은 리스트에 추가하지 않는다
                if (charData == null)
                {
                    // Marks blue as exhausted, so the checks below hand the turn to red or end the
                    // merge.
                    currentBlueIndex = _blueList.Count;
                }
            }
            else
            {
                for (int i = _redList.Count; currentRedIndex < i; ++currentRedIndex)
                {
                    if (true == _redList[currentRedIndex].IsDie())
                    {
                        if (null != _redList[currentRedIndex].GetCharIconObject())
                        {
                            _redList[currentRedIndex].GetCharIconObject().SetActive(false);
                        }
                        continue;
                    }

                    charData = _redList[currentRedIndex++];
                    break;
                }

                // 나머지 캐릭터들은 리스트에 추가하지 않는다
                if (charData == null)
                {
                    currentRedIndex = _redList.Count;
                }
            }

            if (charData != null)
            {
                _sequenceList.Add(charData);
                
                if (_nextRound == true && charData.IsDie() == false )
                {
                    if (charData.GetCharIconObject() != null && charData.GetCharIconObject().activeInHierarchy == true)
                    {
                        charData.GetCharIconObject().SendMessage("SetCoolTime");
                        charData.GetCharIconObject().SendMessage("SetTurnChar", false);
                    }
                }

                // The blue check runs first, so when both sides are exhausted the flag becomes
                // false and the next pass ends in the null branch.
                if (currentBlueIndex >= _blueList.Count)
                {
                    _blueTurn = false;
                }
                else if (currentRedIndex >= _redList.Count)
                {
                    _blueTurn = true;

                }
                else if (charData.IsDie() == false && charData.IsPhaseStartNextTurnEnemy() == true && BattlePlayManager.IsContinuousTurn() == false)
                {                    
                    _blueTurn = !_blueTurn;
                }               

            }
            else
            {
                if (currentBlueIndex >= _blueList.Count && currentRedIndex >= _redList.Count)
                {
                    break;
                }

                if (currentBlueIndex >= _blueList.Count)
                {
                    _blueTurn = false;
                }
                else if (currentRedIndex >= _redList.Count)
                {
                    _blueTurn = true;
                }
                
            }
        }
    }

    /// <summary>
    /// Sends each icon its slot and a move duration that grows with its position. Example: 4 icons,
    /// width 80, 1 second gives x = -160, -80, 0, 80 with durations 0.25, 0.5, 0.75 and 1.0.
    /// </summary>
    void ResetMovePosition()
    {
        // Returning on an empty list also keeps the per-icon time from dividing by zero.
        if (_sequenceList.Count == 0)
        {
            return;
        }

        Vector3 movePosition = new Vector3(-(_sequenceList.Count * _iconWidth) * 0.5f, 0, 0);
        Vector3 increasePosition = new Vector3(_iconWidth, 0, 0);

        float moveTime = _iconMoveSeconds / _sequenceList.Count;
        float increaseTime = moveTime;

        for (int i = 0, iMax = _sequenceList.Count; i < iMax; ++i)
        {
            _sequenceList[i].GetCharIconObject().SendMessage("SetIconMoveSeconds", increaseTime);
            _sequenceList[i].GetCharIconObject().SendMessage("MovePosition", movePosition);

            movePosition += increasePosition;
            increaseTime += moveTime;
        }
    }

    void SetCurrentTurn(int _turn)
    {
        _currentTurn = _turn;
    }

    /// <summary>
    /// Matches by reference. The count shown comes from the last SetCurrentTurn call, so that call
    /// has to come first.
    /// </summary>
    void SetTurnChar(BattleCharData _data)
    {
        _currentTurnChar = _data;

        // 턴이 시작하면 체크 마크를 켜준다
        for (int i = 0, iMax = _sequenceList.Count; i < iMax; ++i)
        {
            if (_currentTurnChar == _sequenceList[i])
            {
                _sequenceList[i].GetCharIconObject().SendMessage("SetTurnChar", true);
                _sequenceList[i].GetCharIconObject().SendMessage("SetTurnCount", _currentTurn);
            }
            else
            {
                _sequenceList[i].GetCharIconObject().SendMessage("SetTurnChar", false);
            }
        }
        
    }

    /// <summary>
    /// Only icons active in the hierarchy get the union check, which leaves the icons hidden for
    /// dead characters alone.
    /// </summary>
    void SetPhase(int _phase)
    {
        _currentPhase = _phase;
        for(int i=0, iMax = _sequenceList.Count; i < iMax; ++i)
        {
            if(_sequenceList[i].GetCharIconObject().activeInHierarchy == true)
            {
                _sequenceList[i].GetCharIconObject().SendMessage("SetUnionCheck",_currentPhase);
            }

        }

        SetPhaseLabel();

    }

    void SetPhaseLabel()
    {
        _labelRound.text = "Round." + _currentPhase.ToString("0");
    }

    /// <summary>
    /// Removes a dead character and hides its icon. If its phase is not _currentPhase, entries of
    /// other phases are pulled out by team, keeping their order, and merged again behind the
    /// current-phase entries.
    /// </summary>
    void SetDieChar(BattleCharData _dieChar)
    {
        int i = 0;
        int iMax = _sequenceList.Count;
        for (i = 0; i < iMax; ++i)
        {
            if (_sequenceList[i] != _dieChar)
            {
                continue;
            }

            if (_sequenceList[i].GetCharIconObject() != null)
            {
                _sequenceList[i].GetCharIconObject().SetActive(false);
            }

            _sequenceList.Remove(_dieChar);
            break;
        }

        if (_dieChar.GetPhaseCount() != _currentPhase)
        {
            _newSequenceBlueList.Clear();
            _newSequenceRedList.Clear();

            // i advances only when an entry stays, because RemoveAt shifts the next entry into the
            // same index.
            for (i = 0; i < _sequenceList.Count; )
            {
                if (_sequenceList[i].GetPhaseCount() == _currentPhase)
                {
                    ++i;
                    continue;
                }

                if (_sequenceList[i].GetTeam() == TeamType.TEAM_BLUE)
                {
                    _newSequenceBlueList.Add(_sequenceList[i]);
                }
                else
                {
                    _newSequenceRedList.Add(_sequenceList[i]);
                }

                _sequenceList.RemoveAt(i);
            }

            // With nothing to merge, the method returns before ResetMovePosition, so the icons
            // keep their current positions.
            if (_newSequenceBlueList.Count == 0 && _newSequenceRedList.Count == 0)
            {
                return;
            }

            // The result equals blue team XOR IsTurnEndNextTurnEnemy. A blue turn character that
            // passes the next turn to the enemy gives red the first pick, while one that does not
            // keeps blue first; the reverse holds for red.
            bool firstAttackBlue = false;

            if (_currentTurnChar.GetTeam() == TeamType.TEAM_BLUE)
            {
                if (_currentTurnChar.IsTurnEndNextTurnEnemy() == true)
                {
                    firstAttackBlue = false;
                }
                else
                {
                    firstAttackBlue = true;
                }
            }
            else
            {
                if (_currentTurnChar.IsTurnEndNextTurnEnemy() == true)
                {
                    firstAttackBlue = true;
                }
                else
                {
                    firstAttackBlue = false;
                }
            }

            SortCharList(_newSequenceBlueList, _newSequenceRedList, firstAttackBlue, false);
        }

        ResetMovePosition();
    }

}
