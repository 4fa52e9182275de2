/*
 * Builds a tooltip that lists the bonus character experience sources from the last battle result.
 * Awake collects one entry for each source that is positive or active. It then sizes the
 * background and spawns one prefab row per entry. OnEnable registers the window with the
 * back-button manager, fills each row by message and marks the last row. OnDisable undoes the
 * registration.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs an experience amount with the bonus kind it came from. Each row receives one of these
/// through SendMessage.
/// </summary>
internal class BonusExpData {
    public BonusExpData(int _e, BonusExpType _bonusType) {
        exp                 = _e;
        enumBonusType       = _bonusType;
    }

    public int Getexp() {
        return exp;
    }
    public BonusExpType GetBonusType() {
        return enumBonusType;
    }

    private int exp;
    private BonusExpType enumBonusType;
}

public class BonusExpToolTip : MonoBehaviour {
    public List<GameObject> _objectBonusExpList;

    public Transform _transformItemparent;
    public UISprite _sprBackGround;

    [SerializeField]
    private Vector3 _bonusExpListItemPos;

    [SerializeField]
    private float _bonusExpListItemOffset;

    [SerializeField]
    private int _backgroundOffset;

    private List<BonusExpData> _bonusExpList  = new List<BonusExpData>();

    void Awake() {
        // Star and split bonuses are listed only when they are above zero. A zero value produces
        // no row.
        if(BattlePlayManager.ResultData.GetStarBonusCharExp() > 0) {
            _bonusExpList.Add(new BonusExpData(BattlePlayManager.ResultData.GetStarBonusCharExp(), BonusExpType.STAREXP));
        }

        if(BattlePlayManager.ResultData.GetSplitCharExp() > 0) {
            _bonusExpList.Add(new BonusExpData(BattlePlayManager.ResultData.GetSplitCharExp(), BonusExpType.SPLITEXP));
        }

        List<UseItemInvenBasic> _useItemBasicList = UseItemInvenManager.GetBuffList(3);
        CampaignModeBattleBasic _modeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
        StageLevelValue _stageLevel = UserCampaignManager.GetSelectChapterLevel(_modeBattleBasic._seasonType);

        // The boost row is added whenever GetBuffList(3) returns any items. Its amount is the
        // stage's reward experience times a buff item's _magicValue2, truncated to int.
        if(_useItemBasicList.Count > 0) {
            int _exp = 0;            
            for(int i = 0, ii = _useItemBasicList.Count; i < ii; i++) {
                _exp = (int)(_modeBattleBasic.GetRewardCharExp(_stageLevel) * _useItemBasicList[i].GetResourceBasic()._magicValue2);
            }
            _bonusExpList.Add(new BonusExpData(_exp, BonusExpType.BOOSTEXP));
        }
        
        // A week boost row is added when the lookup for the current week with argument 4 is not
        // null. Its amount is reward experience times _EXPBoostRate.
        if (WeekBoostData.GetWeekBoostDataBasicBoostTypeByHappenDay(WeekBoostData.CrrentWeek, 4) != null)
        {
            int _exp = (int)(_modeBattleBasic.GetRewardCharExp(_stageLevel) * WeekBoostData.GetWeekBoostBasicList()._EXPBoostRate);
            _bonusExpList.Add(new BonusExpData(_exp, BonusExpType.WEEKBOOSTEXP));
        }

        // This runs only after every entry is collected, because the entry count drives the
        // background size and the row layout.
        SetBonusExpTooltipItem();
    }

    void OnEnable() {
        BackButtonManager.OpenWindow(this.gameObject);
        // Rows and entries share the same index, so _objectBonusExpList must hold at least as many
        // objects as _bonusExpList.
        for(int i = 0, ii = _bonusExpList.Count; i < ii; i++) {
            _objectBonusExpList[i].SetActive(true);
            _objectBonusExpList[i].SendMessage("SetExpText", _bonusExpList[i]);
            if(i == ii - 1) {
                _objectBonusExpList[i].SendMessage("SetLastItemLineActive");
            }
        }        
    }


    void OnDisable() {
        BackButtonManager.CloseWindow(this.gameObject);
    }

    public void OnClose() {
        gameObject.SetActive(false);
    }


    private void SetBonusExpTooltipItem() {
        int _bonusCount = _bonusExpList.Count;
        float _itemOffset = Mathf.Abs(_bonusExpListItemOffset);

        // The background grows by one item offset per entry. With offset 40, three entries and
        // _backgroundOffset 20, the height is 140.
        _sprBackGround.height = (int)_itemOffset * _bonusCount + _backgroundOffset;
        // Moves the parent by half the stacked span so the rows center on it. Three rows at offset
        // 40 put it at y = 40.
        _transformItemparent.localPosition = new Vector3(0, ((_bonusCount - 1) * _itemOffset * 0.5f), 0);

        Transform _itemTrans = null;        
        for(int i = 0; i < _bonusCount; i++) {
            _objectBonusExpList.Add(Instantiate(Resources.Load("Prefabs/CampaignGUI/BonusExpTooltipItem", typeof(GameObject))) as GameObject);
            _itemTrans = _objectBonusExpList[i].transform;
            _itemTrans.parent = _transformItemparent;
            _itemTrans.localScale = Vector3.one;
            // Each row is placed at a signed multiple of the serialized offset, so a negative
            // offset stacks the rows downward. The sizing above uses the absolute value instead.
            _bonusExpListItemPos.Set(0, _bonusExpListItemOffset * i, 0);
            _itemTrans.localPosition = _bonusExpListItemPos;            
        }

    }

}
