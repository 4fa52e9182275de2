/*
 * Builds an arena matchmaking request whose allowed opponent rating window depends on the player's
 * rating and on how many attempts have been made, then reacts to the server's reply. The
 * constructor works out the min and max rating and puts them, with the count and flag, in the
 * request body. OnRequestParse reads the numeric result. On a match it stores the match data and
 * notifies the GameObject passed in. On the refusal codes it shows a message box and sends that
 * object a cancel notice.
 */
using System;
using UnityEngine;

public class OwnerArenaMatchingRequest : WebRequestBasic
{
    private GameObject _object;
    /// <summary>
    /// Sent as the top of the window once the player counts as no-limit, so the window has no
    /// practical upper bound above the threshold.
    /// </summary>
    private int NO_LIMIT_MATCHING_RATING = 100000;

    public OwnerArenaMatchingRequest(int _requestCount, int _flag, GameObject _obj, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("arenaMatch", _onDelegate)
    {
        this._object = _obj;
        int ratingRange = 0;
        // A player counts as no-limit once the arena rating reaches the configured threshold. From
        // then on the window is anchored at that threshold instead of at the player's own rating.
        bool isNoLimit = ArenaManager.GetArenaRating() >= ArenaBattleInfoData.Info._matchingNoLimitRating;
        // A no-limit player's first attempt keeps a range of 0, and later attempts look up the
        // range for one count lower. Example: rating 2500, threshold 2000, count 1 gives min 2000
        // and max 100000; count 3 uses the range for count 2 and lowers only the minimum.
        if (!isNoLimit || _requestCount > 1)
        {
            ratingRange = ArenaManager.GetMatchRatingByRequestCount((!isNoLimit) ? _requestCount : (_requestCount - 1));
        }
        int baseRating = (!isNoLimit) ? ArenaManager.GetArenaRating() : ArenaBattleInfoData.Info._matchingNoLimitRating;
        // Example below the threshold: a rating of 1200 and count 3 give min 1050 and max 1350 if
        // the lookup for count 3 returns 150.
        int minRating = baseRating - ratingRange;
        int maxRating = (!isNoLimit) ? (baseRating + ratingRange) : this.NO_LIMIT_MATCHING_RATING;
        this._requestJson.AddField("arena_match_count", _requestCount.ToString());
        this._requestJson.AddField("arena_min_rating", minRating.ToString());
        this._requestJson.AddField("arena_max_rating", maxRating.ToString());
        this._requestJson.AddField("arena_flag", _flag.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                break;
            case 1:
                // Match fields arrive as strings and are parsed one by one. Their order must
                // follow SetArenaMatchData's parameter list.
                ArenaManager.SetArenaMatchData(uint.Parse(base.GetJsonToString(_json, "room_index")), (TeamType)int.Parse(base.GetJsonToString(_json, "owner_team")), uint.Parse(base.GetJsonToString(_json, "enemy_index")), int.Parse(base.GetJsonToString(_json, "enemy_rating")), base.GetJsonToString(_json, "enemy_id"), short.Parse(base.GetJsonToString(_json, "enemy_level")), int.Parse(base.GetJsonToString(_json, "enemy_rank")), int.Parse(base.GetJsonToString(_json, "enemy_leader_code")), int.Parse(base.GetJsonToString(_json, "leader_frame_code")), base.GetJsonToString(_json, "server_ip"), int.Parse(base.GetJsonToString(_json, "server_port")), 0);
                ArenaManager.ParseEnemyUsableDeck(base.GetJsonToString(_json, "enemy_usable_deck"));
                GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMatchingOK);
                // Unity's SendMessage finds the handler by this exact method name on the
                // receiver's components, so the name on the receiving side must match the string.
                this._object.SendMessage("OnCompleteMachingRequest", BattleModeType.BATTLE_MODE_ARENA);
                return result;
            case 2:
                // Codes 2, 3, 4, 5 and 7 end matching with the same cancel notice. All except 2
                // first show a localized message when a FindObjectManager instance exists. These
                // cases and case 1 return directly without calling RequestComplete.
                this._object.SendMessage("OnCompleteCancelMaching");
                return result;
            case 3:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1380), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                this._object.SendMessage("OnCompleteCancelMaching");
                return result;
            case 4:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1381), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                this._object.SendMessage("OnCompleteCancelMaching");
                return result;
            case 5:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1849), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                this._object.SendMessage("OnCompleteCancelMaching");
                return result;
            case 7:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1382), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                this._object.SendMessage("OnCompleteCancelMaching");
                return result;
        }
        // Only result 0 and codes without a case above reach the base RequestComplete.
        return base.RequestComplete(result);
    }
}
