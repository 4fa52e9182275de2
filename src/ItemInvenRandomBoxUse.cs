/*
 * Opens an inventory item with an itemInvenRandomBoxUse request and applies what it yields.
 * Granted items go to UserDataManager and, when a window was given, to that window. Timed active
 * items go to UseItemInvenManager, and some grants made while in the battle view are announced
 * through ChannelManager. After the loop, a message box text is built from the used item's
 * category and static data, and the inventory entry is reduced by one on the client. A result
 * other than success returns through RequestComplete at once, with no local change.
 */
using System;
using System.Text;
using UnityEngine;


public class ItemInvenRandomBoxUse : WebRequestBasic
{  
    /// <summary>
    /// Needed after the reply for its index, category and code, which drive the message text and
    /// the local count decrement.
    /// </summary>
    private ItemInvenBasic  _itemInvenBasic             = null;
    /// <summary>
    /// May be null, and then results are still applied but no window is activated or told about
    /// them.
    /// </summary>
    private GameObject      _objectRandomBoxUseWindow   = null;

    public ItemInvenRandomBoxUse(ItemInvenBasic _basic, GameObject _object, RequestCompleteDelegate _onDelegate) 
            : base("itemInvenRandomBoxUse", _onDelegate)
    {
        _itemInvenBasic = _basic;
        _requestJson.AddField("inven_index", _itemInvenBasic.GetIndex().ToString());

        _objectRandomBoxUseWindow = _object;
    }
    
    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(RequestHelper.GetJsonToString(_json, "result"));
        // An early return here means a failed reply never reaches the decrement at the end, so the
        // inventory count stays as it was.
        if (result != (int)WebServerModule.WSRET_TYPE.WSRT_SUCCESS)
        {
            return RequestComplete(result);
        }

        int resultCount = 0;
        // A child with count is a granted item, and active_item_index is checked only when count
        // is absent, so no child is handled both ways.
        for (int i = 0; i < _json.Count; ++i) 
        {
            JSONObject resultJson = _json[i];
            if (resultJson.GetField("count") != null)
            {
                ++resultCount;

                // 결과 아이템 정보
                RandomGoodsBasic resultGoods = new RandomGoodsBasic();
                uint addItemIndex = Convert.ToUInt32(RequestHelper.GetJsonToString(resultJson, "index"));
                resultGoods._type = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "type"));
                resultGoods._code = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "code"));
                resultGoods._count = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "count"));

                // 재화 더하기.
                UserDataManager.AddUserItemByClient(addItemIndex, resultGoods._type, resultGoods._code, resultGoods._count, resultJson.GetField("cash") == null ? false : true);
                

                // GUI 창에 추가, ResultWindow 에 언제나 담고 있도록 한다.
                if (_objectRandomBoxUseWindow != null)
                {
                    // The window is set active before each send, and each granted item produces
                    // its own AddResultRandomBox message.
                    _objectRandomBoxUseWindow.SetActive(true);
                    _objectRandomBoxUseWindow.SendMessage("AddResultRandomBox", resultGoods);
                }

                // 다음 채널에 알려준다.
                if (AppMonitor.instance.GetCurrentLevel() == (int)LevelType.LT_BATTLE_VIEW)
                {
                    // 한정 캐릭터
                    if(BattlePlayManager.IsSpecialEventMode() == true)
                    {
                        // Characters are announced only in special event mode and use the granted
                        // item's index. The rune check below is independent, so both checks run
                        // for every granted item.
                        if (resultGoods._type == (int)ElementType.ET_CHAR)
                        {
                            ChannelManager.instance.SendAlarm(ElementType.ET_CHAR, (int)START_EFFECT_INDEX.CHARACTER, addItemIndex);
                        }
                    }
                    // 한정 룬, 전설 룬만.
                    if ( BattlePlayManager.IsSpecialRuneMode() == true)
                    {
                        if (resultGoods._type == (int)ElementType.ET_EQUIP)
                        {
                            // Equipment is announced with its item code cast to uint, not its
                            // inventory index.
                            ChannelManager.instance.SendAlarm(ElementType.ET_EQUIP, (int)START_EFFECT_INDEX.RUNE_LEGENDARY, (uint)resultGoods._code);
                        }
                    }
                }
            }
            // 사용 아이템이 less : 턴제 팝업
            else if (resultJson.GetField("active_item_index") != null)
            {
                // Each timed item is stored with its index, code and remaining seconds taken from
                // the reply.
                uint itemIndex = Convert.ToUInt32(RequestHelper.GetJsonToString(resultJson, "active_item_index"));
                int itemRemainSec = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "remain_seconds"));
                int itemCode = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "active_item_code"));

                UseItemInvenManager.InsertUseItemInvenBaisic(new UseItemInvenBasic(itemIndex, itemCode, itemRemainSec));
            }
        }

        // 메시지 박스
        if (FindObjectManager.instance != null)
        {
            StringBuilder itemMessage = new StringBuilder();
            itemMessage.Length = 0;

            // Category 1 reads ResourcesData and category 0 reads RandomBoxData. Any other
            // category, or a missing lookup, leaves the text empty, so no message box is shown.
            if (_itemInvenBasic.GetCategory() == 1)
            {
                ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_itemInvenBasic.GetCode());
                if (resourcesBasic != null)
                {
                    if (resourcesBasic._resourceType == (int)ItemType.ENERGY)
                    {
                        // The amount shown comes from the player's current level through
                        // UserLevelupInfoData, not from the reply.
                        int addCount = UserLevelupInfoData.GetLevelMovement(UserDataManager.UserData.GetLevel());
                        itemMessage.Append(addCount.ToString()).Append(LocalTextData.GetLocalText(1618));
                    }
                    else if (resourcesBasic._resourceType == (int)ItemType.PEPSI)
                    {
                        itemMessage.Append(resourcesBasic._nameNoneBB).Append(" ").Append(LocalTextData.GetLocalText(1617));

                        int addDay = 0;
                        UseItemInvenBasic useItemInfo = UseItemInvenManager.GetUseItemInvenBasicByResourcesType((int)ItemType.PEPSI);
                        // Integer division by 86400, the number of seconds in a day, drops any
                        // part day. For example, 172800 seconds shows 2 and 129600 seconds shows
                        // 1.
                        addDay = useItemInfo.GetUseItemRemainSec() / 86400;
                        itemMessage.Append("\n").Append(addDay.ToString()).Append(LocalTextData.GetLocalText(1619));
                    }
                }
            }
            else if (_itemInvenBasic.GetCategory() == 0)
            {
                RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_itemInvenBasic.GetCode());
                if (randomBoxBasic != null)
                {
                    // Only random boxes whose _randomBoxUseType is 1 add a message, so other box
                    // types open without one.
                    if (randomBoxBasic._randomBoxUseType == 1)
                    {
                        itemMessage.Append(randomBoxBasic._nameNoneBB).Append(" ").Append(LocalTextData.GetLocalText(1617));
                    }
                }
            }

            // 메시지 박스
            if (itemMessage.Length > 0)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(itemMessage.ToString(), 
                                                                    null,   
                                                                    MsgBoxType.MSG_BASE,
                                                                    0.0f,
                                                                    MsgCommandType.MCT_NONE,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    "GUI1*textbar_char1"));
            }
        }

        // Decrements the used entry by exactly one, however many results came back, and only on
        // the success path.
        ItemInvenManager.AddInvenByClient(_itemInvenBasic.GetCode(), _itemInvenBasic.GetCategory(), -1);
        return RequestComplete(result);
    }
}
