/*
 * Pause-screen panel that shows one team's deck as a 6 by 3 grid of slots. The slots are created
 * on the first SetBattlePlayData and refilled on every later call. SetCampaignData, when sent
 * first, stores the boss position and sets the boss title for the campaign enemy.
 * SetBattlePlayData also fills the name label and tints it for the enemy side, while
 * SetWorldBossData fills the label and image without touching the slots. SelectDeckSlot stops the
 * pause window's auto close and opens a character window for a filled slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePauseDeckInfo : MonoBehaviour
{
    public static readonly int DECK_SIZE_WIDTH = 6;
    public static readonly int DECK_SIZE_HEIGHT = 3;

    public GameObject _objectWidgetPause;
    public TeamType _battleTeamType;
    public Transform _deckParentTrans;
    public GameObject _objectReadyWindow;
    public GameObject _objectNameLabel;
    public GameObject _objectBossTitle;
    public GameObject _objectWorldBossImage;
    public Color _enemyTeamColorTop;
    public Color _enemyTeamColorBot;
    public GameObject _objectCharSimpleWindow;

    private List<GameObject> _objectDeckIconList = new List<GameObject>();
    private List<BattleCharData> _charList;

    private readonly float DECK_INTERVAL = 66f;

    /// <summary>
    /// -1 matches no slot index, so no slot is marked as boss until SetCampaignData stores a
    /// position. The stored value is kept for later calls.
    /// </summary>
    private int _bossPosition = -1;// 보스 위치를 표시하고 싶은 경우

    private void CreateIconButtons() 
    {
        // Slots are built only once; later calls reuse the existing 18.
        if(_objectDeckIconList.Count != 0)
        {
            return;
        }

        int setIndex_y = 0;
        int setIndex_x = 0;

        for (int i = 0; i < DECK_SIZE_WIDTH * DECK_SIZE_HEIGHT; ++i)
        {
            GameObject slot = Instantiate(Resources.Load(
                    "Prefabs/BattlePauseGUI/BattlePauseSlot")) as GameObject;
            Transform ownTrans = slot.transform;
            ownTrans.parent = _deckParentTrans;
            
            // Slots fill column by column, three per column: i = 7 gives column 2, row 1. Each row
            // sits one DECK_INTERVAL lower than the one above it.
            setIndex_x = i / DECK_SIZE_HEIGHT;
            setIndex_y = i % DECK_SIZE_HEIGHT;
            
            if(_battleTeamType == TeamType.TEAM_BLUE)
            {
                // Blue columns run leftward from x = 330 and red columns rightward from 0, so the
                // two grids mirror each other. Column 2 sits at x = 198 for blue and x = 132 for
                // red, both at y = -66 for row 1. Since 330 is 5 times 66, both grids span 0 to
                // 330.
                ownTrans.localPosition = new Vector3(330f - setIndex_x * DECK_INTERVAL, setIndex_y * -DECK_INTERVAL, 0f);
            }
            else if(_battleTeamType == TeamType.TEAM_RED)
            {
                ownTrans.localPosition = new Vector3(setIndex_x * DECK_INTERVAL, setIndex_y * -DECK_INTERVAL, 0f);
            }

            ownTrans.localRotation = Quaternion.identity;
            ownTrans.localScale = Vector3.one;
            // Each slot receives its grid index, this object as its event target, and the team.
            slot.SendMessage("SetBackgroundIcon", i);
            slot.SendMessage("SetEventTrigger", gameObject);

            slot.SendMessage("InitializeTeam", _battleTeamType);

            _objectDeckIconList.Add(slot);
        }
    }
    
    private void SetCampaignData(CampaignModeBattleBasic _battleBasic)
    {
        _bossPosition = _battleBasic._bossPosition;
        _objectBossTitle.SetActive(_battleBasic.IsBossStage());
    }

    private void SetBattlePlayData(BattlePlayData _battlePlayData)
    {
        CreateIconButtons();

        // The enemy side's name depends on the mode. A campaign shows the stage name for the last
        // played stage level, a special mode shows the stage name for the current mode, and
        // everything else shows the play data's ID. The owner's team always shows its ID.
        if(BattlePlayManager.IsCampaignBattleModeAllSeason() && 
            _battlePlayData.GetTeam() != BattlePlayManager.GetOwnerTeam())
        {
            CampaignModeBattleBasic campaignBasic = BattlePlayManager.GetCampaignModeBattleBasic();

            _objectNameLabel.SendMessage("SetText", campaignBasic.GetBattleStageName(
                    (StageLevelValue)UserCampaignManager.GetLastPlayStageLevel(campaignBasic._seasonType)));
        }
        else if(
            BattlePlayManager.IsSpecialTotalMode() &&
            _battlePlayData.GetTeam() != BattlePlayManager.GetOwnerTeam())
        {
            SpecialModeBattleBasic specialModeBasic = BattlePlayManager.GetSpecialModeBattleBasic();

            _objectNameLabel.SendMessage("SetText", specialModeBasic.GetBattleStageName(
                    SpecialModeManager.GetCurrentModeType()));
        }
        else
        {
            _objectNameLabel.SendMessage("SetText", _battlePlayData.GetID());
        }
        // Only the enemy side's label gets the gradient colors.
        if(_battlePlayData.GetTeam() != BattlePlayManager.GetOwnerTeam())
        {
            _objectNameLabel.SendMessage("SetTextTopGradation", _enemyTeamColorTop);
            _objectNameLabel.SendMessage("SetTextBottomGradation", _enemyTeamColorBot);
        }
        

        _charList = _battlePlayData.GetBattleCharDataList();

        // Slots past the end of the character list are skipped and keep whatever they showed
        // before. A null entry, or one with no character, shows as empty. A dead character is
        // marked as lost and still receives its data.
        for (int i = 0; i < _objectDeckIconList.Count; ++i )
        {
            if(_charList.Count <= i)
            {
                continue;
            }
            
            if (_charList[i] == null || _charList[i].GetChar() == null)
            {
                _objectDeckIconList[i].SendMessage("SetEmptyChar");
            }
            else
            {
                if(_charList[i].IsDie())
                {
                    _objectDeckIconList[i].SendMessage("ActiveLoseChar");
                }

                _objectDeckIconList[i].SendMessage("SetBattleCharData", _charList[i]);
                // True only for the slot whose index equals the stored boss position.
                _objectDeckIconList[i].SendMessage("SetStageBoss", (_bossPosition == i));
            }
        }
    }

    private void SetWorldBossData(WorldBossBasic _worldBossBasic)
    {
        _objectNameLabel.SendMessage("SetText", _worldBossBasic._entranceTitleText);
        _objectNameLabel.SendMessage("SetTextTopGradation", _enemyTeamColorTop);
        _objectNameLabel.SendMessage("SetTextBottomGradation", _enemyTeamColorBot);

        if (_objectWorldBossImage != null)
        {
            _objectWorldBossImage.SendMessage("ChangeSpriteByPath", _worldBossBasic._infoImagePath);
        }
    }

    /// <summary>
    /// The pause window's auto close is stopped even when the tapped slot is empty; the character
    /// window opens only for a slot that has a character. The test on _objectCharSimpleWindow uses
    /// Unity's object check, so with no window assigned a tap does nothing.
    /// </summary>
    private void SelectDeckSlot(int _gridIndex)
    {
        if (_objectCharSimpleWindow)
        {
            _objectWidgetPause.SendMessage("StopAutoClose");

            if (_charList[_gridIndex] == null || _charList[_gridIndex].GetChar() == null)
            {
                return;
            }

            _objectCharSimpleWindow.SetActive(true);
            _objectCharSimpleWindow.SendMessage("SetCharacterSimpleData", _charList[_gridIndex]);
        }
    }

}
