/*
 * Holds the settings for a shop-move message box: the target shop tab, a BB-code flag, the top and
 * bottom label colours, an optional trigger object with a close-callback name, and an icon path.
 * Each constructor sets the tab. The first two apply the same default pair of label colours, and
 * the third takes both colours from the caller.
 */
using UnityEngine;

public class ShopMoveMessageBoxData
{
    public ShopTabType _shopTabType;
    public bool _bbCode;
    public Color32 _labelTopColor;
    public Color32 _labelBottomColor;
    public GameObject _objectEventTrigger;
    /// <summary>
    /// No constructor changes this default icon path, so callers change it by assigning the field.
    /// </summary>
    public string _iconPath = "GUI1*textbar_char1";
    public string _closeFuc = string.Empty;

    public ShopMoveMessageBoxData(ShopTabType _type, bool _bb = false)
    {
        _shopTabType = _type;
        _bbCode = _bb;
        _labelTopColor = new Color32(
            254, 252, 230, byte.MaxValue);
        _labelBottomColor = new Color32(
            247, 223, 154, byte.MaxValue);
    }

    public ShopMoveMessageBoxData(ShopTabType _type, GameObject _object, string _fuc)
    {
        _shopTabType = _type;
        _bbCode = false;
        _objectEventTrigger = _object;
        _closeFuc = _fuc;
        _labelTopColor = new Color32(
            254, 252, 230, byte.MaxValue);
        _labelBottomColor = new Color32(
            247, 223, 154, byte.MaxValue);
    }

    public ShopMoveMessageBoxData(
        ShopTabType _type, Color32 _topColor, Color32 _bottomColor)
    {
        _shopTabType = _type;
        _bbCode = false;
        _labelTopColor = _topColor;
        _labelBottomColor = _bottomColor;
    }
}
