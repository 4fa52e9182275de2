/*
 * Spends equipment pieces from one item inventory entry to summon equipment. On success it removes
 * the piece cost locally, adds the granted goods and tells the owner window which item code
 * dropped. No completion delegate is passed to the base. The owner window learns the result
 * through its OnCompleteSummon message.
 */
using System;
using UnityEngine;

public class EquipmentPieceSummonRequest : WebRequestBasic
{
    private GameObject _objectOwnerWindow;
    private ItemInvenBasic _itemInvenBasic;

    public EquipmentPieceSummonRequest(ItemInvenBasic _invenBasic, GameObject _ownerWindow) : base("equipPieceSummon", null)
    {
        this._itemInvenBasic = _invenBasic;
        this._objectOwnerWindow = _ownerWindow;
        base._requestJson.AddField("inven_index", _invenBasic.GetIndex().ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _returnCode = int.Parse(base.GetJsonToString(_json, "result"));
        switch (_returnCode)
        {
            case 0:
                {
                    // The piece cost comes from the resource record for the item's code; without
                    // that record the method returns through RequestComplete with -3 before any
                    // local data changes.
                    ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(this._itemInvenBasic.GetCode());
                    if (_resourcesBasic == null)
                    {
                        return base.RequestComplete(-3);
                    }
                    // The amount removed is the record's _magicValue1 cast to int, taken under
                    // currency type 6 and the item's code.
                    UserDataManager.RemoveUserCurrencyByClient(6, this._itemInvenBasic.GetCode(), (int) _resourcesBasic._magicValue1);
                    int _droppedItemCode = 0;
                    int i = 0;
                    int count = _json.Count;

                    while (i < count)
                    {
                        JSONObject data = _json[i];
                        if (data.GetField("index") != null)
                        {
                            RandomGoodsBasic _goodsBasic = new RandomGoodsBasic();
                            uint _index = Convert.ToUInt32(base.GetJsonToString(data, "index"));
                            _goodsBasic._type = Convert.ToInt32(base.GetJsonToString(data, "type"));
                            _goodsBasic._code = Convert.ToInt32(base.GetJsonToString(data, "code"));
                            _goodsBasic._count = Convert.ToInt32(base.GetJsonToString(data, "count"));
                            UserDataManager.AddUserItemByClient(_index, _goodsBasic._type, _goodsBasic._code, _goodsBasic._count);
                            // Only the first dropped code is reported to the window. Any further
                            // drops are still added to the user's items but only logged; with
                            // drops 501 then 502 the window receives 501.
                            if (_droppedItemCode == 0)
                            {
                                _droppedItemCode = _goodsBasic._code;
                            }
                            else
                            {
                                Debug.LogWarning("EquipmentPieceSummonRequest : Many Item Drop!!! - " + _goodsBasic._type + "," + _goodsBasic._code + "," + _goodsBasic._count);
                            }
                        }
                        i++;
                    }
                    // The message is sent only while the window is active in the hierarchy; the
                    // local changes above are applied either way.
                    if (this._objectOwnerWindow.activeInHierarchy)
                    {
                        this._objectOwnerWindow.SendMessage("OnCompleteSummon", _droppedItemCode);
                    }
                    break;
                }

            // Code 1 shows a message box and returns without calling RequestComplete.
            case 1:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(0x96b), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return _returnCode;
            default:
                return base.RequestComplete(_returnCode);
        }
        return base.RequestComplete(_returnCode);
    }

    private enum EquipmentSummonResult
    {
        SUMMON_NOT_ENOUGH_PIECE = 1
    }
}
