/*
 * Turns JSON results from the PmangPlus plugin into typed data objects, and turns failure codes
 * into readable strings. Each constructor deserializes the message into nested dictionaries, reads
 * the "value" entry (and "member" for logins), and uses GetParameter so that only present,
 * non-null keys overwrite the field defaults. The login-complete parser can also change the game
 * language. The purchase parser builds a PurchasePaymentData and fires a tracking event; on a
 * malformed message it shows an error box instead. The view-close parser reads a JSONObject rather
 * than a string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PmangPlus.Unity;

public static class PlatformClassData
{
	// Platform 초기값 Parser
	public static bool GetParameter(string _parameterName,Dictionary<string, object> _value,ref object _obj)
	{
		// The method returns true only when the key exists and its value is non-null. A missing
		// key or a null value returns false and leaves _obj null, so callers can reuse one _obj
		// across lookups.
		_obj = null;

		if (_value.TryGetValue(_parameterName, out _obj))
		{
			if(_obj != null)
			{
				return true;
			}
		}
			
		return false;
	}

	public static string FailResultToResponseCode(string _code)
	{
		string _msg = string.Empty;
		switch (_code)
		{
			// "0" means no error and yields an empty string. Every other code gets " - ErrorCode :
			// " and the code appended; for example, "100" gives "Time Out - ErrorCode : 100". An
			// unlisted code such as "700" gives "Unknown Error  - ErrorCode : 700".
			case "0":
				return string.Empty;
			case "3":
				_msg = "gamecenter login popup fail";
				break;
			case "100":
				_msg = "Time Out";
				break;
			case "200":
				_msg = "http fail";
				break;
			case "300":
				_msg = "exception";
				break;
			case "400":
				_msg = "Payment Error";
				break;
			case "500":
				_msg = "User Cancel";
				break;
			case "600":
				_msg = "unknown Error";
				break;
			case "900":
				_msg = "permission error";
				break;
			default:
				{
					_msg = "Unknown Error ";
				}
				break;
		}

		_msg = _msg + " - ErrorCode : " + _code;

		return _msg;
	}

	public static string FailResultToResultCode(string _code)
	{
		string _msg= string.Empty;
		// Only live builds map codes to specific text, and on live builds "20000" returns an empty
		// string. For example, "20015" gives "Exceeded payment limit - ErrorCode : 20015".
		// Non-live builds always return "Payment Failed - ErrorCode : " plus the code, even for
		// "20000".
		if(GameUtil.IsBuildLive() == true)
        {
			switch (_code)
			{
				case "501":
					_msg = "gamecenter login popup fail";
					break;
				case "20000":
					return string.Empty;
				case "20001":
					_msg = "Purchase Code NotFound";
					break;
				case "20010":
					_msg = "Google Purchase Error";
					break;
				case "20011":
					_msg = "Google Purchase Purmission & SignKey, Unkwon Error";
					break;
				case "20012":
					_msg = "Google Purchase Error";
					break;
				case "20013":
					_msg = "Receipt verification error";
					break;
				case "20014":
					_msg = "pp server error";
					break;
				case "20015":
					_msg = "Exceeded payment limit";
					break;
				case "20020":
					_msg = "tem already purchased";
					break;
				case "20021":
					_msg = "Google Unknown payment error";
					break;
				case "20022":
					_msg = "finishPurchase Call required(I can not re-purchase because the purchased item is not consumed.)";
					break;
				case "20023":
					_msg = "First Purchase Error";
					break;
				case "20025":
					_msg = "Device error with limited purchase(Apple Store)";
					break;
				case "20026":
					_msg = "apple store kit error";
					break;
				case "20030":
					_msg = "OneStore error";
					break;
				default:
					{
						_msg = "Unknown code";

					}
					break;
			}
			_msg = _msg + " - ErrorCode : " + _code;
		}
        else
        {
			_msg = _msg + "Payment Failed" + " - ErrorCode : " + _code;
		}

		return _msg;
	}
}

public class PlatformViewCloseData
{
	private string _viewKind = string.Empty;

	public PlatformViewCloseData(JSONObject _object)
	{
		// view_kind is read only from the "value" object. When either is missing, GetViewKind
		// returns an empty string.
		if(_object.HasField("value"))
        {
			Dictionary<string, string> _value = new Dictionary<string, string>();
			_value = _object.GetField("value").ToDictionary();
			if (_value.ContainsKey("view_kind"))
				_viewKind = _value["view_kind"];
		}
	}

	public string GetViewKind()
    {
		return _viewKind;
    }
}

/// <summary>
/// Defaults apply whenever a key is missing: platform type -1, push group "00", locale "en_US" and
/// empty strings.
/// </summary>
public class PlatformLoginCompleteData
{
	private int _region;
	private PlatformUnRegStatus _unreg_status;
	private string _token = string.Empty;
	private string _memberId = string.Empty;
	private int _platformType = -1;
	private string _reg_nation = string.Empty;
	private string _pushgroup = "00";
	private string _locale = "en_US";
	public PlatformLoginCompleteData(string _msg)
	{
		Dictionary<string, object> _response = PmangPlus.Unity.JSON.FromJson<Dictionary<string, object>>(_msg);
		// If "value" is absent or is not a dictionary, every field keeps its default.
		if (_response.ContainsKey("value"))
		{
			Dictionary<string, object> _value = _response["value"] as Dictionary<string, object>;
			if (_value != null)
			{
				object _obj = null;
				if (PlatformClassData.GetParameter("access_token", _value, ref _obj))
				{
					_token = _obj as string;

					GameUtil.Log(" PPPlugin _token : " + (string.IsNullOrEmpty(_token) ? "empty" : "received"));
				}
				// unreg_status 
				if (PlatformClassData.GetParameter("unreg_status", _value, ref _obj))
                {
					string _value1 = _obj as string;

					// Any unreg_status string other than NO, READY, OK or CANCEL leaves the field
					// at the enum's default value.
					if (_value1 == "NO")
						_unreg_status = PlatformUnRegStatus.PURS_NO;
                    else if (_value1 == "READY")
						_unreg_status = PlatformUnRegStatus.PURS_READY;
					else if (_value1 == "OK")
						_unreg_status = PlatformUnRegStatus.PURS_OK;
					else if (_value1 == "CANCEL")
						_unreg_status = PlatformUnRegStatus.PURS_CANCEL;


					GameUtil.Log(" PPPlugin unreg_status : " + _value1);
				}


				if (_value.TryGetValue("member", out _obj))
				{

					Dictionary<string, object> _member = _value["member"] as Dictionary<string, object>;
					if (_member != null)
					{
						// 로그인 플랫폼 타입
						if (PlatformClassData.GetParameter("reg_path", _member, ref _obj))
						{
							string _regPath = _obj as string;

							// Maps the registration path to a platform number: FB is 0, GOOGLE 1,
							// GAMECENTER 3 and PLAYGAME 4. Any other path leaves -1, and 2 is
							// never produced here.
							if (_regPath == "FB")
							{
								_platformType = 0;
							}
							else if (_regPath == "GOOGLE")
							{
								_platformType = 1;
							}
							else if (_regPath == "GAMECENTER")
							{
								_platformType = 3;
							}
							else if (_regPath == "PLAYGAME")
							{
								_platformType = 4;
							}

							GameUtil.Log(" PPPlugin _regPath : " + _regPath);

						}

						// 국가 판별
						if (PlatformClassData.GetParameter("reg_nation", _member, ref _obj))
						{
							
							if (_obj != null)
							{
								_reg_nation = _obj as string;
							}
						}

						// 서버리젼 확인
						if (PlatformClassData.GetParameter("pushgroup", _member, ref _obj))
						{
							
							if (_obj != null)
							{
								_pushgroup = _obj as string;
							}
						}

						// locale
						if (PlatformClassData.GetParameter("locale", _member, ref _obj))
						{
							if(_obj != null)
								_locale = _obj as string;

							// Parsing has a side effect on settings. When the account locale
							// differs from the current language, the user has never chosen one
							// (GetUserSelectLanguege is -1), and the locale is supported, the
							// language setting is stored and the text is reinitialised.
							LanguegeType _type = AppLocaleData.ConvertBribevelLocaleByLanguegeType(_locale);
							if(GameSettingManager.GameSettingData.GetLanguegeType() != _type)
                            {
								GameUtil.Log("DefferanceLanguege need Update UserLocaleInfo");
								if(AppLocaleData.GetUserSelectLanguege() == -1 && AppLocaleData.Data.IsAbleSupportLocale(_type) == true)
                                {
									GameSettingManager.GameSettingData.SetGameSettingInfoByType(GameSettingType.GST_SELECT_LANGUAGE, (int)_type);
									AppPatchTextData.ReGameInit();
								}
                            }
						}

						// memberId
						if (PlatformClassData.GetParameter("member_id",_member, ref _obj))
						{
							// The cast unboxes the value, so it must arrive boxed as a long. The
							// id is then kept as its decimal string.
							_memberId = ((long)_obj).ToString();

							GameUtil.Log(" PPPlugin _memberId : " + _memberId);
						}
					}
				}
			}
		}
	}

	public string GetToken()
	{
		return _token;
	}

	public string GetMemberId()
	{
		return _memberId;
	}

	public int GetPlatformType()
	{
		return _platformType;
	}

	public string GetRegNation()
    {
		return _reg_nation;
    }

	public int GetRegion()
	{
		// "00" gives 0; any other push group is parsed as an integer, so "03" gives 3.
		// Convert.ToInt32 throws FormatException on non-numeric text.
		if (_pushgroup == "00")
        {
			_region = 0;
        }
        else
        {
			_region = Convert.ToInt32(_pushgroup);
        }

		return _region;
	}

	public string GetLocale()
    {
		return _locale;

	}

	public PlatformUnRegStatus GetUnregStatus()
    {
		return _unreg_status;

	}
}

public class PlatformLoginFailData
{
	// Platform 공동 필드
	public string _result_code;
	public string _result_msg;
	public string _response_code;

	/// <summary>
	/// result_code and result_msg come from inside "value", while response_code is read from the
	/// top level and converted with ToString. All three stay empty when they are missing.
	/// </summary>
	public PlatformLoginFailData(string _msg)
	{
		_result_code = string.Empty;
		_result_msg = string.Empty;
		_response_code = string.Empty;

		Dictionary<string, object> _response = PmangPlus.Unity.JSON.FromJson<Dictionary<string, object>>(_msg);
		if (_response.ContainsKey("value"))
		{
			Dictionary<string, object> _value = _response["value"] as Dictionary<string, object>;
			if (_value != null)
			{
				object _obj = null;
				if (PlatformClassData.GetParameter("result_code", _value, ref _obj))
				{
					_result_code = _obj as string;
					Debug.Log("_result_code : " + _result_code);
				}
				else
                {
					Debug.Log("result_code is null");
				}

				if (PlatformClassData.GetParameter("result_msg", _value, ref _obj))
				{
					_result_msg = _obj as string;
					Debug.Log("result_msg : " + _result_msg);
				}
				else
                {
					Debug.Log("result_msg is null");
				}

			}
            else
            {
				Debug.Log("value is null");
			}
		}

		object _obj2 = null;
		if (PlatformClassData.GetParameter("response_code", _response, ref _obj2))
		{
			_response_code = _obj2.ToString();
		}
	}
}

/// <summary>
/// Parses a linked-account login with the same rules as PlatformLoginCompleteData. It does not read
/// unreg_status and does not change the game language.
/// </summary>
public class PlatformGearingLoginCompleteData
{
	private int _region;
	private string _token = string.Empty;
	private string _memberId = string.Empty;
	private int _platformType = -1;
	private string _reg_nation = string.Empty;
	private string _pushgroup = "00";
	private string _locale = "en_US";
	public PlatformGearingLoginCompleteData(string _msg)
	{
		Dictionary<string, object> _response = PmangPlus.Unity.JSON.FromJson<Dictionary<string, object>>(_msg);
		if (_response.ContainsKey("value"))
		{
			Dictionary<string, object> _value = _response["value"] as Dictionary<string, object>;
			if (_value != null)
			{
				object _obj = null;
				if (PlatformClassData.GetParameter("access_token", _value, ref _obj))
				{
					_token = _obj as string;

					GameUtil.Log(" PPPlugin _token : " + (string.IsNullOrEmpty(_token) ? "empty" : "received"));

				}


				if (_value.TryGetValue("member", out _obj))
				{

					Dictionary<string, object> _member = _value["member"] as Dictionary<string, object>;
					if (_member != null)
					{
						// 로그인 플랫폼 타입
						if (PlatformClassData.GetParameter("reg_path", _member, ref _obj))
						{
							string _regPath = _obj as string;

							if (_regPath == "FB")
							{
								_platformType = 0;
							}
							else if (_regPath == "GOOGLE")
							{
								_platformType = 1;
							}
							else if (_regPath == "GAMECENTER")
							{
								_platformType = 3;
							}
							else if (_regPath == "PLAYGAME")
							{
								_platformType = 4;
							}

							GameUtil.Log(" PPPlugin _regPath : " + _regPath);

						}

						// 국가 판별
						if (PlatformClassData.GetParameter("reg_nation", _member, ref _obj))
						{
							if (_obj != null)
							{
								_reg_nation = _obj as string;
							}
						}

						// 서버리젼 확인
						if (PlatformClassData.GetParameter("pushgroup", _member, ref _obj))
						{
							if (_obj != null)
							{
								_pushgroup = _obj as string;
							}
						}

						// locale
						if (PlatformClassData.GetParameter("locale", _member, ref _obj))
						{
							if (_obj != null)
								_locale = _obj as string;
						}


						// memberId
						if (PlatformClassData.GetParameter("member_id", _member, ref _obj))
						{
							_memberId = ((long)_obj).ToString();

							GameUtil.Log(" PPPlugin _memberId : " + _memberId);
						}


					}
				}
			}
		}
	}

	public string GetToken()
	{
		return _token;
	}

	public string GetMemberId()
	{
		return _memberId;
	}

	public int GetPlatformType()
	{
		return _platformType;
	}

	public string GetRegNation()
    {
		return _reg_nation;
    }

	public int GetRegion()
	{
		if (_pushgroup == "00")
        {
			_region = 0;
        }
        else
        {
			_region = Convert.ToInt32(_pushgroup);
        }

		return _region;
	}

	public string GetLocale()
    {
		return _locale;
    
	}
}


/// <summary>
/// A member id stays 0 when it is absent. _exception becomes true when "value" is not a dictionary,
/// result_code is missing, or code 109 arrives without error_params. A message with no "value" key
/// leaves _exception false.
/// </summary>
public class PlatformGearingFailData
{
	private long _prevSnsMemberId;
	private long _afterMemberId;
	private bool _exception;
	public PlatformGearingFailData(string _msg)
	{
		Dictionary<string, object> _response = PmangPlus.Unity.JSON.FromJson<Dictionary<string, object>>(_msg);
		if (_response.ContainsKey("value"))
		{
			Dictionary<string, object> _value = _response["value"] as Dictionary<string, object>;
			if(_value != null)
            {
				object _obj = null;
				if (PlatformClassData.GetParameter("result_code", _value, ref _obj))
				{
					string _code = _obj as string;
					// Code 109 is the only code whose missing error_params counts as an exception.
					// For other codes the result is logged, and the ids are still read if
					// error_params is present.
					if (_code == "109")
					{
						if (_value.ContainsKey("error_params"))
						{
							Dictionary<string, object> _params = _value["error_params"] as Dictionary<string, object>;
							if (_params != null)
							{
								if (PlatformClassData.GetParameter("sns_member_id", _params, ref _obj))
								{
									_prevSnsMemberId = (long)_obj;
								}
								if (PlatformClassData.GetParameter("anonymous_member_id", _params, ref _obj))
								{
									_afterMemberId = (long)_obj;
								}
							}
						}
                        else
                        {
							GameUtil.Log("error params x");
							_exception = true;
						}
					}
					else
					{

						// 테스트용 데이터
						GameUtil.Log("======= Dev Test =======");
						GameUtil.Log("resultCode : " + _code);
						if (PlatformClassData.GetParameter("result_msg", _value, ref _obj))
						{
							GameUtil.Log("result_msg : " + (string)_obj);
						}



						if (_value.ContainsKey("error_params"))
						{
							Dictionary<string, object> _params = _value["error_params"] as Dictionary<string, object>;
							if (_params != null)
							{
								if (PlatformClassData.GetParameter("sns_member_id", _params, ref _obj))
								{
									_prevSnsMemberId = (long)_obj;
								}
								if (PlatformClassData.GetParameter("anonymous_member_id", _params, ref _obj))
								{
									_afterMemberId = (long)_obj;
								}
							}
						}

					}
				}
                else
                {
					GameUtil.Log("result code null");
					_exception = true;
				}
			}
            else
            {
				GameUtil.Log("PlatformGearingBySNS fail value is null");
				_exception = true;
			}
		}
	}

	public long GetPrevMemberId()
	{
		return _prevSnsMemberId;
	}

	public long GetAfterMemberId()
	{
		return _afterMemberId;
	}

	public bool IsException()
    {
		return _exception;
    }
}


public class PlatformPurchaseSuccessData
{
	private bool is_already_purchased;
	private long purchased_time;
	private string store_product_id = string.Empty;
	private string developer_payload = string.Empty;
	private string user_payload = string.Empty;
	private string pay_id = string.Empty;
	private string purchase_token = string.Empty;
	private string transaction_id = string.Empty;
	private string store_product_type = string.Empty;


	private PurchasePaymentData _data;

	public PlatformPurchaseSuccessData(string _msg)
	{
		Dictionary<string, object> _response = PmangPlus.Unity.JSON.FromJson<Dictionary<string, object>>(_msg);
		if (_response.ContainsKey("value"))
		{
			Dictionary<string, object> _value = _response["value"] as Dictionary<string, object>;
			if (_value != null)
			{
				object _obj = null;
				if (PlatformClassData.GetParameter("store_product_id", _value, ref _obj))
				{
					store_product_id = _obj as string;
				}

				if (PlatformClassData.GetParameter("is_already_purchased", _value, ref _obj))
				{
					// The cast unboxes is_already_purchased, so it must arrive as a boxed bool.
					is_already_purchased = (bool)_obj;
				}

				if (PlatformClassData.GetParameter("purchased_time", _value, ref _obj))
				{
					// Parsing through ToString accepts both a numeric and a string purchase time.
					// A failed parse leaves 0.
					long.TryParse(_obj.ToString(), out purchased_time);
				}

				if (PlatformClassData.GetParameter("developer_payload", _value, ref _obj))
				{
					developer_payload = _obj as string;
				}

				if (PlatformClassData.GetParameter("user_payload", _value, ref _obj))
				{
					user_payload = _obj as string;
				}

				if (PlatformClassData.GetParameter("pay_id", _value, ref _obj))
				{
					pay_id = _obj as string;
				}

				if (PlatformClassData.GetParameter("purchase_token", _value, ref _obj))
				{
					purchase_token = _obj as string;

				}

				if (PlatformClassData.GetParameter("transaction_id", _value, ref _obj))
				{
					transaction_id = _obj as string;
				}

				if (PlatformClassData.GetParameter("store_product_type", _value, ref _obj))
				{
					store_product_type = _obj as string;
				}

				// The purchase token is logged only as "***" when present, so the log never shows
				// the token itself.
				GameUtil.Log("store_product_id : " + store_product_id + " is_already_purchased : " + is_already_purchased.ToString() + " purchased_time : " + purchased_time.ToString() + " developer_payload : " + developer_payload + " user_payload : " + user_payload + " pay_id : " + pay_id + " purchase_token : " + (string.IsNullOrEmpty(purchase_token) ? string.Empty : "***") + " transaction_id : " + transaction_id + " store_product_type : " + store_product_type);

				// The tracking event fires only when a store product id was present.
				if (!string.IsNullOrEmpty(store_product_id))
				{
					AppsflyerTrackingManager.OnTrackEvent(store_product_id);
				}

				// The payment data is built only when "value" is a dictionary. Otherwise a message
				// box shows Code 2 (value not a dictionary) or Code 3 (no "value" key), and
				// GetPurchasePaymentData returns null.
				_data = new PurchasePaymentData(developer_payload, purchase_token, transaction_id, pay_id);
			}
			else if(FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData("RetryPurchase Error - Code 2", null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData("RetryPurchase Error - Code 3", null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
	}

	public PurchasePaymentData GetPurchasePaymentData()
	{
		return _data;
	}
}
