/*
 * Requests a batch of players for the friend finder, sized by the default count in FriendInfoData,
 * and rebuilds the find list. On success the list is cleared and marked as not an id search before
 * parsing, so an empty reply leaves it empty. Entries that are already friends or are found by
 * IsAcceptFriend or IsRequestFriend are skipped. Every result code ends in RequestComplete.
 */
using System;
using UnityEngine;

public class RefreshFriendFindList : WebRequestBasic
{
    public RefreshFriendFindList(RequestCompleteDelegate _onDelegate) : base("refreshFriendFindList", _onDelegate)
    {
        // The count is taken from FriendInfoData when the request is built and sent as a decimal
        // string.
        _requestJson.AddField("count", FriendInfoData.Data._friendDefaultCount.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case REQUEST_RESULT_SUCCESS:
                // Clearing happens up front, unlike the id search, which clears only after its
                // first accepted entry.
                FriendManager.ClearFindFriendList();
                FriendManager.SetFindFriendByID(false);
                for (int jsonIndex = 0; jsonIndex < _json.Count; jsonIndex++)
                {
                    JSONObject subJson = _json[jsonIndex];

                    if (subJson.GetField("friend_index") == null)
                    {
                        continue;
                    }

                    // Parsed once for the filters and again inside the insert call.
                    uint newFriendInex = Convert.ToUInt32(base.GetJsonToString(subJson, "friend_index"));

                    // 이미 나의 친구 일 경우
                    if (FriendManager.IsFriend(newFriendInex))
                    {
                        continue;
                    }

                    // 서로 친구 요청 온 경우. 
                    if (FriendManager.IsAcceptFriend(newFriendInex))
                    {
                        continue;
                    }

                    // 내가 친구 요청을 보낸 경우. 
                    if (FriendManager.IsRequestFriend(newFriendInex))
                    {
                        continue;
                    }


                    // Same field order as the id search: int.Parse and short.Parse throw on null
                    // or non-numeric text, and friend_login_seconds is clamped at 0, so -30 is
                    // stored as 0.
                    FriendManager.InsertFindFriendList(uint.Parse(base.GetJsonToString(subJson, "friend_index")),
                        GetJsonToString(subJson, "friend_id"),
                        short.Parse(GetJsonToString(subJson, "friend_level")),
                        uint.Parse(GetJsonToString(subJson, "friend_leader_char")),
                        int.Parse(GetJsonToString(subJson, "friend_leader_char_code")),
                        int.Parse(GetJsonToString(subJson, "leader_frame_code")),
                        short.Parse(GetJsonToString(subJson, "friend_leader_char_level")),
                        int.Parse(GetJsonToString(subJson, "friend_leader_char_skill_level")),
                        int.Parse(GetJsonToString(subJson, "friend_leader_char_slot1")),
                        int.Parse(GetJsonToString(subJson, "friend_leader_char_slot2")),
                        int.Parse(GetJsonToString(subJson, "friend_duel_rank")),
                        int.Parse(GetJsonToString(subJson, "duel_rating")),
                        int.Parse(GetJsonToString(subJson, "friend_new_star_duel_rank")),
                        int.Parse(GetJsonToString(subJson, "friend_new_star_duel_rating")),
                        (uint)Mathf.Max(0, int.Parse(GetJsonToString(subJson, "friend_login_seconds"))),
                        Convert.ToInt32(base.GetJsonToString(subJson, "castle_clear_stage")),
                        int.Parse(GetJsonToString(subJson, "friend_leader_char_costume_code")),
                        //주도적 전설 설치 장비 
                        int.Parse(GetJsonToString(subJson, "friend_leader_soul_item_slot1")),
                        int.Parse(GetJsonToString(subJson, "friend_leader_soul_item_slot2")),
                        int.Parse(GetJsonToString(subJson, "friend_leader_soul_item_slot3")));
                }
                break;

            default:
                // Non-success codes leave the find list untouched and still complete.
                break;
        }

        return RequestComplete(requestResult);
    }
}
