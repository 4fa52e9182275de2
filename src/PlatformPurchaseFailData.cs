/*
 * Parses JSON messages from the platform plugin. The failure class turns a purchase-failure
 * message into a localized text for display, and the price struct copies localized price strings
 * for requested product ids into PlatformManager and BillingManager. Both look for a top-level
 * "value" object. The failure class also reads "response_code" from the top level, next to
 * "value".
 */
using System.Collections.Generic;
using PmangPlus.Unity;

public class PlatformPurchaseFailData
{
	/// <summary>
	/// Every field starts empty, so a missing key leaves "" in the log line and in the code
	/// comparisons below.
	/// </summary>
	private string result_code = string.Empty;
	private string error_timestamp = string.Empty;
	private string error_host = string.Empty;
	private string result_msg = string.Empty;
	private string error_message = string.Empty;
	private string response_code = string.Empty;
	private string _resultText = string.Empty;

	public PlatformPurchaseFailData(string _msg)
	{
		Dictionary<string, object> dicResult = JSON.FromJson<Dictionary<string, object>>(_msg);

		if (dicResult.ContainsKey("value"))
		{
			Dictionary<string, object> value = dicResult["value"] as Dictionary<string, object>;

			if (value != null)
			{
				// objParam is reused across lookups; each branch reads it only when GetParameter
				// returned true for that key.
				object objParam = null;

				if (PlatformClassData.GetParameter("result_code", value, ref objParam))
				{
					result_code = objParam as string;
				}

				if (PlatformClassData.GetParameter("error_timestamp", value, ref objParam))
				{
					error_timestamp = objParam.ToString();
				}

				if (PlatformClassData.GetParameter("error_host", value, ref objParam))
				{
					error_host = objParam.ToString();
				}

				if (PlatformClassData.GetParameter("result_msg", value, ref objParam))
				{
					result_msg = objParam as string;
				}

				if (PlatformClassData.GetParameter("error_message", value, ref objParam))
				{
					error_message = objParam.ToString();
				}

				PPUtils.Log("GET error_params");
				// error_params values are only logged; they never reach the fields or the result
				// text.
				if (value.ContainsKey("error_params"))
				{
					Dictionary<string, object> error_params = value["error_params"] as Dictionary<string, object>;   
                    
					string purchased_time = string.Empty; 
                    string store_product_id = string.Empty;

                    if (PlatformClassData.GetParameter("purchased_time", error_params, ref objParam)) 
					{   
                        purchased_time = objParam.ToString(); 
                    }

                    if (PlatformClassData.GetParameter("store_product_id", error_params, ref objParam))
                    {   
                        store_product_id = objParam as string; 
                    }

                    GameUtil.Log("PurchaseFail error_params - purchased_time: " + purchased_time + " store_product_id : " + store_product_id);
                    
				}
			}

			object responseCodeObject = null;

			// response_code comes from the top-level dictionary, not from "value", but it is read
			// only when a "value" key exists.
			if (PlatformClassData.GetParameter("response_code", dicResult, ref responseCodeObject))
			{
				response_code = responseCodeObject.ToString();
			}
		}

		GameUtil.Log("PurchaseFail - result_code: " + result_code + " error_timestamp : " + error_timestamp +
				" error_host : " + error_host + " result_msg : " + result_msg + " error_message : " + error_message +
				" response_code : " + response_code);

		// Example: result_code "20000" with response_code "500" yields text 5032 alone; "20000"
		// with "404" falls through to the generic text.
		if (result_code == "20000")
		{
			if (response_code == "400" || response_code == "500")
			{
				_resultText = LocalTextData.GetLocalText(5032);
				return;
			}
		}

			// Generic text is local text 2502 followed, each on its own line, by the mapped
			// response code and the mapped result code.
			_resultText = LocalTextData.GetLocalText(2502) + string.Format("\n{0}\n{1}", PlatformClassData.FailResultToResponseCode(response_code), PlatformClassData.FailResultToResultCode(result_code));
	}

	/// <summary>
	/// The text is fixed in the constructor; this only returns it.
	/// </summary>
	public string GetResultText()
	{
		return _resultText;
	}
}

/// <summary>
/// The struct holds no fields, so constructing it is done only for its side effects on the two
/// managers.
/// </summary>
public struct PlatformPriceLocalizationData
{
	public PlatformPriceLocalizationData(string[] _productId, string _msg)
	{
		Dictionary<string, object> dicResult = JSON.FromJson<Dictionary<string, object>>(_msg);

		if (dicResult.ContainsKey("value"))
		{
			Dictionary<string, object> value = dicResult["value"] as Dictionary<string, object>;

			if (value != null)
			{
				object objParam = null;

				if (value.ContainsKey("price"))
				{
					Dictionary<string, object> value_price = value["price"] as Dictionary<string, object>;

					if (value_price != null)
					{
						for (int i = 0, count = _productId.Length; i < count; i++)
						{
							string productId = _productId[i];

							string PriceInfoString = string.Empty;

							// Ids absent from "price" are skipped silently; ids present with an
							// empty or non-string value are logged and skipped.
							if (PlatformClassData.GetParameter(productId, value_price, ref objParam)) 
							{   
								PriceInfoString = objParam as string; 

								if (string.IsNullOrEmpty(PriceInfoString))
								{
                                    GameUtil.Log("GetPrameter fail  poductIc : " + productId);
									continue;
								}

								// Each valid price is stored in both places, in this order.
								PlatformManager.AddPriceInfoDictionary(productId, PriceInfoString);		
								BillingManager.Instance.SetDataBasicByPpgPrice(productId, PriceInfoString);
							}
						}
					}
				}
			}
		}
	}
}
