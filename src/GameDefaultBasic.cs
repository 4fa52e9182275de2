/*
 * Holds game-wide tuning values deserialized from the GameDefaultData XML and derives a few
 * answers from them. GameDefaultData.Data loads one GameDefaultBasic on first access and keeps it
 * until ReGameInit drops it, which also resets the first-lobby-entry flag. GetWebViewURL caches
 * its result per loaded instance, while GetSlotAddNeedGold and the IsAble checks combine the
 * values with the player's current inventory size or campaign stage.
 */
using UnityEngine;
using System.Text;

public class GameDefaultBasic
{
	public int _archiveInvenMaxCount = 10;
	public int _newbieHoneyTipCampaignStage = 5;
	public int _movementReduceMin;
	public int _targetFrameRate = 30;
	public int _autoDeckBatchOpenCampaignStage = 25;
	public int _battleRepeatOpenCampaignStage = 25;
	public int _repeatBattleTime = 4;
	public int _repeatRuneUpgradeCount = 10;
	public int _repeatRuneMaxUpgradeCount = 100;
	public int _guildCreateLevel;
	public int _guildCreateGold;
	public int _guildMaxWaitingNumber;
	public int _guildMemberDefaultCount;
	public int _guildMemberIncreaseCount;
	public int _guildPresentMessage;
	public int _guildDismissTime;
	public int _duelCollectionRank;
	public int _charInvenSlotOpenGoldBasic;
	public int _charInvenSlotOpenGoldConstant;
	public int _equipmentInvenSlotOpenGoldBasic;
	public int _equipmentInvenSlotOpenGoldConstant;
	public int _soulItemInvenSlotOpenGoldBasic;
	public int _soulItemInvenSlotOpenGoldConstant;
	public int _charInvenSlotOpenCount;
	public int _thanksPointAcquireCount;
	public int _thanksPointRechargeCount;
	public int _termPakageMessageCode;
	public int _enableRunePotion;
	public int _returnUserDayCount;
	public int _battleBalanceVersion = 1;
	public int _reviewStage = 40;
	public int _switchAccountCodeLength;
	public int _accountResetSeconds;
	public int _freeScoutCount;
	public float _screenUnlockSecond = 1.2f;
	public int _secondAttendanceHour = 10;
	public int _notReconnectionHour = 82;
	public int _hourSec = 3600;
	public int _hotdealPackageNewHour = 24;
	public int _hotdealPackageDeadLineHour = 24;
	public int _limitMailMaxCount = 50;
	public float _autoClosePauseSec = 10.0f;
	public string _couponURL = string.Empty;

	private StringBuilder _sbWebViewURL = new StringBuilder();

	public GameDefaultBasic()
	{
	}


	/// <summary>
	/// The coupon page the lobby's coupon button opens in the web view.
	/// </summary>
	public string GetCouponURL()
	{
		return _couponURL;
	}

	/// <summary>
	/// Built once: the base link from AppURLData, with '@' and '#' replaced by region and language
	/// for global locales, then the access token appended. Later calls reuse the cached text until
	/// a reload creates a new instance.
	/// </summary>
	public string GetWebViewURL()
	{
		if( _sbWebViewURL.Length == 0 )
		{
			if( AppLocaleData.IsGlobal() == true )
			{
				// Replace acts on the whole builder, which still holds only the base URL here, so
				// the token appended below is never substituted.
				_sbWebViewURL.Append( AppURLData.GetWebViewLinkURL() ).Replace( "@", AppLocaleData.GetSelectRegion().ToString() ).Replace( "#", AppLocaleData.ConvertLanguegeTypeByBribevelLocale( GameSettingManager.GameSettingData.GetLanguegeType() ) );
			}
			else
			{
				_sbWebViewURL.Append( AppURLData.GetWebViewLinkURL() );
			}

			_sbWebViewURL.Append( UserDataManager.UserData.GetAccessToken() );
		}

		GameUtil.Log( "GetWebViewURL : " + _sbWebViewURL.ToString() );

		// Only the returned copy has '|' percent-encoded as %7c; the cache keeps the raw
		// character.
		return _sbWebViewURL.ToString().Replace( "|", "%7c" );
	}

	/// <summary>
	/// The cost of one more slot grows with the current maximum: basic + max * constant, e.g. basic
	/// 100, constant 10, max 50 gives 600. Any other element type costs 0.
	/// </summary>
	public int GetSlotAddNeedGold( ElementType _type )
	{
		int _goldValue = 0;
		if( _type == ElementType.ET_CHAR )
		{
			_goldValue = _charInvenSlotOpenGoldBasic + UserDataManager.UserData.GetMaxCharInventory() * _charInvenSlotOpenGoldConstant;
		}
		else if( _type == ElementType.ET_EQUIP )
		{
			_goldValue = _equipmentInvenSlotOpenGoldBasic + UserDataManager.UserData.GetMaxEquipInventory() * _equipmentInvenSlotOpenGoldConstant;
		}
		else if( _type == ElementType.ET_SOUL_ITEM )
		{
			_goldValue = _soulItemInvenSlotOpenGoldBasic + UserDataManager.UserData.GetMaxSoulItemInventory() * _soulItemInvenSlotOpenGoldConstant;
		}

		GameUtil.Log( "GetSlotAddNeedGold " + _goldValue );
		return _goldValue;
	}
}

public static class GameDefaultData
{
	public readonly static int _nickNameMinimumCount = 2;
	public readonly static int _nickNameMaximumCount = 14;

	public readonly static string _msgBoxIconChar1path = "GUI1*textbar_char1";
	public readonly static string _msgBoxIconChar2path = "GUI1*textbar_char2";

	public readonly static int _duelInfoRequestSec = ( 60 * 3 );

	// 게임 리부팅 하면 호출해줄것
	private static GameDefaultBasic _gameDefaultBasic = null;
	public static void ReGameInit()
	{
		_gameDefaultBasic = null;
		_firstGameEnterLobby = true;
	}

	private static bool _firstGameEnterLobby = true;

	public static bool IsFirstGameEnterLobby()
	{
		return _firstGameEnterLobby;
	}

	public static void SetFirstGameEnterLobby( bool _first )
	{
		_firstGameEnterLobby = _first;
	}


	/// <summary>
	/// A null result from the load or from the 'as' cast is not cached, so the next access tries
	/// the XML again.
	/// </summary>
	public static GameDefaultBasic Data
	{
	get
		{
			if( _gameDefaultBasic == null )
			{
				_gameDefaultBasic = XmlManager.LoadXML ("GameDefaultData", typeof(GameDefaultBasic)) as GameDefaultBasic;
			}
			return _gameDefaultBasic;
		}
	}

	/// <summary>
	/// Unlocks strictly after the threshold stage: with the default 25, stage 25 returns false and
	/// 26 returns true.
	/// </summary>
	public static bool IsAbleAutoBatch()
	{
		if( UserCampaignManager.GetStageNumber(0, 0) <= GameDefaultData.Data._autoDeckBatchOpenCampaignStage )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Same strict comparison as IsAbleAutoBatch, against the battle-repeat threshold.
	/// </summary>
	public static bool IsAbleBattleRepeat()
	{
		if( UserCampaignManager.GetStageNumber(0, 0) <= GameDefaultData.Data._battleRepeatOpenCampaignStage )
		{
			return false;
		}

		return true;
	}
}
