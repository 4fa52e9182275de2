/*
 * Buys a costume: the constructor sends the costume code and place type, and OnRequestParse
 * applies the server's answer to local state. On OK, every response entry carrying a "count" field
 * is added to the user's items and to PurchaseManager's result list, then the currency named by
 * buy_type, buy_code and buy_count is removed. Each costume-specific failure code is mapped to a
 * PurchaseManager failure type and returned without calling RequestComplete.
 */
using UnityEngine;
using System;

public class CostumeBuyRequest : WebRequestBasic
{
	/// <summary>
	/// Numbered upward from 1, so CBRR_ALREADY_COSTUME is 2 and CBRR_BUYTYPE_COUNT is 5.
	/// </summary>
	private enum CostumeBuyRequestResult
	{
		CBRR_BE_NOT_DIA		= 1,
		CBRR_ALREADY_COSTUME,
		CBRR_EVENT_TIMEOVER,
		CBRR_SALESTYPE_ERROR,
		CBRR_BUYTYPE_COUNT,
	}

	/// <summary>
	/// Read only in the constructor, for its costume code.
	/// </summary>
	private CostumeBasic	_CostumeBuyData;

	private int _placeType;

	public CostumeBuyRequest(CostumeBasic _costumeBasic, int _place_type, RequestCompleteDelegate _onDelegate)
		: base("requestCostumeBuy", _onDelegate)
	{
		_CostumeBuyData = _costumeBasic;
		_placeType = _place_type;

		_requestJson.AddField("costume_code", _CostumeBuyData._costumeCode.ToString());
		_requestJson.AddField("place_type", _placeType.ToString());
	}
	
	public override int OnRequestParse(JSONObject _json)
	{
		int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));

		switch (resultTemp)
		{
			case (int)RequestResult.RR_OK:
			{
				// Only entries with a "count" field are treated as granted goods; every other
				// entry is skipped.
				for(int i = 0; i < _json.Count; ++i)
				{
					JSONObject jsonArray = _json[i];
					if(jsonArray.GetField("count") == null)	
						continue;

					RandomGoodsBasic randomGoods = new RandomGoodsBasic();
					uint userItemIndex = System.Convert.ToUInt32(GetJsonToString(jsonArray,	"index"));
					randomGoods._type  = System.Convert.ToInt32(GetJsonToString(jsonArray,	"type"));
					randomGoods._code  = System.Convert.ToInt32(GetJsonToString(jsonArray,	"code"));
					randomGoods._count = System.Convert.ToInt32(GetJsonToString(jsonArray,	"count"));		

					UserDataManager.AddUserItemByClient(userItemIndex, randomGoods._type, randomGoods._code, randomGoods._count, false);
					PurchaseManager.Instance.AddResultGoodsItem(randomGoods);					
				}

				int buyType  = System.Convert.ToInt32(GetJsonToString(_json, "buy_type"));
				int buyCode  = System.Convert.ToInt32(GetJsonToString(_json, "buy_code"));
				int buyCount = System.Convert.ToInt32(GetJsonToString(_json, "buy_count"));

				// Currency is deducted after all goods are added, using the type, code and amount
				// the server reports rather than a locally held price.
				UserDataManager.RemoveUserCurrencyByClient(buyType, buyCode, buyCount);
			}
			break;
			
			// These failure cases return the code directly without reaching RequestComplete; a
			// non-OK code not listed here does reach it.
			case (int)CostumeBuyRequestResult.CBRR_BE_NOT_DIA:
			{
				PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_NOT_ENOUGH);
			}
			return resultTemp;
			
			case (int)CostumeBuyRequestResult.CBRR_ALREADY_COSTUME:
				{
					PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_DUPLICATE_PURCHASE);
				}
				return resultTemp;
			
			case (int)CostumeBuyRequestResult.CBRR_EVENT_TIMEOVER:
				{
					PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_COSTUME_EVENT_TIMEOVER);
				}
				return resultTemp;

			case (int)CostumeBuyRequestResult.CBRR_SALESTYPE_ERROR:
				{
					PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_COSTUME_SELLTYPE_ERROR);
				}
				return resultTemp;

			case (int)CostumeBuyRequestResult.CBRR_BUYTYPE_COUNT:
				{
					PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_COSTUME_BUYCOUNT_ERROR);
				}
				return resultTemp;
		}
		return RequestComplete(resultTemp);
	}
}
