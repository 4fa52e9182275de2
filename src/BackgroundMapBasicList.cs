using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class BackgroundMapBasic
{
    public int _index;
    public string _playMapPath;
    /// <summary>
    /// The defaults "none" and an all-ones color apply when the XML row omits these fields.
    /// </summary>
    public string _playExtendMapEffect = "none"; //#16854 FUI_ChapterChange : 확장 맵 뒤로 보이는 이팩트
    public float _playMapWidth;
    public string _playMapUIColor = "1.0*1.0*1.0*1.0"; //#16854 FUI_ChapterChange : 맵 별 UI 색깔
    public string _bgmSound;
    public string _uiMapPath;
}

public class BackgroundMapBasicList
{
    [XmlElement(Type = typeof(BackgroundMapBasic))]
    public List<BackgroundMapBasic> _itemList;
}
