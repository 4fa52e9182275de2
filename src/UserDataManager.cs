/*
 * Keeps the signed-in player's client-side data in static state: the basic, daily and
 * battle-setting objects, inventory sort and view choices, a ten-minute connect-event throttle and
 * an account-change countdown. LoadPlayerPrefs reads stored preferences once per login, and only
 * when the version saved by SaveUserDataPrefs matches the current one. ReGameInit clears the
 * loaded flag and resets session values, so the next login loads again. AddUserItemByClient and
 * RemoveUserCurrencyByClient apply rewards and costs locally by routing each element type to an
 * inventory manager or currency counter, then run the web event check.
 */
using UnityEngine;
using System;

public static class UserDataManager
{
	private static bool		_isLoaded = false;
	/// <summary>
	/// IsUserDataLoad compares this with the value stored under "_userDataVersion". Changing the
	/// number makes LoadPlayerPrefs skip prefs saved under the old number until SaveUserDataPrefs
	/// writes the new one.
	/// </summary>
	private static int		_userDataVersion = 97; //1-1 스테이지 튜토리얼 변경 : 초기화

	public static AttendanceSetData _attendanceSetData = new AttendanceSetData((byte)0, (byte)0, (int)0);

	private static UserDataBasic _userDataBasic = new UserDataBasic();
	private static UserDailyData _userDailyData = new UserDailyData();
	private static UserBattleSettingBasic   _userBattleSettingBasic			= new UserBattleSettingBasic();

	private static int	_userCharInventorySortType			= 1;
	private static bool	_userCharIventorySortDescending		= true;
	private static int	_userCharInventoryViewType			= 0;

	private static int	_userBattleCharInvenSortType		= 1;
	private static bool	_userBattleCharInvenSortDescending	= true;

	private static int	_userBattleFriendInvenSortType		= 1;

	private static int	_userEquipInventorySortType			= 1;
	private static bool _userEquipIventorySortDescending	= true;

    private static int _userSoulItemInventorySortType = 1;
    private static bool _userSoulItemIventorySortDescending = true;

    /// <summary>
    /// Tick of the last time IsConnectEventCheck returned true; 0 means no check has passed yet
    /// this session, so the next call passes.
    /// </summary>
    private static long	_connectEventCheckTick = 0;

	private static MarketInfoType _marketInfoType = MarketInfoType.MIT_PLAYSTORE;

	private static bool _isKakaoTalkNewbie = false;


	private static bool _isLeaderCharChange = true;

	//데이터 초기화 클라에서 리젠타임 음수가 되는부분 처리
	private static long _accountChangeRemainCheckTick = 0;
	/// <summary>
	/// Seconds remaining as of _accountChangeRemainCheckTick; the getter subtracts the elapsed time
	/// from this pair instead of counting down.
	/// </summary>
	private static int	_accountChangeRemainSeconds = 0;
	private static string _accountChangeCode = string.Empty;

	////////////////////////////////////////////////////////////////////////////////
	//Define Property
	public static UserDataBasic		UserData
	{
		get { return _userDataBasic; }
	}
	public static UserDailyData		DailyData
	{
		get { return _userDailyData; }
	}

	public static UserBattleSettingBasic UserBattleSetting { get { return _userBattleSettingBasic; } }

	public static int				CharInventorySortType
	{
		get { return _userCharInventorySortType; }
		set { _userCharInventorySortType = value; }
	}
	public static bool				CharInventorySortDescending
	{
		get { return _userCharIventorySortDescending; }
		set { _userCharIventorySortDescending = value; }
	}
	public static int				CharInventoryViewType
	{
		get { return _userCharInventoryViewType; }
		// Writes through to PlayerPrefs at once so LoadPlayerPrefs can restore it on the next
		// login; the sort settings stay in memory only.
		set { _userCharInventoryViewType = value; PlayerPrefs.SetInt("_userCharInvenViewType", _userCharInventoryViewType); }
	}


	public static int				BattleCharInvenSortType
	{
		get { return _userBattleCharInvenSortType; }
		set { _userBattleCharInvenSortType = value; }
	}
	public static bool				BattleCharInvenSortDescending
	{
		get { return _userBattleCharInvenSortDescending; }
		set { _userBattleCharInvenSortDescending = value; }
	}

	public static int				BattleFriendInvenSortType
	{
		get { return _userBattleFriendInvenSortType; }
		set { _userBattleFriendInvenSortType = value; }
	}

	public static int				EquipInventorySortType
	{
		get { return _userEquipInventorySortType; }
		set { _userEquipInventorySortType = value; }
	}
	public static bool				EquipInventorySortDescending
	{
		get { return _userEquipIventorySortDescending; }
		set { _userEquipIventorySortDescending = value; }
	}

    public static int SoulItemInventorySortType
    {
        get { return _userSoulItemInventorySortType; }
        set { _userSoulItemInventorySortType = value; }
    }
    public static bool SoulItemInventorySortDescending
    {
        get { return _userSoulItemIventorySortDescending; }
        set { _userSoulItemIventorySortDescending = value; }
    }

    public static MarketInfoType MarketType
	{
		get { return _marketInfoType; }
		set { _marketInfoType = value; }
	}

	public static bool KakaoNewBie
	{
		get { return _isKakaoTalkNewbie; }
		set { _isKakaoTalkNewbie = value; }
	}

	public static bool LeaderCharChange
	{
		get { return _isLeaderCharChange; }
		set { _isLeaderCharChange = value; }
	}

	//데이터 초기화 클라에서 리젠타임 음수가 되는부분 처리
	public static int AccountChangeRemainSeconds
	{
		// Ticks are 100 ns, so dividing by 10,000,000 gives seconds. Example: set to 300 and read
		// 120 s later gives 180; read 400 s later gives max(0, -100) = 0.
		get { return Mathf.Max(0, (_accountChangeRemainSeconds - (int)( (DateTime.Now.Ticks - _accountChangeRemainCheckTick) / 10000000.0f))); }
		// Each set stamps the current tick, so the countdown restarts from the new value.
		set { _accountChangeRemainSeconds = value; _accountChangeRemainCheckTick = System.DateTime.Now.Ticks; }
	}

	public static string AccountChangeCode
	{
		get { return _accountChangeCode; }
		set { _accountChangeCode = value; }
	}

	////////////////////////////////////////////////////////////////////////////////
	//Method
	//계정 초기화 대기시간을 PlayerPref에 저장해놨다가 불러오기.
	//PlayerPref에 시간값 없다면 0
	public static int LoadAccountResetTime()
	{
		// Subtracts the seconds since SaveAccountResetTime's stored tick from
		// GameDefaultData.Data._accountResetSeconds, clamped at 0. Example: 86400 configured and
		// saved 3600 s ago gives 82800. A stored string that is not a number makes Convert.ToInt64
		// throw.
		int		AccountResetTime = 0;
		string	AccountResetTickStr = PlayerPrefs.GetString("_AccountResetTick");
		if (!string.IsNullOrEmpty(AccountResetTickStr))
		{
			AccountResetTime = Mathf.Max(0, (GameDefaultData.Data._accountResetSeconds - (int)((DateTime.Now.Ticks - Convert.ToInt64(AccountResetTickStr))/10000000.0f)));
		}

		return AccountResetTime;
	}

	//계정 초기화 대기시간을 PlayerPref에 저장
	public static void SaveAccountResetTime()
	{
		// Stored as a string because PlayerPrefs has no 64-bit integer setter; Save flushes it
		// immediately.
		PlayerPrefs.SetString("_AccountResetTick", System.DateTime.Now.Ticks.ToString());
		PlayerPrefs.Save();
	}


	public static void ReGameInit()
	{
		_isLoaded = false; //로그인 다시하려면 초기화 해줘야 합니다.

		_userDataBasic.ReGameInit();

		// Only the character and battle sort choices return to their defaults here; equip and
		// soul-item sorts, the view type, market type and the leader-change flag keep their values
		// across a relogin.
		_userCharInventorySortType			= 1;
		_userCharIventorySortDescending		= true;

		_userBattleCharInvenSortType		= 1;
		_userBattleCharInvenSortDescending  = true;

		_userBattleFriendInvenSortType		= 1;

		_connectEventCheckTick = 0;

		//최로 계정 초기화 관련 코드 : 랜덤생성코드 저장하지 않는것으로 함
		_accountChangeCode = string.Empty;
		_accountChangeRemainSeconds = 0;
		_accountChangeRemainCheckTick = 0;
	}

	

	public static void LoadPlayerPrefs()
	{
		// _isLoaded is set before the version check, so a mismatched version is not retried until
		// ReGameInit clears the flag.
		if (_isLoaded == false)
		{
			_isLoaded = true;
			if ( IsUserDataLoad() == true )
			{
				_userDataBasic.LoadCollectionTutorialPlayerPrefs();
				_userDataBasic.LoadNewbieAttendancePlayerPrefs();
				_userDataBasic.LoadMainIllustSelect();
				_userDataBasic.LoadIdleModeData();

				_userBattleSettingBasic.LoadData();

				_userCharInventoryViewType			= PlayerPrefs.GetInt("_userCharInvenViewType");
			}
		}
	}

	public static void SaveUserDataPrefs()
	{
		// Writing the version marks the stored prefs as readable by the next LoadPlayerPrefs.
		_userBattleSettingBasic.SaveData();

		PlayerPrefs.SetInt("_userDataVersion", _userDataVersion);
		PlayerPrefs.Save();
	}

	public static bool IsUserDataLoad()
	{
		// A missing key reads as 0, which never equals the current version, so a fresh install
		// loads no prefs and keeps the defaults.
		int userDataVersion				= PlayerPrefs.GetInt("_userDataVersion");
		if (userDataVersion == _userDataVersion)
		{
			return true;
		}

		return false;
	}

	public static bool IsConnectEventCheck()
	{
		bool isCheck = false;
		// The first call in a session passes. After that, a call passes only once 600 seconds have
		// gone by since the last pass. Example: if a call passed at tick T, a call at T+599 s
		// returns false and a call at T+600 s returns true and restarts the window.
		if (_connectEventCheckTick == 0)
		{
			isCheck				= true;
		}
		else
		{
			int deltaSeconds	= (int)Mathf.Max(0, (System.DateTime.Now.Ticks - _connectEventCheckTick) / 10000000);
			if (deltaSeconds >= 600)
			{
				isCheck			= true;
			}
		}

		if (isCheck == true)
		{
			// Only a passing call moves the stamp, so calls that fail do not lengthen the wait.
			_connectEventCheckTick	= System.DateTime.Now.Ticks;
		}

		return isCheck;
	}

	public static void AddUserItemByClient(uint _index, int _type, int _code, int _count, bool _jewelyCash = false)
	{
		// Types without a case change nothing, but WebEventIssueCheck still runs.
		switch((ElementType)_type)
		{
			case ElementType.ET_CHAR:
			{
				// The character count is clamped to at least 1 and cast to short; the equipment
				// and soul-item inserts below always add one piece, whatever _count is.
				CharInvenManager.InsertInven(new CharInvenBasic(_index, _code, (short)Mathf.Max(1, _count), 0, 0, 0, 0, 
					(byte)10, 0, 0, 0, 0, 0), true);
			} break;

			case ElementType.ET_EQUIP:
			{
				EquipInvenManager.InsertInven(new EquipInvenBasic(_index, _code, 1), true);
			} break;

			case ElementType.ET_SOUL_ITEM:
			{
                SoulItemInvenManager.InsertInven(new SoulItemInvenBasic(_index, _code, 0, 0, 1), true);
			}
			break;

			case ElementType.ET_RESOURCES:
			{
				// AddInvenByClient tries to add to an existing entry of this code; a null result
				// sends the full count into a new entry.
				if (ItemInvenManager.AddInvenByClient(_code, (int)ItemType.IT_RESOURCES_ETC, _count) == null)
				{
					ItemInvenManager.InsertInven(new ItemInvenBasic(_index, _code, _count, (byte)ItemType.IT_RESOURCES_ETC, 1), true);
				}
			} break;

			case ElementType.ET_RANDOM_BOX:
			{
				if (ItemInvenManager.AddInvenByClient(_code, (int)ItemType.IT_PRODUCT_RANDOM_BOX, _count) == null)
				{
					ItemInvenManager.InsertInven(new ItemInvenBasic(_index, _code, _count, (byte)ItemType.IT_PRODUCT_RANDOM_BOX, 1), true);
				}
			} break;

			case ElementType.ET_GOLD:
			{
				UserData.AddGoldByClient(_count);
			} break;


			case ElementType.ET_ESCORTSTONE:
			{
				UserData.AddEscortGoldByClient(_count);
			} break;

			case ElementType.ET_ENERGY:
			{
				DailyData.AddEnergyByClient(_count);
			} break;

			case ElementType.ET_MOVEMENT:
			{
				UserData.AddMovementByClient(_count);
			} break;

			case ElementType.ET_DUELSWORD:
			{
				UserData.AddDuelSwordByClient(_count);
			} break;

			case ElementType.ET_JEWELRY:
			{
				UserData.AddJewelryByClient(_count, _jewelyCash);
			} break;

			case ElementType.ET_MEDAL:
			{
				UserData.AddMedalByClient(_count);
			} break;

			case ElementType.ET_HONORPOINT:
			{
				UserData.AddHonorPointByClient(_count);
			} break;

			case ElementType.ET_ARENASWORD:
			{
			} break;

			case ElementType.ET_COSTUME:
			{
				// Costumes are looked up by _index rather than _code, and the fallback insert
				// passes false where the other inventory inserts pass true.
				if (CostumeInvenManager.AddInvenByClient(_index, _count) == null)
				{
					CostumeInvenManager.InsertInven(new CostumeInvenBasic(_index, _code, _count), false);
				}
			} break;

			case ElementType.ET_NEWSTAR_DUELSWORD:
			{
				UserData.AddNewStarDuelSwordByClient(_count);
			} break;

			case ElementType.ET_MONSTER_HORN:
			{
				UserDataManager.DailyData.AddPartyRaidPlayCount(_count);
			} break;

			case ElementType.ET_FREE_SCOUT:
			{
				UserDataManager.DailyData.AddFreeScoutCount(_count);
			} break;
		}
		GameUtil.WebEventIssueCheck();
	}

	public static void RemoveUserCurrencyByClient(int _type, int _code, int _count)
	{
		// Reuses the add counters with a negated count; for example, _count 50 on gold calls
		// AddGoldByClient(-50). Characters, equipment, soul items, costumes, random boxes and
		// monster horns have no case and fall through unchanged.
		switch ((ElementType)_type)
		{
			case ElementType.ET_RESOURCES:
			{
				// The return value is ignored, so unlike the add path nothing new is inserted when
				// it returns null.
				ItemInvenManager.AddInvenByClient(_code, (int)ItemType.IT_RESOURCES_ETC, -_count);
			}
			break;

			case ElementType.ET_GOLD:
			{
				UserData.AddGoldByClient(-_count);
			} break;


			case ElementType.ET_ESCORTSTONE:
			{
				UserData.AddEscortGoldByClient(-_count);
			} break;

			case ElementType.ET_ENERGY:
			{
				DailyData.AddEnergyByClient(-_count);
			} break;

			case ElementType.ET_MOVEMENT:
			{
				UserData.AddMovementByClient(-_count);
			} break;

			case ElementType.ET_DUELSWORD:
			{
				UserData.AddDuelSwordByClient(-_count);
			} break;

			case ElementType.ET_JEWELRY:
			{
				UserData.AddJewelryByClient(-_count);
			} break;

			case ElementType.ET_MEDAL:
			{
				UserData.AddMedalByClient(-_count);
			} break;

			case ElementType.ET_HONORPOINT:
			{
				UserData.AddHonorPointByClient(-_count);
			} break;

			case ElementType.ET_ARENASWORD:
			{
			} break;

			case ElementType.ET_NEWSTAR_DUELSWORD:
			{
				UserData.AddNewStarDuelSwordByClient(-_count);
			} break;

			case ElementType.ET_FREE_SCOUT:
			{
				UserDataManager.DailyData.AddFreeScoutCount(-_count);
			} break;
		}
		GameUtil.WebEventIssueCheck();
	}
}
