/*
 * Sends a friendly arena match request carrying a count, a flag and a target owner index, then
 * turns each reply code into match-state and UI updates. Result 1 stores the matched room, enemy
 * and server data in ArenaManager and tells the trigger object that matching finished. Results 2
 * to 7 each end by sending OnCompleteCancelMaching, most of them after a message box. Only result
 * 0 and unlisted codes reach RequestComplete.
 */
using UnityEngine;

public class ArenaFriendlyMatchRequest : WebRequestBasic
{	
	private GameObject _objectEventTrigger;
	private ArenaMachingState _arenaMachingState;
	
	public ArenaFriendlyMatchRequest(int _requestCount, int _flag, uint _targetOwnerIndex, GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate = null) : base("arenaFriendlyMatch", _onDelegate)
	{
		// The flag is also kept as an ArenaMachingState so that case 2 can tell whether this
		// request was an invite request.
		_arenaMachingState = (ArenaMachingState)_flag;
		this._objectEventTrigger = _objectEventTrigger;
		_requestJson.AddField("arena_match_count", _requestCount.ToString());
		_requestJson.AddField("arena_flag", _flag.ToString());
		_requestJson.AddField("target_owner_index", _targetOwnerIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int valueResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		
		switch(valueResult)
		{
		// Result 0 does nothing here and is the only listed code that goes on to RequestComplete.
		case 0:
			break;
			
		// Each numeric field is parsed with uint, int or short Parse, so a missing or malformed
		// field throws. The final argument is always 0.
		case 1:
			// 게임 정보 생성 
			ArenaManager.SetArenaMatchData(uint.Parse(GetJsonToString(_json, "room_index")), (TeamType)int.Parse(GetJsonToString(_json, "owner_team")),
				uint.Parse(GetJsonToString(_json, "enemy_index")), int.Parse(GetJsonToString(_json, "enemy_rating")), 
				GetJsonToString(_json, "enemy_id"), short.Parse(GetJsonToString(_json, "enemy_level")), int.Parse(GetJsonToString(_json, "enemy_rank")),
				int.Parse(GetJsonToString(_json, "enemy_leader_code")), int.Parse(GetJsonToString(_json, "leader_frame_code")), 
                GetJsonToString(_json, "server_ip"), int.Parse(GetJsonToString(_json, "server_port")),
                0);
            
			// The enemy's usable deck is parsed only after the match data is stored. A matching
			// sound then plays, and the trigger is told the friendly arena mode.
			ArenaManager.ParseEnemyUsableDeck(GetJsonToString(_json, "enemy_usable_deck"));
			
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMatchingOK);
			
			_objectEventTrigger.SendMessage("OnCompleteMachingRequest", BattleModeType.BATTLE_MODE_ARENA_FRIENDLY);
			
			// return 되어야한다.
			return valueResult;
			
		// Text 1858 is shown only when this request was an invite request, but the cancel notice
		// is sent to the trigger in every case.
		case 2:
			//초대 수락 취소
			if(_arenaMachingState == ArenaMachingState.AMS_INVITE_REQUEST)
			{
				if(FindObjectManager.instance != null)
				{				
					FindObjectManager.instance.SetMessageBox(
							new MessageBoxData(LocalTextData.GetLocalText(1858), 
							null,
							MsgBoxType.MSG_BASE,
							0,
							MsgCommandType.MCT_NONE,
							string.Empty,
							string.Empty,
							"GUI1*textbar_char1")	);				
				}
			}
			_objectEventTrigger.SendMessage("OnCompleteCancelMaching");
			return valueResult;
			
		case 3:
			//초대 요청 실패
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData(LocalTextData.GetLocalText(1380),
					null,
					MsgBoxType.MSG_BASE,
					0,
					MsgCommandType.MCT_NONE,
					string.Empty,
					string.Empty,
					"GUI1*textbar_char1") );
			}
			_objectEventTrigger.SendMessage("OnCompleteCancelMaching");
			return valueResult;
			
		// Auto-cancel sets FriendlyMatchingCoolTime to 0 before building the notice.
		case 4:
			// 완료를 못했는데 자동 취소가 발생했다.
			ArenaManager.FriendlyMatchingCoolTime = 0;
			
			if(FindObjectManager.instance != null)
			{
				int limitCampaign =  ArenaBattleInfoData.Info.GetArenaLimitCampaignStage();
				int campaignType =  0;	// 아레나기능을 주는 캠페인은 1-10까지만 있으므로 0로 지정
				// If no campaign battle matches the limit number, no message appears, but the
				// cancel notice is still sent.
				CampaignModeBattleBasic basic = CampaignModeData.Data(campaignType).GetCampaignBattleBasicByNumber(limitCampaign);
				if(basic != null)
				{
					int chapter = basic._chapterIndex;
					int stage = CampaignModeData.Data(campaignType).GetChapterStageNumberByNumber(limitCampaign);
					
					// Formats the limit stage as chapter-stage, so chapter 1 and stage 10 give
					// "1-10". That string replaces every '@' in text 1866.
					string strlimitStage = string.Format("{0}-{1}", chapter, stage);
					
	                FindObjectManager.instance.SetMessageBox(
						new MessageBoxData(LocalTextData.GetLocalText(1866).Replace("@",strlimitStage.ToString()), 
						null,
						MsgBoxType.MSG_BASE,
						0,
						MsgCommandType.MCT_NONE,
						string.Empty,
						string.Empty,
						"GUI1*textbar_char1") );
				}
                			
			}
 
			_objectEventTrigger.SendMessage("OnCompleteCancelMaching");
			return valueResult;
			
		// Cases 5 and 7 show the same text, 1382. Case 6 differs only in using text 1865.
		case 5:
			//내가 매칭을 취소했다.
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData(LocalTextData.GetLocalText(1382),
					null,
					MsgBoxType.MSG_BASE,
					0,
					MsgCommandType.MCT_NONE,
					string.Empty,
					string.Empty,
					"GUI1*textbar_char1") );
			}
			_objectEventTrigger.SendMessage("OnCompleteCancelMaching");
			return valueResult;
			
		case 6:
			//적의 덱 정보가 없다.
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData(LocalTextData.GetLocalText(1865),
					null,
					MsgBoxType.MSG_BASE,
					0,
					MsgCommandType.MCT_NONE,
					string.Empty,
					string.Empty,
					"GUI1*textbar_char1") );
			}
			_objectEventTrigger.SendMessage("OnCompleteCancelMaching");
			return valueResult;
			
		case 7:
			//내가 보낸 요청 취소됨
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData(LocalTextData.GetLocalText(1382),
					null,
					MsgBoxType.MSG_BASE,
					0, 
					MsgCommandType.MCT_NONE,
					string.Empty,
					string.Empty,
					"GUI1*textbar_char1") );
			}
			_objectEventTrigger.SendMessage("OnCompleteCancelMaching");
			return valueResult;
		}
		
		// Reached by result 0 and by any code outside 0 to 7.
		return RequestComplete(valueResult);
	}
}
