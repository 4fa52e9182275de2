/*
 * Shows a character's buffs as a row of pooled icons. SetBattleCharData hides all icons and lays
 * out the visible buffs from scratch. BuffListUpdate then refreshes remaining turns and magic
 * values, appends flickering icons for new buffs, hides icons whose buffs are gone and repacks the
 * row. Each placed icon gets a unique index from _currentIndex, which OnSelectTrigger uses to find
 * the buff and open its tooltip. Buffs without basic data, or whose big icon is "none", are not
 * shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameWidgetCharBuffList : MonoBehaviour
{
    public GameObject _objectBattleCharDataToolTip;
    public Vector3 _iconPosition;
    public Vector3 _iconNextPosition;

    private BattleCharData _battleCharData;
    /// <summary>
    /// Grows by one for each icon placed and is never reset, so an index identifies a single
    /// placement: the first buff placed gets 1, the next gets 2.
    /// </summary>
    private uint _currentIndex = 0;

    /// <summary>
    /// Links a shown buff to its icon and to the index that was sent to that icon.
    /// </summary>
    private struct CharBuffData
    {
        public uint _index;
        public BuffParent _buffParent;
        public GameObject _objectIcon;

        public CharBuffData(uint _idx, BuffParent _parent, GameObject _object)
        {
            _index = _idx;
            _buffParent = _parent;
            _objectIcon = _object;
        }
    }

    private List<GameObject> _objectIconPool = new List<GameObject>();
    private List<CharBuffData> _charBuffList = new List<CharBuffData>();

    /// <summary>
    /// Any pooled icon that is not active in the hierarchy is reused. A new one is created from the
    /// prefab only when all pooled icons are in use; it is scaled to half size and registered with
    /// the tooltip object as an object to ignore.
    /// </summary>
    private GameObject GetBuffIcon()
    {
        int i, max;

        for (i = 0, max = _objectIconPool.Count; i < max; ++i)
        {
            if (_objectIconPool[i].activeInHierarchy)
            {
                continue;
            }

            return _objectIconPool[i];
        }

        GameObject objectIcon = Instantiate(Resources.Load("Prefabs/Icon/BuffIcon", typeof(GameObject)) 
                as GameObject, Vector3.zero, Quaternion.identity);

        Transform trans = objectIcon.transform;

        trans.parent = transform;
        trans.localScale = new Vector3(0.5f, 0.5f, 1f);
        trans.localPosition = Vector3.zero;

        _objectIconPool.Add(objectIcon);
        
        _objectBattleCharDataToolTip.SendMessage("AddIgnoreObject", objectIcon);

        return objectIcon;
    }

    /// <summary>
    /// Hidden icons stay in the pool so GetBuffIcon can reuse them.
    /// </summary>
    private void AllLeaveIcon()
    {

        _charBuffList.Clear();

        for (int i = 0, max = _objectIconPool.Count; i < max; ++i)
        {
            _objectIconPool[i].SetActive(false);
        }
    }

    private void SetBattleCharData(BattleCharData _charData)
    {
        AllLeaveIcon();

        _battleCharData = _charData;

        // A dead character shows no buffs, and AllLeaveIcon has already hidden its icons.
        if(_battleCharData.IsDie())
        {
            return;
        }

        Vector3 newPosition = _iconPosition;

        List<BuffParent> parent = _battleCharData.GetBuffList();

        for (int i = 0, max = parent.Count; i < max; ++i)
        {
            if (parent[i].GetBuffBasic() == null)
            {
                continue;
            }
            else if (parent[i].GetBuffBasic()._buffBigIcon == "none")
            {
                continue;
            }

            // Each icon goes at _iconPosition plus one _iconNextPosition per buff already shown,
            // so skipped buffs take no space. This full rebuild shows no flicker.
            AddBuffList(parent[i], newPosition, false);

            newPosition += _iconNextPosition;
        }
    }

    private void AddBuffList(BuffParent _parent, Vector3 _position, bool _newEffect)
    {
        _currentIndex++;

        GameObject objectIcon = GetBuffIcon();

        objectIcon.SetActive(true);
        objectIcon.SendMessage("SetBuffParent", _parent);
        objectIcon.SendMessage("MovePositionDirect", _position);
        objectIcon.SendMessage("SetEventTrigger", gameObject);
        objectIcon.SendMessage("SetUniqueIndex", _currentIndex);

        if (_newEffect)
        {
            objectIcon.SendMessage("ShowFlicker");
        }

        _charBuffList.Add(new CharBuffData(_currentIndex, _parent, objectIcon));
    }

    private void BuffListUpdate()
    {
        int i = 0, max = 0;

        // For a dead character the icons are hidden once; the count check keeps later updates from
        // clearing again.
        if (_battleCharData != null && _battleCharData.IsDie())
        {
            if (_charBuffList.Count > 0)
            {
                AllLeaveIcon();
            }

            return;
        }

        for (i = 0, max = _charBuffList.Count; i < max; ++i)
        {
            CharBuffData charBuffData = _charBuffList[i];
            charBuffData._objectIcon.SendMessage("UpdateRemainTrun");

            CharBuffData charBufffData2 = _charBuffList[i];
            charBufffData2._objectIcon.SendMessage("UpdateRemainMagicValue");
        }
        
        // New icons are appended after the current ones. With 3 icons shown, the first new buff
        // goes to _iconPosition + 3 * _iconNextPosition.
        Vector3 position = _iconPosition + _iconNextPosition * _charBuffList.Count;

        List<BuffParent> buffList = _battleCharData.GetBuffList();

        for (i = 0, max = buffList.Count; i < max; ++i)
        {
            if (buffList[i].GetBuffBasic() == null)
            {
                continue;
            }
            else if(buffList[i].GetBuffBasic()._buffBigIcon == "none")
            {
                continue;
            }

            if (IsNewBuff(buffList[i]))
            {
                AddBuffList(buffList[i], position, true);

                position += _iconNextPosition;
            }
        }

        bool isDelete = false;

        // The index advances only when nothing is removed, because RemoveAt shifts the next entry
        // into the current position.
        for (i = 0; i < _charBuffList.Count; )
        {
            if (IsDeleteBuff(buffList, _charBuffList[i]._buffParent))
            {
                isDelete = true;

                CharBuffData charBuff = _charBuffList[i];
                charBuff._objectIcon.SetActive(false);
                _charBuffList.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }

        // Example: with icons at positions 0, 1 and 2 and the buff at 1 gone, the two remaining
        // entries move to positions 0 and 1. A new icon that was appended after a removed one is
        // pulled forward the same way.
        if (isDelete)
        {
            //이전 아이콘을 없앴으니 재정렬
            position = _iconPosition;

            for (i = 0, max = _charBuffList.Count; i < max; ++i)
            {
                _charBuffList[i]._objectIcon.SendMessage("MovePosition", position);

                position += _iconNextPosition;
            }
        }
    }

    /// <summary>
    /// A buff counts as new when no current entry holds the same BuffParent when compared with ==.
    /// </summary>
    private bool IsNewBuff(BuffParent _parent)
    {
        for (int i = 0, max = _charBuffList.Count; i < max; ++i)
        {
            if (_charBuffList[i]._buffParent == _parent)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when the buff no longer appears in the character's current list.
    /// </summary>
    private bool IsDeleteBuff(List<BuffParent> _list, BuffParent _parent)
    {
        for (int i = 0, max = _list.Count; i < max; ++i)
        {
            if (_list[i] == _parent)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Finds the entry with the given index and shows the tooltip for its buff. An unknown index,
    /// or a missing FindObjectManager instance, does nothing.
    /// </summary>
    private void OnSelectTrigger(uint _index)
    {
        for (int i = 0, max = _charBuffList.Count; i < max; ++i)
        {
            CharBuffData charBuffData = _charBuffList[i];

            if (charBuffData._index == _index)
            {
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetBuffTooltip(new SkillBuffTooltipData(_charBuffList[i]._buffParent.GetBuffBasic()));
                }

                break;
            }
        }
    }
}
