using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// One reward row for a returning player; _day is assigned from the row's position when the table
/// loads.
/// </summary>
public class ReturnsAttendanceRewardBasic
{
    public int _day;
    public int _textCode;
    public string _imagePath;
    public int _itemType;
    public int _itemCode;
    public int _itemCount;

    /// <summary>
    /// Deserialization leaves this empty; SetLocalText fills it in after the load.
    /// </summary>
    public string _text = string.Empty; // Xml 초기화는 로컬 text 없이 초기화 된다. 사용중이던 xml을 복사해서 쓰는건 좋은 방법이 아닌듯 하다.

    public void SetLocalText()
    {
        _text = LocalTextData.GetLocalText(_textCode);
    }
}

public class ReturnsAttendanceRewardBasicList
{
    public string _npcPrefab;

    [XmlElement(Type = typeof(ReturnsAttendanceRewardBasic))]
    public List<ReturnsAttendanceRewardBasic> _itemList;
}
