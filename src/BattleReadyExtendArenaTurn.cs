/*
 * Shows the arena turn banner each time this object is enabled. OnEnable starts the Enable
 * coroutine, which waits _firstTurnDelaySeconds only in ARS_STEP1 and otherwise starts with no
 * delay. On the owner's turn, the owner banner is mirrored to match the owner's team, given a
 * title and sound for the current room step and the remaining placement count, and then shown with
 * a vibration. On the other side's turn, only the other-turn marker is placed at the enemy team's
 * position. OnDisable hides both banners.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


//======================================
//
//      PvP VS 부분
//
//======================================
public class BattleReadyExtendArenaTurn : MonoBehaviour
{
    /// <summary>
    /// Local positions for the blue and red sides of the turn marker.
    /// </summary>
    public Vector3 _positionBlue;
    public Vector3 _positionRed;

    /// <summary>
    /// Applied only when the room is in ARS_STEP1; every other state starts the coroutine with 0
    /// seconds.
    /// </summary>
    public float _firstTurnDelaySeconds;

    public GameObject _objectOtherTurn;
    public Transform _transformOtherTurn;

    public GameObject _objectOwnerTurn;
    public Transform _transformOwnerTurn;
    public Transform _transformOwnerTitle;
    public Transform _transformOwnerLabel;

    public UILabel _labelTurnTitle;
    public UILabel _labelTurnAction;
    public UILabel _labelTurnActionShadow;

    public Color _colorTurnActionCurrentTop;
    public Color _colorTurnActionCurrentBottom;
    public Color _colorTurnActionEndTop;
    public Color _colorTurnActionEndBottom;

    //--------------------------------------
    //
    //      Event
    //
    //--------------------------------------

    void OnEnable()
    {
        if (ArenaBattleManager.instance.GetState() != ArenaRoomState.ARS_STEP1)
        {
            StartCoroutine("Enable", 0.0f);
        }
        else
        {
            StartCoroutine("Enable", _firstTurnDelaySeconds);
        }
    }

    void OnDisable()
    {
        // Hides both banners so the next enable starts with neither shown until Enable decides.
        _objectOtherTurn.SetActive(false);
        _objectOwnerTurn.SetActive(false);
    }

    //--------------------------------------
    //
    //      Function
    //
    //--------------------------------------

    IEnumerator Enable(float _seconds)
    {
        yield return new WaitForSeconds(_seconds);

        // The turn is read after the wait, so the banner reflects the state at that moment rather
        // than at enable time.
        if (ArenaBattleManager.instance.IsMyTurn() == true)
        {
            _objectOtherTurn.SetActive(false);

            // A blue owner keeps the banner, title and label unrotated; any other owner team gets
            // all three turned 180 degrees on Y.
            if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
            {
                _transformOwnerTurn.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                _transformOwnerTitle.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                _transformOwnerLabel.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                _transformOwnerLabel.localPosition = _positionBlue;
            }
            else
            {
                _transformOwnerTurn.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
                _transformOwnerTitle.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
                _transformOwnerLabel.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
                _transformOwnerLabel.localPosition = _positionBlue;
            }

            // Steps are paired, steps 1-2, 3-4 and 5-6, each pair with its own title text and turn
            // sound; any other state leaves the title as it was and plays no sound.
            switch (ArenaBattleManager.instance.GetState())
            {
                case ArenaRoomState.ARS_STEP1:
                case ArenaRoomState.ARS_STEP2:
                    _labelTurnTitle.text = LocalTextData.GetLocalText(407);
                    GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMyTurn1);
                    break;
                case ArenaRoomState.ARS_STEP3:
                case ArenaRoomState.ARS_STEP4:
                    _labelTurnTitle.text = LocalTextData.GetLocalText(408);
                    GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMyTurn2);
                    break;
                case ArenaRoomState.ARS_STEP5:
                case ArenaRoomState.ARS_STEP6:
                    _labelTurnTitle.text = LocalTextData.GetLocalText(409);
                    GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMyTurn3);
                    break;
            }
            
            // The action text is filled before the banner is activated.
            ChangeArenaOwnerTurnAction();

            _objectOwnerTurn.SetActive(true);

            // The device vibrates only on the owner's turn.
            GameSettingManager.DiviceVibration();
        }
        else
        {
            _objectOwnerTurn.SetActive(false);

            // The marker is placed by the enemy team: _positionBlue when the enemy is blue,
            // otherwise _positionRed.
            if (BattlePlayManager.GetEnemyTeam() == TeamType.TEAM_BLUE)
            {
                _transformOtherTurn.localPosition = _positionBlue;
            }
            else
            {
                _transformOtherTurn.localPosition = _positionRed;
            }

            _objectOtherTurn.SetActive(true);
        }
    }

    void ChangeArenaOwnerTurnAction()
    {
        if (ArenaBattleManager.instance.IsMyTurn() == true)
        {
            // Remaining placements are the step's maximum minus what the owner has already placed;
            // for example, a max of 3 with 1 placed leaves 2, which replaces "@" in text 396 and
            // uses the current colors.
            int _arenaBattleRemainActionCount = ArenaBattleManager.instance.GetStateTurnMaxCharCount() - ArenaBattleManager.instance.GetBattleCharNewBatchCountByOwner();

            if (_arenaBattleRemainActionCount > 0)
            {
                _labelTurnAction.gradientTop = _colorTurnActionCurrentTop;
                _labelTurnAction.gradientBottom = _colorTurnActionCurrentBottom;
                _labelTurnAction.text = LocalTextData.GetLocalText(396).Replace("@", _arenaBattleRemainActionCount.ToString());
                _labelTurnActionShadow.text = _labelTurnAction.text;
            }
            else
            {
                // At zero or below, text 395 and the end colors are shown instead; the shadow
                // label always copies the main text.
                _labelTurnAction.gradientTop = _colorTurnActionEndTop;
                _labelTurnAction.gradientBottom = _colorTurnActionEndBottom;
                _labelTurnAction.text = LocalTextData.GetLocalText(395);
                _labelTurnActionShadow.text = _labelTurnAction.text;
            }
        }
    }
}
