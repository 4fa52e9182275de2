/*
 * Replaces the previous groups' cut-line points with one entry per child carrying group_id and
 * last_total_point. Unknown results return without firing the delegate.
 */
using UnityEngine;

public class WorldBossPrevGroupCutLinePointRequest : WebRequestBasic
{
	public WorldBossPrevGroupCutLinePointRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("selectPrevGroupLastData", _onDelegate)
	{

	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch((RequestResult)result)
		{
		case RequestResult.RR_OK:
			// Cleared only on success, so a failed request keeps the old values.
			WorldBossManager.PrevGroupCutLinePointDic.Clear();

			for(int i = 0, cnt = _json.Count; i < cnt; ++i)
			{
				JSONObject _jsonLinePoint = _json[i];
				if(_jsonLinePoint.GetField("group_id") == null)
					continue;

				WorldBossManager.SetPrevGroupCutLinePoint(System.Convert.ToInt32(GetJsonToString(_jsonLinePoint, "group_id")), System.Convert.ToInt32(GetJsonToString(_jsonLinePoint, "last_total_point")));
			}
			break;
			
		default:
			GameUtil.Log("WorldBossPrevGroupCutLinePointRequest _resultType : " + result);
			return result;
		}
		
		return RequestComplete(result);
	}
}
