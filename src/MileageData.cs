/*
 * Tracks which mileage reward tier a player has reached, based on the count of one inventory item.
 * The tier table is loaded lazily, and Init resolves its names. CheckCurrentMileage derives the
 * current tier from an item's count and records whether the change should raise a new-tier alarm.
 * IsNewCurrentMileage reports that alarm once and then clears it. ReGameInit resets the table, the
 * current tier and the alarm flag together.
 */
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;

public class MileageBasic
{
    public int _index;
    public int _itemType;
    public int _itemCode;
    public int _itemCount;
    public int _mileageCount;

    public int _nameCode;
    public string _iconName;
    public string _name;
}

public class MileageBasicList
{
    public int _mileageType;
    public int _mileageCode;
    [XmlElement(typeof(MileageBasic))]
    public List<MileageBasic> _itemList;
    
    //---------------------------------------------------------------------------------------//
    // Public Functions
    //---------------------------------------------------------------------------------------//
    public void Init()
    {
        for (int i = 0, iend = _itemList.Count; i < iend; ++i)
        {
            _itemList[i]._name = LocalTextData.GetLocalText(_itemList[i]._nameCode);
        }
    }
}

public static class MileageData
{
    static MileageBasicList _mileageBasicList = null;
    /// <summary>
    /// Set only by an alarmed change to a first or higher tier, and cleared when read.
    /// </summary>
    static bool             _newCurrentMileage = false;
    static MileageBasic     _currentMileageBasic = null;

    //---------------------------------------------------------------------------------------//
    // Public Functions
    //---------------------------------------------------------------------------------------//
    public static void ReGameInit()
    {
        _mileageBasicList = null;
        _newCurrentMileage = false;
        _currentMileageBasic = null;
    }

    static void LoadXML()
    {
        if (_mileageBasicList == null)
        {
            _mileageBasicList = XmlManager.LoadXML("MileageBasicList", typeof(MileageBasicList)) as MileageBasicList;
            _mileageBasicList.Init();
        }
    }

    public static int GetMileageType()
    {
        LoadXML();
        return _mileageBasicList._mileageType;
    }

    public static int GetMileageCode()
    {
        LoadXML();
        return _mileageBasicList._mileageCode;
    }

    public static MileageBasic GetCurrentMileage()
    {
        // Returns whatever CheckCurrentMileage last stored, without loading the table; it is null
        // before any check.
        return _currentMileageBasic;
    }

    public static void CheckCurrentMileage(ItemInvenBasic _itemInvenBasic, bool _alarm = false)
    {
        LoadXML();

        if (_itemInvenBasic == null)
            return;

        // Only category 1 items whose code equals the table's mileage code affect the tier.
        if (_itemInvenBasic.GetCategory() != 1)
            return;

        if (GetMileageCode() != _itemInvenBasic.GetCode())
            return;

        MileageBasic basic = GetMileageBasicByCount(_itemInvenBasic.GetCount());

        // Reference comparison: nothing changes while the count stays inside the same tier.
        if (_currentMileageBasic != basic)
        {
            if (_alarm)
            {
                _newCurrentMileage = true;

                // Dropping below every tier, or moving to a lower index, clears the alarm;
                // reaching a first tier or a higher index keeps it set. For example, index 2 to 3
                // raises the alarm, but 3 to 1 does not.
                if (basic == null)
                {
                    _newCurrentMileage = false;
                }
                else if (_currentMileageBasic != null && _currentMileageBasic._index > basic._index)
                {
                    _newCurrentMileage = false;
                }
            }

            _currentMileageBasic = basic;
        }
    }

    public static bool IsNewCurrentMileage()
    {
        if (_currentMileageBasic == null)
            return false;

        bool result = _newCurrentMileage;
        // Reading consumes the flag, so a second call returns false until the next alarmed change.
        _newCurrentMileage = false;
        return result;
    }

    public static List<MileageBasic> GetMileageList()
    {
        LoadXML();
        return _mileageBasicList._itemList;
    }

    public static MileageBasic GetMileageBasicByCount(int _count)
    {
        LoadXML();

        MileageBasic basic = null;

        for (int i = 0, iend = _mileageBasicList._itemList.Count; i < iend; ++i)
        {
            // Keeps the last entry whose threshold the count meets. With ascending thresholds 0,
            // 100 and 300, a count of 150 gives the 100 entry, and a count below every threshold
            // gives null.
            if (_count >= _mileageBasicList._itemList[i]._mileageCount)
            {
                basic = _mileageBasicList._itemList[i];
            }
        }

        return basic;
    }

    public static MileageBasic GetMileageBasicByHighClass()
    {
        LoadXML();

        MileageBasic basic = null;

        for (int i = 0, iend = _mileageBasicList._itemList.Count; i < iend; ++i)
        {
            // Picks the entry with the largest threshold. The comparison is strict, so on ties the
            // earliest entry wins; an empty table gives null.
            if (basic == null)
            {
                basic = _mileageBasicList._itemList[i];
            }
            else if (basic._mileageCount < _mileageBasicList._itemList[i]._mileageCount)
            {
                basic = _mileageBasicList._itemList[i];
            }
        }

        return basic;
    }
}
