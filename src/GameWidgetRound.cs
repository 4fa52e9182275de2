/*
 * Shows the round number at the end of a round, then hides itself after a delay. IsExtendRoundMode
 * picks one of three sets of extend-round rules from the battle mode: duel and duel-server modes,
 * the listed tournament-style modes, or the default set. IsExtendRound both makes the decision
 * and, when the answer is true, switches the sprite and label gradient to the extend look. The
 * answer also picks the sound and how long InActiveProcess waits before turning the object off.
 */
using UnityEngine;
using System.Collections;

public class GameWidgetRound : MonoBehaviour
{
    public UILabel _labelRound;
    public UISprite _spriteRound;
    public string _roundExtendImage = "null";
    public Color _extendColorTop;
    public Color _extendColorBottom;
    public float _inActiveSeconds;
    public float _inActiveExtendSeconds;

    void SetRound(int _round)
    {
        // The label is the local text for code 2158 followed by the round number.
        _labelRound.text = LocalTextData.GetLocalText(2158) + _round.ToString();

        float _seconds = _inActiveSeconds;

        if (IsExtendRoundMode(_round) == true)
        {
            _seconds = _inActiveExtendSeconds;

            GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._battleRoundExtendOver);
        }
        else
        {
            GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._battleRoundOver);
        }

        StartCoroutine("InActiveProcess", _seconds);
    }

    bool IsExtendRoundMode(int _round)
    {
        bool _isExtend = false;

        switch (BattlePlayManager.GetBattleModeType())
        {
            // The three groups differ only in which CharBalanceData buff code, start round and
            // frequency they pass.
            case (int)BattleModeType.BATTLE_MODE_DUEL:
            case (int)BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT:
            case (int)BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER:
            case (int)BattleModeType.BATTLE_MODE_DUELSERVER_16:
            case (int)BattleModeType.BATTLE_MODE_DUELSERVER_32:
            case (int)BattleModeType.BATTLE_MODE_DUELSERVER_1V1:
            case (int)BattleModeType.BATTLE_MODE_DUELSERVER_2V2:
            case (int)BattleModeType.BATTLE_MODE_DUELSERVER_3V3:
            case (int)BattleModeType.BATTLE_MODE_DUELSERVER_4V4:
            case (int)BattleModeType.BATTLE_MODE_DUELSERVER_5V5:
                {
                    _isExtend = IsExtendRound(_round,
                                CharBalanceData.GetDuelModeGameOverBuffCode(),
                                CharBalanceData.GetDuelModeGameOverBuffRound(),
                                CharBalanceData.GetDuelModeGameOverBuffFrequency()
                    );
                }
                break;

            case (int)BattleModeType.BATTLE_MODE_ARGUS_40:
            case (int)BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_16:
            case (int)BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_32:
                {
                    _isExtend = IsExtendRound(_round,
                                CharBalanceData.GetArenaTournamentModeGameOverBuffCode(),
                                CharBalanceData.GetArenaTournamentModeGameOverBuffRound(),
                                CharBalanceData.GetArenaTournamentModeGameOverBuffFrequency()
                    );
                }
                break;

            default:
                {
                    _isExtend = IsExtendRound(_round,
                               CharBalanceData.GetGameOverBuffCode(),
                               CharBalanceData.GetGameOverBuffRound(),
                               CharBalanceData.GetGameOverBuffFrequency()
                               );
                }
                break;
        }

        return _isExtend;
    }

    bool IsExtendRound(int _round, int _gameoverbuffcode, int _gameoverbuffRound, int _gameoverbuffquency)
    {
        // A zero buff code or a zero start round turns extend rounds off completely.
        if(_gameoverbuffcode == 0)
        {
            return false;
        }

        if(_gameoverbuffRound == 0)
        {
            return false;
        }

        // Rounds before the start round never count. From the start round on, a positive frequency
        // keeps only every frequency-th round: with start 10 and frequency 3, rounds 10, 13 and 16
        // count but 11 and 12 do not. A frequency of 0 or less makes every round from 10 on count.
        int _sub = _round - _gameoverbuffRound;
        if(_sub < 0)
        {
            return false;
        }

        if(_gameoverbuffquency > 0)
        {
            if (_sub % _gameoverbuffquency != 0)
            {
                return false;
            }
        }

        // The look is changed only on this true path; nothing in this class sets it back.
        if (_spriteRound != null)
        {
            _spriteRound.spriteName = _roundExtendImage;
        }

        _labelRound.gradientTop = _extendColorTop;
        _labelRound.gradientBottom = _extendColorBottom;
        return true;
    }

    IEnumerator InActiveProcess(float _seconds)
    {
        // Turning the object off also ends this coroutine.
        yield return new WaitForSeconds(_seconds);
        gameObject.SetActive(false);
    }
}
