/*
 * Holds client-side state for two timed shops: a hot-deal item shop and a set of hot-deal
 * packages. The server pushes an index through CheckHotDealIndex or CheckHotDealPackageIndex. A
 * higher index clears the old state and sends web requests, whose responses fill the lists through
 * the Add methods. Remaining times are stored as seconds plus the tick at which they were set, and
 * read back by subtracting elapsed whole seconds. HotdealPackageContainer drives package UI
 * objects through SendMessage, and HotdealPackageBasic holds one package's localized title and
 * time window.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Serializable, so the UI object references and colours can be assigned in the Unity inspector.
/// </summary>
[System.Serializable]
public class HotdealPackageContainer
{
	public GameObject				_objectButton;
	public GameObject				_objectBuyButtonImage;
	public GameObject				_objectCompleteText;
	public GameObject				_objectPriceIcon;
	public GameObject				_objectPriceText;
	public GameObject				_objectButtonSort;
	public GameObject				_objectLimitCountText;
	public string					_enableButtonImagePath = string.Empty;
	public string					_disableButtonImagePath = string.Empty;
	public Color					_enableButtonColor = Color.white;
	public Color					_disableButtonColor = Color.white;
	public Vector3					_completeTextPos = Vector3.zero;
	/// <summary>
	/// Reused on every SetButton call to build the purchase-limit text without a new allocation.
	/// </summary>
	private StringBuilder			_sb = new StringBuilder ();

	/// <summary>
	/// The button is disabled when the goods index is in HotDealManager's bought-package list. When
	/// enabled, buy type 3 shows a billing price from BillingManager with the icon hidden. Other
	/// types show an icon and count, or local text 2725 when the count is 0 or less. The limit text
	/// fills template 5035: "@" gets the limit terms, "#" the limit, and "$" the limit minus real
	/// count, so a limit of 5 with 2 bought gives "$" = 3.
	/// </summary>
	public void SetButton( GoodsDataBasic _basic )
	{
		if (_basic == null) {
			GameUtil.Log ("HotdealPackageBasic is null");
			return;
		}

		bool _enablebutton = !HotDealManager.IsBuyHotDealPackageBasic ((uint)_basic._index);

		_objectButton.SendMessage ("SetButtonEnable", _enablebutton);

		if (_enablebutton) {
			if ((byte)_basic._buyType == 3 ) {
				if( _objectPriceIcon != null )
				{
					_objectPriceIcon.SetActive (false);
				}

				BillingDataBasic	_billingDataBasic = BillingManager.Instance.GetBillingDataBasic (_basic._buyCode);
				// When no billing data exists for the code, the price text is left in whatever
				// state it had before.
				if (_billingDataBasic != null) {
					_objectPriceText.SetActive (true);
					_objectPriceText.SendMessage ("SetText", _billingDataBasic.GetText ());
				}
			} else {
				_objectPriceText.SetActive (true);
				if (_basic._buyCount > 0) {
					if( _objectPriceIcon != null )
					{
						_objectPriceIcon.SetActive (true);
						_objectPriceIcon.SendMessage ("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath ( _basic._buyType, _basic._buyCode ));
					}
					_objectPriceText.SendMessage ("SetText", _basic._buyCount.ToString ());
				} else {
					_objectPriceText.SendMessage ("SetText", LocalTextData.GetLocalText (2725));
				}
			}

			if( _objectButtonSort != null )
			{
				_objectButtonSort.SendMessage("Sort");
			}

			_objectCompleteText.SetActive (false);
			_objectBuyButtonImage.SendMessage ("ChangeSpriteByPath", _enableButtonImagePath);
			_objectBuyButtonImage.SendMessage ("SetSpriteColor", _enableButtonColor);

			int _limitCount = _basic._goodsLimitCount - _basic._goodsRealCount;
			_sb.Length = 0;
			_sb.Append (LocalTextData.GetLocalText (5035));
			_sb = _sb.Replace ("@", ShopBuyLimitManager.GetLimitTermsString (_basic._goodsLimitCountField));
			_sb = _sb.Replace ("#", _basic._goodsLimitCount.ToString ());
			_sb = _sb.Replace ("$", _limitCount.ToString ());
			_objectLimitCountText.SetActive (true);
			_objectLimitCountText.SendMessage ("SetText", _sb.ToString ());
		} 
		else 
		{
			if( _objectPriceIcon != null )
			{
				_objectPriceIcon.SetActive (false);
			}
			_objectPriceText.SetActive (false);
			_objectLimitCountText.SetActive (false);

			_objectCompleteText.SetActive (true);
			_objectBuyButtonImage.SendMessage ("ChangeSpriteByPath", _disableButtonImagePath);
			_objectBuyButtonImage.SendMessage ("SetSpriteColor", _disableButtonColor);
		}
	}
}

/// <summary>
/// Describes one hot-deal package. Start and end times are counted from the moment it is built.
/// </summary>
public class HotdealPackageBasic
{
	public uint 					_index;
	public int						_sortValue;
	public string					_iconPath;
	public string					_npc;
	public Color					_backgroundColor;
	public List<RandomGoodsBasic>	_basicList;

	public int						_buyType;
	public int						_buyCode;
	public int						_buyCount;

	/// <summary>
	/// Seconds until start, measured from _remainSyncTick, which the constructor sets together with
	/// the end seconds.
	/// </summary>
	private int			 			_remainHotDealStartSec = 0;
	private int						_remainHotDealEndSec = 100000;
	private long					_remainSyncTick = 0;

	/// <summary>
	/// The title caches fill on first use and are not rebuilt afterwards, so a later language
	/// change does not reach them.
	/// </summary>
	private string					_simpleTitle = string.Empty;
	private string					_maxTitle = string.Empty;
	private string					_titleKOR = string.Empty;
	private string					_titleJAP = string.Empty;
	private string					_titleENG = string.Empty;
	private string					_titleTW = string.Empty;
	private string					_titleTH = string.Empty;

	public HotdealPackageBasic( uint _packageIndex, int _startSec, int _endSec, int _type, int _code, int _bCount, int _listSort, string _title_KOR, string _title_JAP, string _title_ENG, string _title_TW, string _title_TH, Color _color, string _npcPrefabs, string _icon, List<RandomGoodsBasic> _list)
	{
		_index = _packageIndex;
		_sortValue = _listSort;
		_remainHotDealStartSec = _startSec;
		_remainHotDealEndSec = _endSec;

		_buyType = _type;
		_buyCode = _code;
		_buyCount = _bCount;

		_titleKOR = _title_KOR;
		_titleJAP = _title_JAP;
		_titleENG = _title_ENG;
		_titleTW = _title_TW;
		_titleTH = _title_TH;

		_backgroundColor = _color;
		_npc = _npcPrefabs;
		_iconPath = _icon;
		_basicList = _list;

		_remainSyncTick = DateTime.Now.Ticks;
	}

	/// <summary>
	/// Picks the title for the current language setting, falling back to Korean for any other
	/// language.
	/// </summary>
	private string					_title
	{
		get {
			switch( GameSettingManager.GameSettingData.GetLanguegeType() )
			{
			case LanguegeType.JAPANESE:
				return _titleJAP;;
			case LanguegeType.ENGLISH:
				return _titleENG;;
			case LanguegeType.CHINES_TRADITIONAL:
				return _titleTW;;
			case LanguegeType.THAI:
				return _titleTH;
			default: 
				return _titleKOR;;

			}
		}
	}

	/// <summary>
	/// A title like "A*B*C" yields "B". Any other number of '*'-separated parts falls back to the
	/// full title with '*' removed. An empty result is not cached, so it is recomputed on each
	/// call.
	/// </summary>
	public string GetSimpleTitle()
	{
		if (string.IsNullOrEmpty (_simpleTitle)) {
			string[] _split = _title.Split ('*');
			if (_split.Length == 3) {
				_simpleTitle = _split [1];
			} else {
				_simpleTitle = GetMAXTitle ();
			}
		}
		return _simpleTitle;
	}

	/// <summary>
	/// Removes every '*', so "A*B*C" becomes "ABC".
	/// </summary>
	public string GetMAXTitle()
	{
		if (string.IsNullOrEmpty (_maxTitle)) {
			_maxTitle = _title.Replace ("*", string.Empty);
		}
		return _maxTitle;
	}

	/// <summary>
	/// True once the start seconds have passed since construction. For example, start 60 with 61 s
	/// elapsed clamps to 0, giving true. A start of 0 or less is true at once.
	/// </summary>
	public bool IsRemainHotDealStart()
	{
		int _remainTime = Mathf.Max (0, _remainHotDealStartSec - (int)((DateTime.Now.Ticks - _remainSyncTick) / 10000000));
		return _remainTime == 0;
	}

	public int GetRemainHotDealEndSec()
	{
		int _remainTime = Mathf.Max (0, _remainHotDealEndSec - (int)((DateTime.Now.Ticks - _remainSyncTick) / 10000000));
		return _remainTime;
	}

	/// <summary>
	/// After the start, the package is NEW while fewer than _hotdealPackageNewHour whole hours have
	/// passed; -7300 s gives hour 2. Division truncates toward zero, so -3599 s counts as hour 0.
	/// Failing that, DEADLINE applies when the remaining end time in whole hours is below
	/// _hotdealPackageDeadLineHour, which can also hold before the start.
	/// </summary>
	public HotdealPackageState GetPackageTimeState()
	{
		int _remainTime = _remainHotDealStartSec - (int)((DateTime.Now.Ticks - _remainSyncTick) / 10000000);

		if (_remainTime <= 0) {
			int _hour = Mathf.Abs (_remainTime / 3600);
			if (_hour < GameDefaultData.Data._hotdealPackageNewHour) {
				return HotdealPackageState.NEW;
			}
		}

		_remainTime = GetRemainHotDealEndSec ();
		int _hour2 = _remainTime / 3600;
		if (_hour2 < GameDefaultData.Data._hotdealPackageDeadLineHour) {
			return HotdealPackageState.DEADLINE;
		}
		return HotdealPackageState.NONE;
	}
}

/// <summary>
/// Static store shared by the shop UI. Indices of 0 mean no hot deal is known.
/// </summary>
public static class HotDealManager
{
	private static uint				_hotDealIndex = 0;
	private static uint				_hotDealPackageIndex = 0;

	private static List<GoodsDataBasic>			_hotDealShopItemBasicList = new List<GoodsDataBasic> ();
	private static List<HotdealPackageBasic>	_hotDealPackageBasicList = new List<HotdealPackageBasic> ();

	/// <summary>
	/// Bought item and package indices. Duplicates are allowed, and lookups use Contains.
	/// </summary>
	private static List<int>		_hotDealBuyItemList = new List<int> ();
	private static List<uint>		_hotDealPackageBuyList = new List<uint> ();

	/// <summary>
	/// Shop-wide start and end seconds. Both are measured from the single _remainSyncTick.
	/// </summary>
	private static int				_remainHotDealStartSec = 0;
	private static int				_remainHotDealEndSec = 100000;
	private static long				_remainSyncTick = 0;

	/// <summary>
	/// One billing-request throttle shared by both Check methods.
	/// </summary>
	private static long				_syncTickBuilling = 0;

	public static void ReGameInit()
	{
		InitHotDealManager ();
		InitHotDealPackage ();
	}

	/// <summary>
	/// The end seconds drop to 0, so IsHotDealShopOpen stays false until the server sets the times
	/// again.
	/// </summary>
	public static void InitHotDealManager()
	{
		_hotDealIndex = 0;
		_remainSyncTick = 0;
		_remainHotDealEndSec = 0;
		_remainHotDealStartSec = 0;
		_hotDealBuyItemList.Clear ();
		_hotDealShopItemBasicList.Clear ();
	}

	public static void InitHotDealPackage()
	{
		_hotDealPackageIndex = 0; 
		_hotDealPackageBuyList.Clear ();
		_hotDealPackageBasicList.Clear ();
	}


	/// <summary>
	/// Allows a billing request on the first call, then at most once per 10 elapsed seconds,
	/// restarting the timer each time it allows one.
	/// </summary>
	private static bool IsSyncCheckBuillingRequest()
	{
		if (_syncTickBuilling == 0) {
			_syncTickBuilling = DateTime.Now.Ticks;
			return true;
		}

		int _remainSec = Mathf.Max (0, (int)((DateTime.Now.Ticks - _syncTickBuilling) / 10000000));
		if (_remainSec < 10) {
			return false;
		}
		_syncTickBuilling = DateTime.Now.Ticks;
		return true;
	}

	/// <summary>
	/// Only a strictly higher index does anything, so repeated pushes of the same index do not
	/// refetch. State is cleared before the new index is stored. The billing request is sent, when
	/// allowed, before the shop request.
	/// </summary>
	public static void CheckHotDealIndex( uint _hi){
		if (_hi <= _hotDealIndex) {
			return;
		}

		InitHotDealManager ();
		_hotDealIndex = _hi;

		if (_hotDealIndex == 0) {
			return;
		}

		if (IsSyncCheckBuillingRequest ()) {
			WebServerModule.instance.Request (new BillingRequest( null ));
		}

		WebServerModule.instance.Request (new HotDealShopRequest( _hotDealIndex, null ));
	}

	/// <summary>
	/// Same flow for packages. Because the billing throttle is shared, when both Check methods run
	/// within 10 s only the first sends a billing request.
	/// </summary>
	public static void CheckHotDealPackageIndex( uint _hi){
		if (_hi <= _hotDealPackageIndex) {
			return;
		}

		InitHotDealPackage ();
		_hotDealPackageIndex = _hi;

		if (_hotDealPackageIndex == 0) {
			return;
		}

		if (IsSyncCheckBuillingRequest ()) {
			WebServerModule.instance.Request (new BillingRequest( null ));
		}
			
		WebServerModule.instance.Request (new HotdealPackageShopRequest( null ));
	}

	public static void SetHotDealIndex( uint _index )
	{
		_hotDealIndex = _index;
	}
	public static uint GetHotDealIndex()
	{
		return _hotDealIndex;
	}
	public static void AddHotDealItemBasic( GoodsDataBasic _dataBasic )
	{
		_hotDealShopItemBasicList.Add (_dataBasic);
	}
	public static List<GoodsDataBasic> GetHotDealItemBasicList()
	{
		return _hotDealShopItemBasicList;
	}
	public static void AddBuyHotDealItem( int _index )
	{
		_hotDealBuyItemList.Add (_index);
	}

	public static bool IsBuyHotDealItem( int _index )
	{
		return _hotDealBuyItemList.Contains (_index);
	}
	/// <summary>
	/// Also resets the shared sync tick, so the start seconds are counted from this call as well.
	/// </summary>
	public static void SetRemainHotDealEndSec(int _sec)
	{
		_remainHotDealEndSec = _sec;
		_remainSyncTick = DateTime.Now.Ticks;
	}

	/// <summary>
	/// Also resets the shared tick. Setting end 100 and, 30 s later, start 0 makes the end count a
	/// full 100 s from the later call.
	/// </summary>
	public static void SetRemainHotDealStartSec(int _sec)
	{
		_remainHotDealStartSec = _sec;
		_remainSyncTick = DateTime.Now.Ticks;
	}	
	private static bool IsRemainHotDealStart()
	{
		int _remainTime = Mathf.Max (0, _remainHotDealStartSec - (int)((DateTime.Now.Ticks - _remainSyncTick) / 10000000));
		return _remainTime == 0;
	}
	public static int GetRemainHotDealEndSec()
	{
		int _remainTime = Mathf.Max (0, _remainHotDealEndSec - (int)((DateTime.Now.Ticks - _remainSyncTick) / 10000000));
		return _remainTime;
	}

	/// <summary>
	/// Open only when an index is set, end time remains, and the start time has been reached.
	/// </summary>
	public static bool IsHotDealShopOpen( )
	{
		if (_hotDealIndex == 0) {
			return false;
		}

		if (GetRemainHotDealEndSec ()  <= 0) {
			return false;
		}

		if( IsRemainHotDealStart() == false )
		{
			return false;
		}
		return true;
	}


	public static void SetHotDealPackageIndex( uint _index )
	{
		_hotDealPackageIndex = _index;
	}
	public static uint GetHotDealPackageIndex()
	{
		return _hotDealPackageIndex;
	}
	public static void AddHotDealPackageBasic( HotdealPackageBasic _basic )
	{
		_hotDealPackageBasicList.Add (_basic);
	}


	/// <summary>
	/// Sorts by ascending _sortValue. List.Sort is not stable, so packages with equal values may
	/// change order.
	/// </summary>
	public static void ListSortHotDealPackageBasic()
	{
		_hotDealPackageBasicList.Sort ( delegate(HotdealPackageBasic x, HotdealPackageBasic y) {
			return x._sortValue.CompareTo(y._sortValue);});
	}

	/// <summary>
	/// Returns a new list without bought, not-yet-started or expired packages, keeping the stored
	/// order. Call ListSortHotDealPackageBasic first to get it sorted.
	/// </summary>
	public static List<HotdealPackageBasic> GetHotDealPackageBasicList()
	{
		List<HotdealPackageBasic> _list = new List<HotdealPackageBasic> ();
		for (int i = 0, max = _hotDealPackageBasicList.Count; i < max; ++i) {
			if (IsBuyHotDealPackageBasic (_hotDealPackageBasicList [i]._index)) {
				continue;
			}

			if (!_hotDealPackageBasicList [i].IsRemainHotDealStart ()) {
				continue;
			}

			if (_hotDealPackageBasicList [i].GetRemainHotDealEndSec () == 0) {
				continue;
			}
			_list.Add (_hotDealPackageBasicList [i]);
		}

		return _list;
	}

	public static void AddBuyHotDealPackageBasic( uint _index )
	{
		_hotDealPackageBuyList.Add (_index);
	}
	/// <summary>
	/// Returns the first package with this index, even if it is bought or expired, or null when
	/// none matches.
	/// </summary>
	public static HotdealPackageBasic GetHotDealPackageBasicByIndex( uint _index )
	{
		for (int i = 0, max = _hotDealPackageBasicList.Count; i < max; ++i) {
			if (_hotDealPackageBasicList [i]._index == _index) {
				return _hotDealPackageBasicList [i];
			}
		}
		return null;
	}

	public static bool IsBuyHotDealPackageBasic( uint _index )
	{
		return _hotDealPackageBuyList.Contains (_index);
	}

	// 활성화중인 핫딜 패키지가 있는지 여부.
	public static bool IsOpenAbleHotDealPackage()
	{
		// Applies the same three filters as GetHotDealPackageBasicList, but stops at the first
		// package that passes.
		for (int i = 0, max = _hotDealPackageBasicList.Count; i < max; ++i) {
			if (IsBuyHotDealPackageBasic (_hotDealPackageBasicList [i]._index)) {
				continue;
			}

			if (!_hotDealPackageBasicList [i].IsRemainHotDealStart ()) {
				continue;
			}

			if (_hotDealPackageBasicList [i].GetRemainHotDealEndSec () == 0) {
				continue;
			}
			return true;
		}

		return false;
	}
}
