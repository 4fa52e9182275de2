/*
 * Sends refreshTerritoryEnemy without adding any request fields of its own and completes with the
 * server's result code, reading nothing else from the reply.
 */
using System;
using UnityEngine;

public class RefreshTerritoryEnemyRequest : WebRequestBasic
{
	private TerritoryInvenBasic	_territoryInvenBasic;
	private GameObject			_objectCallWindow;

	public RefreshTerritoryEnemyRequest(TerritoryInvenBasic _invenBasic, GameObject _object, RequestCompleteDelegate _onDelegate) : base("refreshTerritoryEnemy", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int requestResult = Convert.ToInt32(base.GetJsonToString(_json, "result"));
		return RequestComplete(requestResult);
	}
}
