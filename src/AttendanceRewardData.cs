/*
 * Lazily loads the attendance and returning-user attendance reward tables and serves them, along
 * with a dictionary that groups the attendance rows by tab. Every accessor calls LoadXML first,
 * and each table loads only while its field is null. The first load of each table numbers the days
 * and builds the tab dictionary. ReGameInit nulls both tables and clears the dictionary, so the
 * next access rebuilds the dictionary from the reloaded rows.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AttendanceRewardData
{
    private static AttendanceRewardBasicList _attendanceRewardBasicList = null;
    /// <summary>
    /// Filled only while the attendance table is freshly loaded; ReGameInit clears it together with
    /// nulling that table, so a reload does not add the same rows twice.
    /// </summary>
    private static Dictionary<int, List<AttendanceRewardBasic>> _dicAttendanceRewardBasicList = new Dictionary<int, List<AttendanceRewardBasic>>();
    private static ReturnsAttendanceRewardBasicList _returnsAttendanceRewardBasicList = null;

    public static void ReGameInit()
    {
        _attendanceRewardBasicList = null;
        _returnsAttendanceRewardBasicList = null;
        _dicAttendanceRewardBasicList.Clear();
    }

    private static void LoadXML()
    {
        if(_attendanceRewardBasicList == null)
        {
            _attendanceRewardBasicList = XmlManager.LoadXML("AttendanceReward", typeof(AttendanceRewardBasicList)) as AttendanceRewardBasicList;          

            int iMax = _attendanceRewardBasicList._itemList.Count;
            for(int i = 0; i < iMax; i++)
            {
                // 인덱스는 1부터 시작
                int tabIndex = _attendanceRewardBasicList._itemList[i]._tabIndex;

                if (!_dicAttendanceRewardBasicList.ContainsKey(tabIndex))
                {
                    _dicAttendanceRewardBasicList.Add(tabIndex, new List<AttendanceRewardBasic>());
                }

                // The day counts across the whole file, not within a tab: with tabs 1, 1, 2, the
                // third row gets day 3 in tab 2's list.
                _attendanceRewardBasicList._itemList[i]._day = i + 1;
                _dicAttendanceRewardBasicList[tabIndex].Add(_attendanceRewardBasicList._itemList[i]);                
            }
        }

        if (_returnsAttendanceRewardBasicList == null)
        {
            _returnsAttendanceRewardBasicList = XmlManager.LoadXML("ReturnsAttendanceReward", typeof(ReturnsAttendanceRewardBasicList)) as ReturnsAttendanceRewardBasicList;      
            
            for(int i = 0 , iMax =_returnsAttendanceRewardBasicList._itemList.Count; i < iMax; i++)
            {
                // Days count from 1 in file order, and each row's text is looked up once here.
                _returnsAttendanceRewardBasicList._itemList[i]._day = i + 1;
                _returnsAttendanceRewardBasicList._itemList[i].SetLocalText();
            }
        }
    }

    public static AttendanceRewardBasicList GetAttendanceRewardBasicList()
    {
        LoadXML();
        return _attendanceRewardBasicList;
    }

    public static ReturnsAttendanceRewardBasicList GetReturnAttendanceRewardBasicList()
    {
        LoadXML();
        return _returnsAttendanceRewardBasicList;
    }

    public static int GetReturnAttendanceRewardBasicListCount()
    {
        LoadXML();
        return _returnsAttendanceRewardBasicList._itemList.Count;
    }

    public static Dictionary<int, List<AttendanceRewardBasic>> GetDicAttendanceRewardBasicList()
    {
        LoadXML();
        // Returns the live dictionary, not a copy.
        return _dicAttendanceRewardBasicList;
    }

    public static string GetWeekLastRewardName(int _array)
    {
        string resultName = string.Empty;
        LoadXML();

        List<AttendanceRewardBasic> _basic = null;
        if (_dicAttendanceRewardBasicList.ContainsKey(_array))
        {
            _dicAttendanceRewardBasicList.TryGetValue(_array, out _basic);
        }

        // Names the last reward of the given tab. An unknown tab, an empty list, an unhandled
        // element type or a failed lookup all leave the name empty.
        if (_basic != null && _basic.Count != 0)
        {
            AttendanceRewardBasic attend = _basic[_basic.Count - 1];
            
            // The item type picks the source: character, equipment, resource and random box names
            // come from their own tables, and currency types share GetCurrencyNameNoneBB keyed by
            // the type value.
            switch((ElementType)attend._itemType)
            {
                case ElementType.ET_CHAR:
                    {
                        CharBasic cBasic = CharInfoData.GetCharBasicByCode(attend._itemCode);
                        if (cBasic != null)
                        {
                            resultName = cBasic._name;
                        }
                    }
                    break;
                case ElementType.ET_EQUIP:
                    {
                        EquipmentBasic eBasic = EquipmentInfoData.GetEquipmentByCode(attend._itemCode);
                        if (eBasic != null)
                        {
                            resultName = eBasic._mainBasic._name;
                        }
                    }
                    break;
                case ElementType.ET_RESOURCES:
                    {
                        ResourcesBasic rBasic = ResourcesData.GetResourcesBasicByCode(attend._itemCode);
                        if (rBasic != null)
                        {
                            resultName = rBasic._nameNoneBB;
                        }
                    }
                    break;

                case ElementType.ET_RANDOM_BOX:
                    {
                        RandomBoxBasic rBasic = RandomBoxData.GetRandomBoxBasic(attend._itemCode);
                        if (rBasic != null)
                        {
                            resultName = rBasic._nameNoneBB;
                        }
                    }
                    break;
                case ElementType.ET_DUELSWORD:
                case ElementType.ET_GOLD:
                case ElementType.ET_JEWELRY:
                case ElementType.ET_ESCORTSTONE:
                case ElementType.ET_ENERGY:
                case ElementType.ET_MOVEMENT:
                case ElementType.ET_MEDAL:
                case ElementType.ET_HONORPOINT:
                case ElementType.ET_ARENASWORD:
                case ElementType.ET_NEWSTAR_DUELSWORD:
                case ElementType.ET_MONSTER_HORN:
                    {
                        resultName = LocalTextData.GetCurrencyNameNoneBB(attend._itemType);
                    }
                    break; 
                default:
                    break;
            }
        }

        return resultName;
    }

    public static string GetAttendanceRewardBigIcon(int _array)
    {
        LoadXML();
        // _array is a 0-based position in the icon list; an out-of-range position gives an empty
        // string instead of throwing.
        if(_array < 0 || _array >= _attendanceRewardBasicList._attendanceRewardBigIcon.Count)
        {
            return string.Empty;
        }
        return _attendanceRewardBasicList._attendanceRewardBigIcon[_array];
    }

    public static int GetAttendanceBasicCount()
    {
        LoadXML();
        return _attendanceRewardBasicList._itemList.Count;
    }

    public static AttendanceRewardBasic GetAttendanceBasicBySetData(AttendanceSetData _data)
    {
        LoadXML();
        // Returns the row at position count - 1, so a count of 1 gives the first row, and a count
        // of 0, a negative count or a count past the end gives null.
        for(int i = 0; i < _attendanceRewardBasicList._itemList.Count; i++)
        {
            if (i == _data.GetAttendanceCount() - 1)
            {
                return _attendanceRewardBasicList._itemList[i];
            }
        }
        return null;
    }
}
