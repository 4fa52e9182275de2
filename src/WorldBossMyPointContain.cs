/*
 * Lays out one point slot per allowed daily battle of a boss, reusing pooled items from the
 * WorldBossMyPointItem prefab. Each slot shows the battle number, its point score and a focus
 * marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldBossMyPointContain : MonoBehaviour
{
    public float _distance;

    Transform _transform;
    List<GameObject> _listMyPointItem = new List<GameObject>();

    void Awake()
    {
        _transform = transform;
    }

    void SetData(WorldBossBasic _worldBossBasic)
    {
        // All pooled items are hidden first, so GetItem hands them out in list order and the i-th
        // call returns _listMyPointItem[i], which the position step relies on.
        InitItemActive();

        int playCount = _worldBossBasic._enableBattleCount;
        int currentCount = WorldBossManager.UserInfo.DailyPlayCount;
        List<int> scoreList = WorldBossManager.UserInfo.DailyPlayPointList;

        for (int i = 0; i < playCount; i++)
        {
            GameObject _object = GetItem();
            _object.SetActive(true);

            _object.SendMessage("SetPlayCount", i + 1);

            int intTemp = 0;
            // Battles without a recorded score show 0.
            if (i < scoreList.Count)
            {
                intTemp = scoreList[i];
            }
            _object.SendMessage("SetPoint", intTemp);
            // Focus goes to the slot whose index equals battles allowed minus battles played. With
            // 3 allowed and 1 played, index 2 (labelled 3) is focused; with 0 played, no slot is.
            _object.SendMessage("SetFocus", (playCount - currentCount == i));

            Transform posTr = _listMyPointItem[i].transform;
            // Slots run right to left: with 3 battles and _distance 100, battle 1 sits at x 200,
            // battle 2 at 100 and battle 3 at 0.
            posTr.localPosition = new Vector3(_distance * (playCount - (i + 1)), 0, 0);

        }
    }

    void InitItemActive()
    {
        for (int i = 0, length = _listMyPointItem.Count; i < length; i++)
        {
            _listMyPointItem[i].SetActive(false);
        }
    }

    GameObject GetItem()
    {
        for (int i = 0, length = _listMyPointItem.Count; i < length; i++)
        {
            if (_listMyPointItem[i].activeInHierarchy == false)
            {
                return _listMyPointItem[i];
            }
        }

        // A new item is created only when every pooled one is in use, and it is added inactive so
        // the caller activates it.
        GameObject _objectMyPointItem = Instantiate(Resources.Load("Prefabs/WorldBoss/WorldBossMyPointItem", typeof(GameObject))
            as GameObject, Vector3.zero, Quaternion.identity);

        Transform _myObjectPointTransform = _objectMyPointItem.transform;

        _myObjectPointTransform.parent = _transform;
        _myObjectPointTransform.localScale = Vector3.one;
        _myObjectPointTransform.localPosition = Vector3.zero;

        _objectMyPointItem.SetActive(false);
        _listMyPointItem.Add(_objectMyPointItem);

        return _objectMyPointItem;
    }
}
