using System.Collections.Generic;
using UnityEngine;
using PmangPlus.Unity;

/// <summary>
/// The game's side of the publisher platform: sign-in by platform type, log-out, account linking,
/// purchases and their retry, store prices, consent and advertising settings, and local
/// notifications. The platform calls go to PmangPlusSdk; answers come back as the
/// Platform...Data messages.
/// </summary>
public static class PlatformManager
{

	private static bool _isPublisherPolicy = false;
	private static bool _isAdvertiseTerm = false;
	private static bool _isAdvertiseNightTerm = false;

	private static string _userRegion = string.Empty;
	private static string _userLocale = string.Empty;

	private static bool _isUnregReserved = false;
	private static PlatformGearingData _gearingData = null;

	private static Dictionary<string, string> _priceInfoDictionary = new Dictionary<string, string>();
	private static List<PurchasePaymentData> _unfinishedPurchaseList = new List<PurchasePaymentData>();

	public static void ReGameInit()
	{
		_isUnregReserved = false;
		_gearingData = null;
		_unfinishedPurchaseList.Clear();
	}

	public static void InitPlatform()
	{
		GameUtil.Log("PlatformManager InitPlatform");
		SetLoginButton();
	}

	/// <summary>
	/// 0 without a network, 1 with one.
	/// </summary>
	public static int CheckNetworkStatus()
	{
		return Application.internetReachability == NetworkReachability.NotReachable ? 0 : 1;
	}

	/// <summary>
	/// The platform's name for a sign-in kind, as in its login answer; null when unsupported.
	/// </summary>
	private static string GetRegPath(PlatformLoginType _type)
	{
		switch (_type)
		{
			case PlatformLoginType.PLT_FACEBOOK: return "FB";
			case PlatformLoginType.PLT_GOOGLE: return "GOOGLE";
			case PlatformLoginType.PLT_GAME_CENTER: return "GAMECENTER";
			case PlatformLoginType.PLT_PLAYGAME: return "PLAYGAME";
			case PlatformLoginType.PLT_GUEST: return "GUEST";
		}

		return null;
	}

	public static bool IsSupportPlatform(PlatformLoginType _type)
	{
		return GetRegPath(_type) != null;
	}

	/// <summary>
	/// Shows the login buttons of the login screen.
	/// </summary>
	public static void SetLoginButton()
	{
		LoginInterface _loginInterface = Object.FindObjectOfType(typeof(LoginInterface)) as LoginInterface;
		if (_loginInterface != null)
			_loginInterface.SendMessage("SetPlatformLoginButton");
	}

	public static void SetPublisherPolicy(bool _agree)
	{
		_isPublisherPolicy = _agree;
	}

	public static void OnCompletePublisherPolicy()
	{
		GameUtil.Log("PlatformManager OnCompletePublisherPolicy : " + _isPublisherPolicy);
	}

	public static void SetTotalAdvertisePolisy(bool _advertise, bool _nightTerm)
	{
		_isAdvertiseTerm = _advertise;
		_isAdvertiseNightTerm = _nightTerm;
	}

	public static void SetAdvertiseTerm(bool _is)
	{
		_isAdvertiseTerm = _is;
	}

	public static void SetAdvertiseNightTerm(bool _is)
	{
		_isAdvertiseNightTerm = _is;
	}

	public static bool IsAdvertiseTerm()
	{
		return _isAdvertiseTerm;
	}

	public static bool IsAdvertiseNightTerm()
	{
		return _isAdvertiseNightTerm;
	}

	/// <summary>
	/// Signs in with the platform; on success the token is kept and the patch scene follows, then
	/// the logo scene logs in to the game server. An account reserved for deletion is asked first.
	/// </summary>
	public static void OnClickLoginByType(PlatformLoginData _data)
	{
		PmangPlusSdk.Login(GetRegPath(_data._type), OnLoginComplete);
	}

	private static void OnLoginComplete(string _msg)
	{
		PlatformLoginCompleteData _data = new PlatformLoginCompleteData(_msg);
		UserDataManager.UserData.SetPlatformLoginData(_data.GetPlatformType(), _data.GetToken());
		UserDataManager.UserData.SetPlatformGameId(_data.GetMemberId());

		_isUnregReserved = _data.GetUnregStatus() == PlatformUnRegStatus.PURS_READY;
		if (_isUnregReserved)
		{
			LoginInterface _loginInterface = Object.FindObjectOfType(typeof(LoginInterface)) as LoginInterface;
			if (_loginInterface != null)
			{
				_loginInterface.SendMessage("UserUnregStatusCancel");
				return;
			}
		}

		LoadingManager.LoadLevelDirect((int)LevelType.LT_PATCH, string.Empty);
	}

	/// <summary>
	/// Cancels a deletion reservation: the logo screen logs in again, the login screen goes on
	/// to the patch scene as after sign-in.
	/// </summary>
	public static void UpdateLeaveStatusCancel()
	{
		_isUnregReserved = false;

		LogoInterface _logoInterface = Object.FindObjectOfType(typeof(LogoInterface)) as LogoInterface;
		if (_logoInterface != null)
			_logoInterface.SendMessage("OnCompleteCancelLeave");
		else
			LoadingManager.LoadLevelDirect((int)LevelType.LT_PATCH, string.Empty);
	}

	public static void OnLogOut(bool _isReturnLogin, GameObject _target)
	{
		UserDataManager.UserData.InitPlatformInfo();

		if (_target != null)
			_target.SendMessage("OnCompletLogOut", SendMessageOptions.DontRequireReceiver);
	}

	public static void OnLogOutByGamePlayId(bool _isReturnLogin, GameObject _target)
	{
		OnLogOut(_isReturnLogin, _target);
	}

	/// <summary>
	/// Links the account to a platform: the new token is kept, and the button's object asks the
	/// server to log in with it.
	/// </summary>
	public static void PlatformGearingBySNS(PlatformGearingData _data)
	{
		_gearingData = _data;
		PmangPlusSdk.Login(GetRegPath(_data._type), OnGearingComplete);
	}

	private static void OnGearingComplete(string _msg)
	{
		if (_gearingData == null)
			return;

		PlatformLoginCompleteData _loginData = new PlatformLoginCompleteData(_msg);
		UserDataManager.UserData.SetPlatformLoginData(_loginData.GetPlatformType(), _loginData.GetToken());
		_gearingData.SetMemberID(_loginData.GetMemberId());

		if (_gearingData._object != null)
			_gearingData._object.SendMessage("OnRequestPlatformLogin", SendMessageOptions.DontRequireReceiver);
	}

	public static void OnCancleAccoutGearing()
	{
		_gearingData = null;
	}

	/// <summary>
	/// The player chose which account to keep; _target logs in to the server with it.
	/// </summary>
	public static void OnLoginByMemberChoice(GameObject _target, bool _isNewMember)
	{
		if (_target != null)
			_target.SendMessage("OnRequestPlatformLogin", SendMessageOptions.DontRequireReceiver);
	}

	public static void ChangeUserRegionInfo(string _region, string _locale)
	{
		_userRegion = _region;
		_userLocale = _locale;
	}

	public static void OnRequestPPServerApiByToken()
	{
		GameUtil.Log("PlatformManager OnRequestPPServerApiByToken " + _userRegion + " " + _userLocale);
	}

	public static void OpenCustomerCenter()
	{
		GameUtil.Log("PlatformManager OpenCustomerCenter");
	}

	public static void SendBundleCountByELK(string _count, string _seconds)
	{
		GameUtil.Log("PlatformManager SendBundleCountByELK " + _count + " : " + _seconds);
	}

	/// <summary>
	/// Buys a store product; the answer goes to PurchaseManager. A paid purchase stays
	/// unfinished until the server has checked it (OnFinishPurchase).
	/// </summary>
	public static void Purchase(string _storeCode)
	{
		PmangPlusSdk.Purchase(_storeCode, OnPurchaseSuccess, OnPurchaseFail);
	}

	private static void OnPurchaseSuccess(string _msg)
	{
		PurchasePaymentData _paymentData = new PlatformPurchaseSuccessData(_msg).GetPurchasePaymentData();
		_unfinishedPurchaseList.Add(_paymentData);

		if (PurchaseManager.Instance != null)
			PurchaseManager.Instance.OnPPlusPurchesComplete(_paymentData);
	}

	private static void OnPurchaseFail(string _msg)
	{
		if (PurchaseManager.Instance != null)
			PurchaseManager.Instance.OnPPlusPurchesFailed(new PlatformPurchaseFailData(_msg).GetResultText());
	}

	public static void OnFinishPurchase(PurchasePaymentData _paymentData)
	{
		_unfinishedPurchaseList.Remove(_paymentData);
	}

	/// <summary>
	/// Sends the purchases paid but not yet checked to the server again.
	/// </summary>
	public static void CheckRetryPurchase()
	{
		List<PurchasePaymentData> _retryList = new List<PurchasePaymentData>(_unfinishedPurchaseList);
		for (int i = 0; i < _retryList.Count; ++i)
			WebServerModule.instance.Request(new OnRetryCheckBillingRequestResult(_retryList[i], null));
	}

	/// <summary>
	/// The store gives no local prices here, so the prices already known stay.
	/// </summary>
	public static void SetPriceLocalization()
	{
		GameUtil.Log("PlatformManager SetPriceLocalization : " + _priceInfoDictionary.Count);
	}

	public static void AddPriceInfoDictionary(string _productId, string _priceInfo)
	{
		_priceInfoDictionary[_productId] = _priceInfo;
	}

	public static string GetPriceInfoByProductId(string _productId)
	{
		string _priceInfo;
		if (_priceInfoDictionary.TryGetValue(_productId, out _priceInfo))
			return _priceInfo;

		return string.Empty;
	}

	/// <summary>
	/// Notifications are the device's; none is shown here.
	/// </summary>
	public static void SetLocalNotification(int _id, long _delayMilliSec, Dictionary<string, object> _param)
	{
	}

	public static void LocalNotificationCancel(int _id)
	{
	}
}
