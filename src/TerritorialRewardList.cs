/*
 * A reward table window with one area tab per territory object and one reward row per tier. Awake
 * creates a tab prefab under each tab anchor and a row prefab under each row anchor. Each enable
 * refreshes the tab data, selects object 1 and, one frame later, shows the player's current duel
 * tier. Tabs are found by object index minus one, and _curObjectIndex records the selection, with
 * 0 meaning none.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TerritorialRewardList : MonoBehaviour
{
    public Transform[] _transformAreaTabItems;
    public Transform[] _transformRewardInfoItems;
    public GameObject _objectLastTierSort;
    public GameObject _objectLastTierIcon;
    public GameObject _objectLastTierName;

    private int _curObjectIndex;

    List<GameObject> _areaTabItemList = new List<GameObject>();
    List<GameObject> _rewardInfoItemList = new List<GameObject>();

    #region - Unity Function -
    void Awake()
    {
        CreateAreaTabItem();
        CreateRewardInfoItem();
    }

    void OnEnable()
    {
        BackButtonManager.OpenWindow(gameObject);

        SetAreaTabItem();
        SetData(1);

        // The delay is stopped first so that only one pending delay exists if the window is
        // enabled again before it runs.
        StopCoroutine("DelayEnable");
        StartCoroutine("DelayEnable");
    }

    IEnumerator DelayEnable()
    {
        yield return null;

        SetLastTierInfo();
    }

    void OnDisable()
    {
        BackButtonManager.CloseWindow(gameObject);
    }
    #endregion

    #region - Button Click Event -
    public void OnClickClose()
    {
        // The range check skips deselection when nothing is selected (0) or the index is past the
        // tab list. Resetting to 0 lets SetData(1) on the next enable pass its same-index guard.
        if(1 <= _curObjectIndex && _areaTabItemList.Count >= _curObjectIndex)
            _areaTabItemList[_curObjectIndex - 1].SendMessage("SetSelect", false);

        _curObjectIndex = 0;

        gameObject.SetActive(false);
    }
    #endregion

    #region - Button Click Event -
    
    void SetData(int _objectIndex)
    {
        // Choosing the current object again does nothing; for example, SetData(1) while
        // _curObjectIndex is 1 skips both the tab highlight and the row refresh.
        if (_objectIndex == _curObjectIndex)
            return;

        SelectAreaTabItem(_objectIndex);
        SetRewardInfoItem();
    }
    #endregion

    #region - Area Tab Function -
    void SetAreaTabItem()
    {
        // Tab i shows object i + 1, so tab 0 is object 1, which matches the _objectIndex - 1
        // lookup in SelectAreaTabItem.
        for (int i = 0, count = _transformAreaTabItems.Length; i < count; i++)
        {
            _areaTabItemList[i].SendMessage("SetData", TerritorialData.GetObjectData(i + 1));
        }
    }

    void SelectAreaTabItem(int _objectIndex)
    {
        // There is no range check here, so _objectIndex must be between 1 and the tab count.
        _areaTabItemList[_objectIndex - 1].SendMessage("SetSelect", true);

        if (1 <= _curObjectIndex && _areaTabItemList.Count >= _curObjectIndex)
            _areaTabItemList[_curObjectIndex - 1].SendMessage("SetSelect", false);

        _curObjectIndex = _objectIndex;
    }
    #endregion

    #region - Reward Info Item -
    void SetRewardInfoItem()
    {
        DuelBattleTierBasic duelBattleTierBasic = DuelModeData.GetTierBasic(DuelModeManager.GetWeekRank(), DuelModeManager.GetWeekRating());
        if (duelBattleTierBasic == null)
            return;

        // The player's duel tier index is turned into a row position; a position that matches no
        // row leaves every row unfocused.
        int arrayIndex = TerritorialData.GetArrayIndexByCurrentTier(duelBattleTierBasic._index);

        // Every row is refreshed for the selected area; only the row of the player's current tier,
        // if one maps to it, is in focus.
        for (int i = 0, count = _rewardInfoItemList.Count; i < count; i++)
        {
            _rewardInfoItemList[i].SendMessage("SetFocus", arrayIndex == i);
            // The object index is sent before SetInfo because each row samples its maximum reward
            // from that object.
            _rewardInfoItemList[i].SendMessage("SetObjectIndex", _curObjectIndex);
            _rewardInfoItemList[i].SendMessage("SetInfo", TerritorialData.GetTierBasicByArrayIndex(i));
        }
    }

    void SetLastTierInfo()
    {
        DuelBattleTierBasic duelBattleTierBasic = DuelModeData.GetTierBasic(DuelModeManager.GetWeekRank(), DuelModeManager.GetWeekRating());
        if (duelBattleTierBasic == null)
            return;

        _objectLastTierName.SendMessage("SetText", duelBattleTierBasic._tierName);
        _objectLastTierIcon.SendMessage("ChangeSpriteByPath", duelBattleTierBasic._tierIconPath);
        _objectLastTierSort.SendMessage("Sort");
    }
    #endregion

    #region - Event Function -
    void OnClose()
    {
        OnClickClose();
    }
    #endregion

    #region - Create Function -
    void CreateAreaTabItem()
    {
        // Both create methods add items in anchor order, which the index arithmetic elsewhere
        // depends on; a null anchor array leaves the list empty.
        if (_transformAreaTabItems == null)
            return;

        for (int i = 0, count = _transformAreaTabItems.Length; i < count; i++)
        {
            var _object = (GameObject)Instantiate(Resources.Load("Prefabs/TerritorialGUI/TerritorialAreaTabItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            var _trans = _object.transform;

            _trans.parent = _transformAreaTabItems[i];
            _trans.localScale = Vector3.one;
            _trans.localPosition = Vector3.zero;

            _object.SendMessage("SetEventTrigger", gameObject);

            _areaTabItemList.Add(_object);
        }
    }

    void CreateRewardInfoItem()
    {
        if (_transformRewardInfoItems == null)
            return;

        for (int i = 0, count = _transformRewardInfoItems.Length; i < count; i++)
        {
            var _object = (GameObject)Instantiate(Resources.Load("Prefabs/TerritorialGUI/TerritorialRewardInfoItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            var _trans = _object.transform;

            _trans.parent = _transformRewardInfoItems[i];
            _trans.localScale = Vector3.one;
            _trans.localPosition = Vector3.zero;

            _rewardInfoItemList.Add(_object);
        }
    }
    #endregion
}
