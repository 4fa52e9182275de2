/*
 * Requests an option smelt on one item slot. On success it writes the returned code into the local
 * copy of that item, charges the costs held in the parsing group passed at construction, and
 * reports mission 81. Slot type 0 updates an equipment inventory entry, while types 1 and 2 update
 * the first or second slot of a character inventory entry. Codes 1 to 3 show a message box, and
 * codes 2 and 3 also send SmeltingError to the owner GameObject.
 */
using System;
using UnityEngine;

public class EquipmentOptionSmelting : WebRequestBasic
{
    private GameObject _objectOwner;
    /// <summary>
    /// Cost source for the smelt; its gold and currency fields are charged locally only after the
    /// server reports success.
    /// </summary>
    private RuneParsingCodeGroupBasic _equipmentPasingBasic;

    public EquipmentOptionSmelting(uint _inven_index, GameObject _obj, RuneParsingCodeGroupBasic _parsingBasic, int _equipSlotType, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("equipOptionSmelt", _onDelegate)
    {
        this._objectOwner = _obj;
        this._equipmentPasingBasic = _parsingBasic;
        base._requestJson.AddField("inven_index", _inven_index.ToString());
        base._requestJson.AddField("slot_type", _equipSlotType.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _returnCode = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (_returnCode)
        {
            case 0:
                {
                    uint _inven_index = Convert.ToUInt32(base.GetJsonToString(_json, "inven_index"));
                    int _code = Convert.ToInt32(base.GetJsonToString(_json, "code"));
                    int _slotType = Convert.ToInt32(base.GetJsonToString(_json, "slot_type"));

                    // The slot type is read from the reply, not from the constructor argument; a
                    // type other than 0, 1 or 2 finds the character entry but changes nothing.
                    if (_slotType == 0)
                    {
                        EquipInvenBasic _invenBasic = EquipInvenManager.GetEquipInvenByIndex(_inven_index);
                        // An index not found locally is skipped, but the costs below are still
                        // charged.
                        if (_invenBasic != null)
                        {
                            _invenBasic.SetCode(_code);
                        }
                    }
                    else
                    {
                        CharInvenBasic _charBasic = CharInvenManager.GetCharInvenByIndex(_inven_index);
                        if (_charBasic != null)
                        {
                            if (_slotType == 1)
                            {
                                _charBasic.SetSlot1(_code);
                            }
                            else if (_slotType == 2)
                            {
                                _charBasic.SetSlot2(_code);
                            }
                        }
                    }

                    if (this._equipmentPasingBasic != null)
                    {
                        UserDataManager.UserData.AddGoldByClient(-this._equipmentPasingBasic._optionSmeltingGold);
                        // Gold is charged whenever the group is set, while currency is removed
                        // only when _count is non-zero.
                        if (this._equipmentPasingBasic._count != 0)
                        {
                            UserDataManager.RemoveUserCurrencyByClient(this._equipmentPasingBasic._type, this._equipmentPasingBasic._code, this._equipmentPasingBasic._count);
                        }
                    }
                    MissionManager.CompleteMission((ushort) 81, 0, 1);
                    GameUtil.WebEventIssueCheck();
                    break;
                }
            // Code 1 shows localized text and, unlike codes 2 and 3, does not send SmeltingError.
            case 1:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(0x15), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return _returnCode;

            case 3:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(0x1a7c), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                this._objectOwner.SendMessage("SmeltingError");
                return _returnCode;

            // Code 2 shows a fixed English string rather than localized text.
            case 2:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData("EquipmentOptionSmelting Fail - 2", null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                this._objectOwner.SendMessage("SmeltingError");
                return _returnCode;

            default:
                return base.RequestComplete(_returnCode);
        }
        return base.RequestComplete(_returnCode);
    }

    private enum EquipmentOptionSmeltingResult
    {
        NOT_ENOUGH_GOLD = 1,
        CANT_SMELTING_EQUIP = 2,
        NOT_ENOUGH_RESOUCRCE = 3
    }
}
