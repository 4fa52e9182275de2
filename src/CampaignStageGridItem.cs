/*
 * Presents one stage button in the stage grid: a numbered title or boss portrait, earned stars, a
 * retry reward icon, a first-clear reward icon, a level-based background, and lock and next
 * markers. CreateStageItemInfo stores the battle data that SetStageItem and OnClickStage read, so
 * it must run before them. SetItemIndex must run before it so the title gets the right number.
 * Most lookups use the level currently selected for the stage's season.
 */
using UnityEngine;

/// <summary>
/// Pairs a button state, read by SetStageItem, with a level limit; the state defaults to SSV_CLEAR.
/// </summary>
public class StageItemButtonInfo
{
    public StageItemButtonInfo(StageButtonValue _sv, int _l)
    {
        _stageVale = _sv;
        _limitLevel = _l;
    }

    public StageButtonValue _stageVale = StageButtonValue.SSV_CLEAR;
    public int _limitLevel = 0;
}

public class CampaignStageGridItem : MonoBehaviour
{
    public GameObject _objectCharacter;
    public GameObject _objectStageTitle;
    public GameObject _objectNext;              // 선택 유무를 떠나서 다음 스테이지를 가리키는 트리거 컨트롤
    public GameObject _objectChance;            // 진 화살표
    public GameObject _objectFirstReward;       // 처음 받는 보상
    public GameObject _objectLock;              // 클리어 불가 표시
    public GameObject _objectBackground;        // 배경

    public Color _disableColor;
    public Color[] _colorStageLevel;
    /// <summary>
    /// Indexed by the selected level, as is _colorStageLevel, so each needs an entry for every
    /// level value.
    /// </summary>
    public string[] _spriteStageLevelBackgroundName;

    public Vector3 _rewardScale;
    public Vector3 _rewardScaleHalf;
    public Vector3 _rewardPos;
    public Vector3 _rewardPosHalf;

    /// <summary>
    /// Cached only when a first-clear reward is shown.
    /// </summary>
    private Transform _trasformFirstReward;

    private GameObject _eventTrigger = null;
    /// <summary>
    /// -1 until SetItemIndex runs; the stage title shows this index plus one.
    /// </summary>
    private int _itemIndex = -1;
    private CampaignModeBattleBasic _basic = null;

    private void SetEventTrigger(GameObject _object)
    {
        _eventTrigger = _object;
    }
    /// <summary>
    /// Bakes this item's local position into the stored reward positions, then reparents the reward
    /// icon under the given object so those positions apply in that object's space. x comes from
    /// the item, y is (item y + offset y) times the item's y scale, and z is item z + offset z. For
    /// an item at y 40 with y scale 0.5 and offset 20, the result is y 30. A second call would add
    /// the item position again.
    /// </summary>
    private void SetChildParent(GameObject _object)
    {
        // _objectFirstReward positionSetting.
        // 스케일에 맞춰 재조정.
        Vector3 vSetPosition = transform.localPosition;
        _rewardPos = new Vector3(vSetPosition.x, (vSetPosition.y + _rewardPos.y) * transform.localScale.y, _rewardPos.z + vSetPosition.z);
        _rewardPosHalf = new Vector3(vSetPosition.x, (vSetPosition.y + _rewardPosHalf.y) * transform.localScale.y, _rewardPosHalf.z + vSetPosition.z);

        _objectFirstReward.transform.parent = _object.transform;
    }
    private void SetItemIndex(int _index)
    {
        _itemIndex = _index;
    }
    private void CreateStageItemInfo(CampaignModeBattleBasic _battleBasic)
    {
        _basic = _battleBasic;

        // 별 개수 설정.
        int _star = UserCampaignManager.GetStageClearStar(_basic._seasonType, (int)UserCampaignManager.GetSelectChapterLevel(_basic._seasonType), _basic._index);
        _objectStageTitle.SendMessage("SetStar", _star);

        if (_basic.IsBossStage() == false)
        {
            //일반스테이지 스테이지별 숫자.
            _objectCharacter.SetActive(false);

            // For chapter 3 and grid index 0, the title is "3-1".
            string _strTitle = string.Format("{0}-{1}", _basic._chapterIndex, _itemIndex + 1);
            _objectStageTitle.SendMessage("SetStageTitle", _strTitle);
        }
        else
        {
            // 보스. 
            // 숫자 UI 제거 및 배경색 변경.
            _objectStageTitle.SendMessage("SetBossTitle");
           
            //보스캐릭터 표시
            CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_basic._enemyCode);

            // A missing boss character is only logged, and the portrait keeps whatever active
            // state it had.
            if (_charBasic == null)
            {
                GameUtil.Log("CampaignStageGridItem : CreateStageItemInfo : _charBasic is null XML setting Error? EnemyCode : " + _basic._enemyCode);
            }
            else
            {
                //적용.
                _objectCharacter.SetActive(true);
                _objectCharacter.SendMessage("ChangeSpriteByPath", _charBasic.GetCharDesignBasic(CharDesignType.CDT_IDLE)._uiCardImageName);
            }
        }

        // 다시하기 버튼 설정
        _objectChance.SetActive(false);
        
        // WinRandomboxCode
        _objectFirstReward.SetActive(false);

        // 찬스 표시 해야 하는가.
        if (string.IsNullOrEmpty(_basic.GetChancePath(UserCampaignManager.GetSelectChapterLevel(_basic._seasonType))) == false)
        {
            // 박스 이름 설정.
            RandomBoxBasic _boxBasic = RandomBoxData.GetRandomBoxBasic(_basic.GetResultWinRandomBoxCode(UserCampaignManager.GetSelectChapterLevel(_basic._seasonType)));
            // The retry reward icon appears only when the stage has a chance path at the selected
            // level and its box code resolves to box data; both reward icons were hidden just
            // before, so each call starts from hidden icons.
            if (_boxBasic != null)
            {
                // reward 해당.
                _objectChance.SetActive(true);
                _objectChance.SendMessage("ChangeSpriteByPath", _boxBasic._imageObjectExtend);
            }
        }

        //최초줍는거.
        if (_basic._index >= UserCampaignManager.GetStageNumber(_basic._seasonType, (int)UserCampaignManager.GetSelectChapterLevel(_basic._seasonType)))
        {
            // The first-clear reward shows for stages at or beyond the player's stage number at
            // the selected level. A large reward uses _rewardScale and _rewardPos; otherwise the
            // half values prepared by SetChildParent are used.
            RandomBoxBasic _boxBasic = RandomBoxData.GetRandomBoxBasic(_basic.GetFirstWinRandomBoxCode(UserCampaignManager.GetSelectChapterLevel(_basic._seasonType)));
            if (_boxBasic != null)
            {              
                _objectFirstReward.SetActive(true);
                _objectFirstReward.SendMessage("ChangeSpriteByPath", _boxBasic._imageObjectExtend);
                _trasformFirstReward = _objectFirstReward.transform;

                if (_basic.GetFirstWinRewardLarge(UserCampaignManager.GetSelectChapterLevel(_basic._seasonType)))
                {
                    _trasformFirstReward.localScale = _rewardScale;
                    _trasformFirstReward.localPosition = _rewardPos;
                }
                else
                {
                    _trasformFirstReward.localScale = _rewardScaleHalf;
                    _trasformFirstReward.localPosition = _rewardPosHalf;
                }
            }
        }

        // 난이도에 따른 배경색 설정
        _objectBackground.SendMessage("ChangeSpriteByPath", _spriteStageLevelBackgroundName[(int)UserCampaignManager.GetSelectChapterLevel(_basic._seasonType)]);
    }

    /// <summary>
    /// Lock and next markers are reset first. SSV_CLEAR shows the next marker only on the stage
    /// equal to the player's stage number, and whitens the background. SSV_CLEAR_LIMIT shows the
    /// lock and tints lock and background with _disableColor. Any other state keeps only the
    /// resets.
    /// </summary>
    private void SetStageItem(StageItemButtonInfo _stateInfo)
    {
        _objectLock.SetActive(false);
        _objectNext.SetActive(false);

        if (_stateInfo._stageVale == StageButtonValue.SSV_CLEAR)
        {
            //'NEXT' 원숭이 깃발
            if (_basic._index == UserCampaignManager.GetStageNumber(_basic._seasonType, (int)UserCampaignManager.GetSelectChapterLevel(_basic._seasonType)))
            {
                _objectNext.SetActive(true);
                _objectNext.SendMessage("SetSpriteColor", _colorStageLevel[(int)UserCampaignManager.GetSelectChapterLevel(_basic._seasonType)]);
            }

            //클리어됨
            _objectBackground.SendMessage("SetSpriteColor", Color.white);
        }
        else if (_stateInfo._stageVale == StageButtonValue.SSV_CLEAR_LIMIT)
        {
            //클리어 불가. 하나 이상 필요
            _objectLock.SetActive(true);
            _objectLock.SendMessage("SetSpriteColor", _disableColor);

            //배경색 변경.
            _objectBackground.SendMessage("SetSpriteColor", _disableColor);
        }
    }

    /// <summary>
    /// Passes the stored battle data to the event trigger; it is null until CreateStageItemInfo
    /// runs.
    /// </summary>
    public void OnClickStage()
    {
        _eventTrigger.SendMessage("OnStageSelectGridItem", _basic);
    }
}
