/*
 * Asks to enter the world boss battle. Success resets both battle point counters and fires the
 * delegate, while the complete and time-out results notify the window by SendMessage and return
 * without it.
 */
using UnityEngine;

public class WorldBossBattleEnterRequest : WebRequestBasic {

	private GameObject _objectWorldBossWindow;

	public WorldBossBattleEnterRequest(GameObject _objectWindow, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("worldbossBattleEnter", _onDelegate)
	{
		_objectWorldBossWindow = _objectWindow;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch((RequestResult)result)
		{
		case RequestResult.RR_OK:
			// These are zeroed so the points that the clear request later sums start from this
			// battle.
			WorldBossManager.DefaultPoint = 0;
			WorldBossManager.PlayPoint = 0;
			break;

		case RequestResult.RR_WORLD_BOSS_COMPLETE: // World보스 미션 완료에 대한 오류
			_objectWorldBossWindow.SendMessage("OnFailedMissionComplete");
			return result;

		case RequestResult.RR_WORLD_BOSS_TIME_OUT: // World보스 시간 만료에 대한 오류
			_objectWorldBossWindow.SendMessage("OnFailedTimeOut");
			return result;

		default:
			GameUtil.Log("WorldBossBattleEnterRequest _resultType : " + result);
			return result;
		}

		return RequestComplete(result);
	}
}
