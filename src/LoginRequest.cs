using UnityEngine;

/// <summary>
/// Logs the player in with the market type and the access token. An existing player's state is
/// filled and the initial data load queued as after joining; a new player goes on with newbie
/// state 0; a blocked player, maintenance or a blocked area or device is handed to the logo
/// screen.
/// </summary>
public class LoginRequest : WebRequestBasic
{
    private GameObject _objectLogoInterface;

    public LoginRequest(GameObject _obj, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("loginUser", _onDelegate)
    {
        _objectLogoInterface = _obj;
        this._requestJson.AddField("market_type", ((int)UserDataManager.MarketType).ToString());
        this._requestJson.AddField("access_token", UserDataManager.UserData.GetAccessToken());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case 0:
                UserDataManager.UserData.SetNewbieState(System.Convert.ToInt32(GetJsonToString(_json, "newbie_state")));
                UserDataManager.UserData.SetID(GetJsonToString(_json, "user_id"));
                // The owner index is unsigned, so a negative value in the reply throws an overflow
                // exception instead of wrapping.
                UserDataManager.UserData.SetUserIndex(System.Convert.ToUInt32(GetJsonToString(_json, "owner_index")));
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

                UserDataManager.UserData.SetMaxCharInventory(System.Convert.ToInt32(GetJsonToString(_json, "max_char_inven")));
                UserDataManager.UserData.SetMaxEquipInventory(System.Convert.ToInt32(GetJsonToString(_json, "max_equip_inven")));
                UserDataManager.UserData.SetMaxSoulItemInventory(System.Convert.ToInt32(GetJsonToString(_json, "max_soul_item_inven")));

                UserDataManager.UserData.SetHonorPoint(System.Convert.ToInt32(GetJsonToString(_json, "honor_point")));
                UserDataManager.UserData.SetTotalThanksPoint(System.Convert.ToInt32(GetJsonToString(_json, "thanks_point")));
                UserDataManager.UserData.SetDuelSword(System.Convert.ToInt32(GetJsonToString(_json, "duel_sword")));
                UserDataManager.UserData.SetDuelSwordSeconds(System.Convert.ToInt32(GetJsonToString(_json, "duel_sword_seconds")));
                UserDataManager.UserData.SetNewStarDuelSword(System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_sword")));
                UserDataManager.UserData.SetNewStarDuelSwordSeconds(System.Convert.ToInt32(GetJsonToString(_json, "new_star_duel_sword_seconds")));

                // float.Parse uses the current culture, so a decimal separator other than the
                // device's makes this fail.
                UserDataManager.UserData.CumulativePay = float.Parse(GetJsonToString(_json, "cumulative_pay"));
                UserDataManager.UserData.DailyMissionRewardOrder = System.Convert.ToInt32(GetJsonToString(_json, "mission_reward_count"));
                UserDataManager.UserData.DevilCastleClearStage = System.Convert.ToInt32(GetJsonToString(_json, "castle_clear_stage"));
                // The deck slot purchase count must fit in a byte, 0 to 255, or Convert throws.
                UserDataManager.UserData.SetAddSaveSlot(System.Convert.ToByte(GetJsonToString(_json, "deck_slot_buy_count")));
                UserDataManager.UserData.SetAchievementScore(System.Convert.ToInt32(GetJsonToString(_json, "achievement_score")));
                UserDataManager.UserData.SetInfoCostumeCode(System.Convert.ToInt32(GetJsonToString(_json, "info_costume")));
                UserDataManager.UserData.SetInfoComment(GetJsonToString(_json, "comment"));

                // request process
                // 1. item inventory
                WebServerModule.instance.Request(new ItemInvenRequest(null));

                // 2. char inventory
                WebServerModule.instance.Request(new CharInvenRequest(null));

                // 3. channel info
                WebServerModule.instance.Request(new EnterChannelRequest(0, null));

                // 4. shop buy limit data
                WebServerModule.instance.Request(new ShopBuyLimitRequest(null));

                // 5. bill data request.
                WebServerModule.instance.Request(new BillingRequest(null));

                // 6. 테리토리 
                WebServerModule.instance.Request(new OwnerCampaignData(null));
                // These requests are queued one after another without waiting on each other. Only
                // the last one, the new star duel data request, carries this handler's completion
                // delegate.
                WebServerModule.instance.Request(new OwnerCampaignSeason2Data(null));
                WebServerModule.instance.Request(new OwnerCampaignClearData(null));
                WebServerModule.instance.Request(new OwnerCampaignSeason2ClearData(null));
                WebServerModule.instance.Request(new OwnerRuneModeData(null));
                WebServerModule.instance.Request(new FirstPackageRequest(null));
                WebServerModule.instance.Request(new TerritoryInfoRequest(null));

                // 7. 아레나
                WebServerModule.instance.Request(new ArenaPhaseInfoRequest(null));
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

                // As after joining, completion is left to the chained new star duel data request.
                return (int)RequestResult.SUCCESS;
            case (int)LoginRequestResult.RESULT_NEW_USER:
            case (int)LoginRequestResult.RESULT_INIT_DATA:
                UserDataManager.UserData.SetNewbieState(0);
                break;
            case (int)LoginRequestResult.RESULT_BLOCK_USER:
                UserDataManager.UserData.SetUserDataType(System.Convert.ToInt32(GetJsonToString(_json, "user_data_type")));
                UserDataManager.UserData.SetUserDataTypeRemainSeconds(System.Convert.ToInt32(GetJsonToString(_json, "remain_seconds")));
                _objectLogoInterface.SendMessage("OnBlockUser");
                return requestResult;
            case (int)LoginRequestResult.RESULT_SERVER_MAINTENANCE:
                _objectLogoInterface.SendMessage("OnMaintenance", GetJsonToString(_json, "announce"));
                return requestResult;
            case (int)LoginRequestResult.RESULT_BLOCK_AREA:
                _objectLogoInterface.SendMessage("SetBlockMent", LogoMsgType.MT_BLOCK_AREA);
                return requestResult;
            case (int)LoginRequestResult.RESULT_BLOCK_ROOT_DEVICE:
                _objectLogoInterface.SendMessage("SetBlockMent", LogoMsgType.MT_BLOCK_ROOT_DEVICE);
                return requestResult;
        }
        return RequestComplete(requestResult);
    }
}
