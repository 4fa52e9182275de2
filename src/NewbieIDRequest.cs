/*
 * Registers a new user ID with the server. On success it copies the returned player state into
 * UserDataManager.UserData, then queues follow-up requests for inventories, decks, dictionaries,
 * channel, shop, campaign, arena and duel data. All of these get null callbacks except the last,
 * OwnerNewStarDuelDataRequest, which gets this request's GetCompleteDelegate(). Local setup for
 * guild, prefs, chat block list and battle repeat follows, and SUCCESS is returned without calling
 * RequestComplete. Result 1 means the ID is taken: it fires OnAlreadyID and returns 1. Other codes
 * go through RequestComplete.
 */
using UnityEngine;

public class NewbieIDRequest : WebRequestBasic
{
    /// <summary>
    /// Raised with no arguments, only for result 1.
    /// </summary>
    public delegate void AlreadyIDDelegate();
    public event NewbieIDRequest.AlreadyIDDelegate OnAlreadyID;

    public NewbieIDRequest(string _id, NewbieIDRequest.AlreadyIDDelegate _onAlreadyID, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("joinUser", _onDelegate)
    {
        this.OnAlreadyID = _onAlreadyID;
        // The market type is sent as its integer enum value.
        this._requestJson.AddField("market_type", ((int)UserDataManager.MarketType).ToString());
        // Trimmed before sending, so leading or trailing spaces never reach the server.
        this._requestJson.AddField("user_id", _id.Trim());
        this._requestJson.AddField("access_token", UserDataManager.UserData.GetAccessToken());

        // The access token is written as asterisks in the log, never as its value.
        GameUtil.Log("NewbieIDRequiest :\n\taccessToken : ***");
    }

    /// <summary>
    /// For a request whose success reply carries the player's state as joining's does (LoginRequest).
    /// </summary>
    protected NewbieIDRequest(string _url, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base(_url, _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // Every field below is converted in sequence. A non-numeric value makes Convert throw,
        // which stops the parse partway, leaving earlier setters applied and later ones not.
        int requestResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case 0:
                UserDataManager.UserData.SetID(GetJsonToString(_json, "user_id"));
                UserDataManager.UserData.SetUserIndex(System.Convert.ToUInt32(GetJsonToString(_json, "owner_index")));
                // Level is read as Int16 and experience as UInt32, so a negative experience value
                // throws OverflowException.
                UserDataManager.UserData.SetLevel(System.Convert.ToInt16(GetJsonToString(_json, "level")));
                UserDataManager.UserData.SetExp(System.Convert.ToUInt32(GetJsonToString(_json, "level_expert")));
                UserDataManager.UserData.SetGold(System.Convert.ToInt32(GetJsonToString(_json, "gold")));
                UserDataManager.UserData.SetEscortGold(System.Convert.ToInt32(GetJsonToString(_json, "escort_gold")));
                UserDataManager.UserData.SetMedal(System.Convert.ToInt32(GetJsonToString(_json, "medal")));
                UserDataManager.UserData.SetMovement(System.Convert.ToInt32(GetJsonToString(_json, "movement")));
                UserDataManager.UserData.SetMovementSeconds(System.Convert.ToInt32(GetJsonToString(_json, "movement_seconds")));
                UserDataManager.UserData.SetJewelryFree(System.Convert.ToInt32(GetJsonToString(_json, "jewelry")));
                UserDataManager.UserData.SetJewelryCash(System.Convert.ToInt32(GetJsonToString(_json, "jewelry_cash")));
                UserDataManager.UserData.SetLeaderChar(System.Convert.ToUInt32(GetJsonToString(_json, "leader_char")));
                UserDataManager.UserData.SetLeaderFrame(System.Convert.ToInt32(GetJsonToString(_json, "leader_frame_code")));

                // The three inventory caps are stored before the inventory requests are queued
                // further down.
                UserDataManager.UserData.SetMaxCharInventory(System.Convert.ToInt32(GetJsonToString(_json, "max_char_inven")));
                UserDataManager.UserData.SetMaxEquipInventory(System.Convert.ToInt32(GetJsonToString(_json, "max_equip_inven")));
                UserDataManager.UserData.SetMaxSoulItemInventory(System.Convert.ToInt32(GetJsonToString(_json, "max_soul_item_inven")));

                UserDataManager.UserData.SetHonorPoint(System.Convert.ToInt32(GetJsonToString(_json, "honor_point")));
                UserDataManager.UserData.SetTotalThanksPoint(System.Convert.ToInt32(GetJsonToString(_json, "thanks_point")));
                UserDataManager.UserData.SetDuelSword(System.Convert.ToInt32(GetJsonToString(_json, "duel_sword")));
                UserDataManager.UserData.SetDuelSwordSeconds(System.Convert.ToInt32(GetJsonToString(_json, "duel_sword_seconds")));
                UserDataManager.UserData.SetNewStarDuelSword(System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_sword")));
                UserDataManager.UserData.SetNewStarDuelSwordSeconds(System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_sword_seconds")));

                // float.Parse uses the invariant culture, so the reply's dot separator is read the
                // same on every device.
                UserDataManager.UserData.CumulativePay = float.Parse(GetJsonToString(_json, "cumulative_pay"), System.Globalization.CultureInfo.InvariantCulture);
                // These two values are assigned as properties rather than through setters, unlike
                // most fields here.
                UserDataManager.UserData.DailyMissionRewardOrder = System.Convert.ToInt32(GetJsonToString(_json, "mission_reward_count"));
                UserDataManager.UserData.DevilCastleClearStage = System.Convert.ToInt32(GetJsonToString(_json, "castle_clear_stage"));
                // Read as a byte, so a count above 255 throws OverflowException.
                UserDataManager.UserData.SetAddSaveSlot(System.Convert.ToByte(GetJsonToString(_json, "deck_slot_buy_count")));
                UserDataManager.UserData.SetAchievementScore(System.Convert.ToInt32(GetJsonToString(_json, "achievement_score")));
                UserDataManager.UserData.SetInfoCostumeCode(System.Convert.ToInt32(GetJsonToString(_json, "info_costume")));
                UserDataManager.UserData.SetInfoComment(GetJsonToString(_json, "comment"));

                // request process
                // 1. item inventory
                WebServerModule.instance.Request(new ItemInvenRequest(null));

                // 2. char inventory, after the saved decks it commits
                WebServerModule.instance.Request(new CharDeckListRequest(null));
                // Each request in this block passes no completion delegate. Their results are
                // handled inside the requests themselves, not reported back here.
                WebServerModule.instance.Request(new CharInvenRequest(null));
                WebServerModule.instance.Request(new MissionInvenRequest(null));
                WebServerModule.instance.Request(new RecoveryLimitListRequest(null));

                // equipment, soul item inventories and the dictionaries
                WebServerModule.instance.Request(new EquipInvenRequest(null));
                WebServerModule.instance.Request(new SoulItemInvenRequest(null));
                WebServerModule.instance.Request(new CharDictionaryRequest(null));
                WebServerModule.instance.Request(new SoulItemDictionaryRequest(null));

                // 3. channel info
                WebServerModule.instance.Request(new EnterChannelRequest(0, null));

                // 4. shop buy limit data
                WebServerModule.instance.Request(new ShopBuyLimitRequest(null));

                // 5. bill data request.
                WebServerModule.instance.Request(new BillingRequest(null));

                // 6. 테리토리 
                WebServerModule.instance.Request(new OwnerCampaignData(null));
                WebServerModule.instance.Request(new OwnerCampaignSeason2Data(null));
                WebServerModule.instance.Request(new OwnerCampaignClearData(null));
                WebServerModule.instance.Request(new OwnerCampaignSeason2ClearData(null));
                WebServerModule.instance.Request(new OwnerRuneModeData(null));
                WebServerModule.instance.Request(new OwnerDailyDataRequest(null));
                WebServerModule.instance.Request(new OwnerModeTurnCountRecordRequest(null));
                WebServerModule.instance.Request(new FirstPackageRequest(null));
                WebServerModule.instance.Request(new TerritoryInfoRequest(null));

                // 7. 아레나
                WebServerModule.instance.Request(new ArenaPhaseInfoRequest(null));
                // Both arguments of the arena data request are null.
                WebServerModule.instance.Request(new OwnerArenaDataRequest(null, null));

                // 8. 결투
                WebServerModule.instance.Request(new OwnerDuelDataRequest(null));

                // 9. 신성
                WebServerModule.instance.Request(new OwnerNewStarDuelDataRequest(GetCompleteDelegate()));

                // gulid parsing
                GuildManager.InitGuild();

                // prefs save
                UserDataManager.SaveUserDataPrefs();

                // 채팅 금지 리스트
                ChannelManager.instance.InitChatBlockList();

                // 전투 반복
                BattleRepeatManager.LoadBattleRepeatPrefs();

                // This branch returns SUCCESS below rather than calling RequestComplete. The only
                // hand-off of the completion delegate is GetCompleteDelegate() to the
                // OwnerNewStarDuelDataRequest queued last.
                break;
            case 1:
                // The handler is optional; with none set, result 1 is still returned.
                if (this.OnAlreadyID != null)
                {
                    this.OnAlreadyID();
                }
                // Returned raw, skipping RequestComplete.
                return requestResult;
            default:
                // Any code other than 0 and 1 goes through RequestComplete.
                return RequestComplete(requestResult);
        }

        return (int)RequestResult.SUCCESS;
    }
}
