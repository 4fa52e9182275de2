/*
 * Searches players by id for the friend finder. Each returned entry is skipped if the player is
 * already a friend or is found by IsAcceptFriend or IsRequestFriend. The first entry that survives
 * clears the find list and marks it as an id search, so a reply with nothing new leaves the
 * earlier list intact. If no entry survives, the owner window gets FindIDFail and the method
 * returns without RequestComplete; otherwise, and for any non-success code, it completes normally.
 */
using System;
using UnityEngine;

public class RefreshFriendFindIdList : WebRequestBasic
{
    private GameObject _ownerWindow;

    public RefreshFriendFindIdList(string _searchID, GameObject _window, RequestCompleteDelegate _onDelegate) : base("refreshFriendFindIdList", _onDelegate)
    {
        // The search id is trimmed, so leading or trailing spaces never reach the server; a null
        // id would throw here.
        this._requestJson.AddField("search_id", _searchID.Trim());
        _ownerWindow = _window;
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case REQUEST_RESULT_SUCCESS:

                // Set by the first accepted entry; it decides both the lazy clear below and the
                // failure path after the loop.
                bool successSearch = false;

                for (int jsonIndex = 0; jsonIndex < _json.Count; jsonIndex++)
                {
                    JSONObject subJson = _json[jsonIndex];

                    if (subJson.GetField("friend_index") == null)
                    {
                        continue;
                    }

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

                    // The clear happens only on the first accepted entry. For example, a reply
                    // whose three entries are all current friends keeps the previous results.
                    if (!successSearch)
                    {
                        successSearch = true;
                        FriendManager.ClearFindFriendList();
                        FriendManager.SetFindFriendByID(true);
                    }

                    // int.Parse and short.Parse throw on null or non-numeric text, aborting the
                    // parse. friend_login_seconds is clamped with Mathf.Max, so a negative value
                    // such as -5 becomes 0 before the uint cast.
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

                if (!successSearch)
                {
                    // The window is notified only while active in the hierarchy, but the early
                    // return happens either way.
                    if (_ownerWindow.activeInHierarchy)
                    {
                        _ownerWindow.SendMessage("FindIDFail");
                    }

                    return requestResult;
                }
                break;

            default:
                break;
        }

        return RequestComplete(requestResult);
    }
}
