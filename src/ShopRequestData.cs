using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Carries one shop purchase request: the shop type, the window that opened it, what is being
/// bought and optional callbacks. Two constructors are offered: one for plain goods and one for
/// costumes.
/// </summary>
public class ShopRequestData
{
    public int _objectIndex;
    public uint _eventIndex;
    public ShopType _shopType;
    public GameObject _objectShopWindow;
    public GoodsDataBasic _goodsDataBasic;
    public CostumeBasic _costumeBasic;
    public int _costumePlaceType;
    public UnityAction _onMsgX;
    public UnityAction _onMsgOk;
    public UnityAction _onCompleteProcess;

    /// <summary>
    /// In the goods form, _costumeBasic stays null and _costumePlaceType stays 0. Each callback,
    /// and the event index, may be left at its default of null or 0.
    /// </summary>
    public ShopRequestData(int _objIndex, ShopType _type, GoodsDataBasic _basic, GameObject _object, UnityAction _completeProcess = null, UnityAction _msgOk = null, UnityAction _msgX = null, uint _eIndex = 0)
    {
        this._objectIndex = _objIndex;
        this._shopType = _type;
        this._goodsDataBasic = _basic;
        this._objectShopWindow = _object;
        this._onMsgX = _msgX;
        this._onMsgOk = _msgOk;
        this._onCompleteProcess = _completeProcess;
        this._eventIndex = _eIndex;
    }

    /// <summary>
    /// In the costume form, _objectIndex and _eventIndex stay 0, and a GoodsDataBasic is built from
    /// the costume so code reading _goodsDataBasic works for both kinds.
    /// </summary>
    public ShopRequestData(int _placeType, ShopType _type, CostumeBasic _basic, GameObject _object, UnityAction _completeProcess = null, UnityAction _msgOk = null, UnityAction _msgX = null)
    {
        this._costumePlaceType = _placeType;
        this._shopType = _type;
        this._costumeBasic = _basic;
        this._objectShopWindow = _object;
        // This reads the field _costumeBasic, not the parameter, so the assignment above must come
        // first. The code, buy type, buy code and buy count are copied from the costume.
        this._goodsDataBasic = new GoodsDataBasic(0, 16, _costumeBasic._costumeCode, 1, _costumeBasic._buyType, _costumeBasic._buyCode, _costumeBasic._buyCount, 1);
        this._onMsgX = _msgX;
        this._onMsgOk = _msgOk;
        this._onCompleteProcess = _completeProcess;
        this._eventIndex = 0;
    }
}
