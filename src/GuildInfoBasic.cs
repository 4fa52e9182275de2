/*
 * Defines the XML-backed tables for guild levels, guild marks, guild battle objects, guild battle
 * rewards and guild battle mode settings, and a static GuildInfoData that serves them. Every
 * public GuildInfoData call first runs LoadXML, which reads each of the five files not yet loaded,
 * so the first call loads them together. When the battle object table loads, its rows are grouped
 * by _member; the distinct values, in first-seen order, define the battle modes, and mode numbers
 * starting at 1 index that order. ReGameInit empties the grouping and drops every table.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildInfoBasic
{
	public int _guildLevel;
	public string _markLineName;
	public int _rewardType;
	public int _rewardCode;
	public int _rewardCount;
	
	public GuildInfoBasic()
	{

	}
}

public class GuildInfoBasicList
{
	//guild levelup 
	public int _guildAddLevelValue;     // guild addValue
	public float _guildExpBalanceValue;  // guild expBalanceValue
	public int _guildAttendanceExp;		// guild Attendance Exp

	//guildMaxCount
	public int _guildSubMasterMaxCount;

	//guildFindRefreshSec
	public int _guildFindRefreshSeconds;

	public int _guildRankingRequestCount = 200;

	public int _guildCreateLevel;       //guild create able level
	public int _guildCreateGold;        //guild creat need gold
	public int _guildMaxWaitingNumber;   // guildManager max waiting list number
	public int _guildMemberDefaultCount;    // guild maxMember
	public int _guildMemberIncreaseCount;   // guildLevelUp Plus Member
	public int _guildPresentMessage;
	public int _guildDismissTime;       // GuildDissolutionTime

	public int _guildIntroductionMaxCount = 15;

	public int _guildBoardMaxCount;

    public int _battleMapIndex;

	public int _guildInviteMaxDay;

	[System.Xml.Serialization.XmlElement( Type = typeof( GuildInfoBasic ) )]
	public List<GuildInfoBasic> _itemList;

	public GuildInfoBasicList()
	{

	}
};

//guildMarkBasic si

public class GuildMarkBasic
{
	public int _index;
	public string _markName;

	public GuildMarkBasic()
	{

	}

}

public class GuildMarkBasicList
{
	[System.Xml.Serialization.XmlElement(Type = typeof(GuildMarkBasic))]
	public List<GuildMarkBasic> _itemList;

	public GuildMarkBasicList()
	{
	
	}
}
//guildMarkBasic end

//GuildBattleModeData si

public class GuildBattleModeData
{
	public int _guildBattleMembersAttackCount;

	public int _guildBattleDailyWinRewardType;
	public int _guildBattleDailyWinRewardCode;
	public int _guildBattleDailyWinRewardCount;
	public int _guildBattleDailyTieRewardType;
	public int _guildBattleDailyTieRewardCode;
	public int _guildBattleDailyTieRewardCount;
	public int _guildBattleDailyLoseRewardType;
	public int _guildBattleDailyLoseRewardCode;
	public int _guildBattleDailyLoseRewardCount;

	public int _guildBattleNoEntryDailyWinRewardType;
	public int _guildBattleNoEntryDailyWinRewardCode;
	public int _guildBattleNoEntryDailyWinRewardCount;
	public int _guildBattleNoEntryDailyTieRewardType;
	public int _guildBattleNoEntryDailyTieRewardCode;
	public int _guildBattleNoEntryDailyTieRewardCount;
	public int _guildBattleNoEntryDailyLoseRewardType;
	public int _guildBattleNoEntryDailyLoseRewardCode;
	public int _guildBattleNoEntryDailyLoseRewardCount;

	public int _guildBattleMatchingFailRewardType;
	public int _guildBattleMatchingFailRewardCode;
	public int _guildBattleMatchingFailRewardCount;

	public int _guildBattleCalculateStartTime;
	public int _guildBattleCalculateEndTime;

	public int _guildBattleMinMember;

	public string _guildBattleLobbyNPCPrefab;
	public int _guildBattleLobbyNPCNameCode;
	public int _guildBattleLobbyNPCTalk1;
	public int _guildBattleLobbyNPCTalk2;
	public int _guildBattleLobbyNPCTalk3;
	public int _guildBattleLobbyNPCTalk4;
	public int _guildBattleLobbyNPCTalk5;

	public int _guildBattleStarTurnLimit;
	public int _guildBattleStarKOLimit;
	public float _guildBattle2StarBonus;
	public float _guildBattle3StarBonus;

	public float _guildBattleMatchingRange;

	public float _guildBattleGetExpRate;

	public int _guildBattleMaxMember;
	public int _guildDefenceMaxMember;

	public float _guildMatchCheckSec = 60.0f;
	public int _guildBattleReadyRefreshSec = 5;

	public int _guildBattleLogRefreshSec = 5;

	public int _guildDeckSettingFree = 1;

	public GuildBattleModeData()
	{

	}
}
//GuildBattleModeData end

//GuildBattleObjeBasic si
public class GuildBattleObjectBasic
{
	public int _index;				//index			/략탈지 종류
	public int _member;				//member		/팀플 인원
	public int _gradePoint;		//gradePoint
	public string _friendlyObjectPrefab;		// 길드 오브젝 프리팹명
	public string _friendlyPosition;		//길드 오브젝트 포지션
	public string _enemyObjectPrefab;		// 적 길드 오브젝 프리팹명
	public string _enemyPosition;		//적 길드 오브젝트 포지션
	public int _battleMapIndex;
	public int _guildBattleGetPoint;

	public GuildBattleObjectBasic()
	{

	}
}

public class GuildBattleObjectBasicList
{
	[System.Xml.Serialization.XmlElement(Type = typeof(GuildBattleObjectBasic))]
	public List<GuildBattleObjectBasic> _itemList;

	public GuildBattleObjectBasicList()
	{

	}
}
//GuildBattleObjectBasic end

//GuildBattleRewardBasic si
public class GuildBattleRewardBasic
{
	public int _index;
	public int _rankType;
	public float _rankRate;
	public int _rewardType1;
	public int _rewardCode1;
	public int _rewardCount1;
	public int _rewardType2;
	public int _rewardCode2;
	public int _rewardCount2;
	public int _rewardType3;
	public int _rewardCode3;
	public int _rewardCount3;

	/// <summary>
	/// Built on the first GetRewardList call from the three reward slots and then reused.
	/// </summary>
	private List<RandomGoodsBasic> _rewardList = new List<RandomGoodsBasic>();

	public GuildBattleRewardBasic()
	{

	}

	/// <summary>
	/// A slot is included only when its type is non-zero, and the list keeps slot order; e.g. types
	/// 5, 0, 7 give two entries, slot 1 then slot 3. If all three types are 0 the list stays empty
	/// and this check reruns on each call, still producing nothing.
	/// </summary>
	public List<RandomGoodsBasic> GetRewardList()
	{
		if( _rewardList.Count == 0 )
		{
			if( _rewardType1 != 0 )
			{
				RandomGoodsBasic _reward1 = new RandomGoodsBasic();
				_reward1._type = _rewardType1;
				_reward1._code = _rewardCode1;
				_reward1._count = _rewardCount1;
				_rewardList.Add( _reward1 );
			}

			if( _rewardType2 != 0 )
			{
				RandomGoodsBasic _reward2 = new RandomGoodsBasic();
				_reward2._type = _rewardType2;
				_reward2._code = _rewardCode2;
				_reward2._count = _rewardCount2;
				_rewardList.Add( _reward2 );
			}

			if( _rewardType3 != 0 )
			{
				RandomGoodsBasic _reward3 = new RandomGoodsBasic();
				_reward3._type = _rewardType3;
				_reward3._code = _rewardCode3;
				_reward3._count = _rewardCount3;
				_rewardList.Add( _reward3 );
			}
		}

		return _rewardList;
	}
}

public class GuildBattleRewardBasicList
{
	[System.Xml.Serialization.XmlElement(Type = typeof(GuildBattleRewardBasic))]
	public List<GuildBattleRewardBasic> _itemList;

	public GuildBattleRewardBasicList()
	{

	}
}
//GuildBattleRewardBasic end

public static class GuildInfoData
{
	// 게임 리부팅 하면 호출해줄것
	private static GuildInfoBasicList _guildInfoBasicList = null;
	private static GuildMarkBasicList _guildMarkBasicList = null;
	private static GuildBattleObjectBasicList _guildBattleObjectBasicList = null;
	private static GuildBattleRewardBasicList _guildBattleRewardBasicList = null;
	private static GuildBattleModeData _guildBattleModeData = null;

	/// <summary>
	/// Distinct _member values of the battle objects in first-seen order; position n-1 is mode n.
	/// </summary>
	private static List<int> _guildBattleModeObjectKeyList = new List<int>();
	/// <summary>
	/// Battle objects grouped by _member, each group in XML order.
	/// </summary>
	private static Dictionary<int, List<GuildBattleObjectBasic>> _guildBattleModeObjectBasicDic = new Dictionary<int, List<GuildBattleObjectBasic>>();

	/// <summary>
	/// The grouping collections are cleared as well as the tables nulled, since
	/// CreateModeObjectBasicDic appends to them and would otherwise add every row again after a
	/// reload.
	/// </summary>
	public static void ReGameInit()
	{
		_guildBattleModeObjectKeyList.Clear();
		_guildBattleModeObjectBasicDic.Clear();

		_guildInfoBasicList		= null;
		_guildMarkBasicList		= null;
		_guildBattleRewardBasicList	= null;
		_guildBattleObjectBasicList	= null;
		_guildBattleModeData	= null;
	}

	/// <summary>
	/// Each table loads independently, so one still null is retried on later calls while the others
	/// stay cached. The grouping is built right after the object table is read because it walks
	/// that table's _itemList.
	/// </summary>
	private static void LoadXML()
	{
		if( _guildInfoBasicList == null )
		{
			_guildInfoBasicList = XmlManager.LoadXML( "GuildInfoBasicList", typeof( GuildInfoBasicList ) ) as GuildInfoBasicList;
		}

		if( _guildMarkBasicList == null )
		{
			_guildMarkBasicList = XmlManager.LoadXML( "GuildMarkBasicList", typeof( GuildMarkBasicList ) ) as GuildMarkBasicList;
		}

		if( _guildBattleRewardBasicList == null )
		{
			_guildBattleRewardBasicList = XmlManager.LoadXML( "GuildBattleRewardBasicList", typeof( GuildBattleRewardBasicList ) ) as GuildBattleRewardBasicList;
		}

		if( _guildBattleObjectBasicList == null )
		{
			_guildBattleObjectBasicList = XmlManager.LoadXML( "GuildBattleObjectBasicList", typeof( GuildBattleObjectBasicList ) ) as GuildBattleObjectBasicList;
			CreateModeObjectBasicDic();
		}

		if( _guildBattleModeData == null )
		{
			_guildBattleModeData = XmlManager.LoadXML( "GuildBattleModeData", typeof( GuildBattleModeData ) ) as GuildBattleModeData;
		}
	}

	/// <summary>
	/// Example: rows with _member 3, 3, 5, 3, 10 give keys [3, 5, 10] and a group of three objects
	/// under 3, so mode 1 is the three-member mode and mode 3 the ten-member one.
	/// </summary>
	private static void CreateModeObjectBasicDic()
	{
		for( int i = 0, listMax = _guildBattleObjectBasicList._itemList.Count ; i < listMax ; i++ )
		{
			GuildBattleObjectBasic basic = _guildBattleObjectBasicList._itemList[i];

			List<GuildBattleObjectBasic> temp = null;

			if( false == _guildBattleModeObjectBasicDic.ContainsKey( basic._member ) ) 
			{			
				_guildBattleModeObjectKeyList.Add( basic._member );
				temp = new List<GuildBattleObjectBasic>();
				temp.Add(basic);
				_guildBattleModeObjectBasicDic.Add( basic._member , temp);
			}
			else
			{
				_guildBattleModeObjectBasicDic.TryGetValue(basic._member , out temp);
				temp.Add(basic);
			}
		}

		GameUtil.Log("CreateCompleteDic Key Count == modeCount" + _guildBattleModeObjectKeyList.Count.ToString());
	}

	public static GuildInfoBasicList GetInfo()
	{
		LoadXML();

		return _guildInfoBasicList;
	}

	/// <summary>
	/// Level 0 yields 0; otherwise addValue + level^balance, truncated toward zero. E.g. addValue
	/// 100, balance 1.5, level 4 gives 100 + 8 = 108.
	/// </summary>
	public static int GetGuildExpertByLevel( int _level )
	{
		LoadXML();

		if( _level == 0 )
		{
			return 0;
		}

		return (int)( _guildInfoBasicList._guildAddLevelValue + Mathf.Pow( (float)_level, _guildInfoBasicList._guildExpBalanceValue ) );
	}

	/// <summary>
	/// Default capacity at level 1, plus the increase for each level above it: default 20, increase
	/// 2, level 4 gives 20 + 3 * 2 = 26.
	/// </summary>
	public static int GetGuildMaxMemberCountByLevel( int _level )
	{
		LoadXML();
		return _guildInfoBasicList._guildMemberDefaultCount + ( ( _level - 1 ) * _guildInfoBasicList._guildMemberIncreaseCount );
	}

	/// <summary>
	/// Matches the _guildLevel field, not the list position; null when no row has that level.
	/// </summary>
	public static GuildInfoBasic GetGuildInfoBasicByLevel( int _level )
	{
		LoadXML();

		for( int i = 0, max = _guildInfoBasicList._itemList.Count ; i < max ; i++ )
		{
			if( _guildInfoBasicList._itemList[i]._guildLevel == _level )
			{
				return _guildInfoBasicList._itemList[i];
			}
		}

		return null;
	}

	public static int GetListCount()
	{
		LoadXML();
		return _guildInfoBasicList._itemList.Count;
	}

	public static List<GuildInfoBasic> GetGuildInfoBasicList()
	{
		LoadXML();

		return _guildInfoBasicList._itemList;
	}

	/// <summary>
	/// Treats the number of level rows as the highest level, and 1 when the table failed to load.
	/// </summary>
	public static int GetMaxGuildLevel()
	{
		LoadXML();

		if( _guildInfoBasicList == null )
		{
			return 1;
		}

		return _guildInfoBasicList._itemList.Count;
	}

	public static List<GuildMarkBasic> GetGuildMarkBasicList()
	{
		LoadXML();

		if( _guildMarkBasicList != null )
		{
			return _guildMarkBasicList._itemList;
		}
		return null;
	}

	/// <summary>
	/// Matches the _index field, not the list position; a miss is logged and returns null.
	/// </summary>
	public static GuildMarkBasic GetGuildMarkBasicByIndex( int _index )
	{
		LoadXML();
		
		for( int i = 0, max = _guildMarkBasicList._itemList.Count ; i < max ; i++ )
		{
			if( _guildMarkBasicList._itemList[i]._index == _index )
			{
				return _guildMarkBasicList._itemList[i];
			}
		}

        GameUtil.Log("GetGuildMarkBasicByIndex null : " + _index.ToString());
		return null;
	}
	

	// 길드전 보상 Basic
	public static List<GuildBattleRewardBasic> GuildBattleRewardBasicList()
	{
		LoadXML();
		return _guildBattleRewardBasicList._itemList;
	}

	/// <summary>
	/// Rank 0 returns the last row. Otherwise rows with _rankType 1 are scanned in XML order and
	/// the first whose _rankRate, truncated to int, is at least the rank wins; e.g. rates 1, 3, 10
	/// and rank 2 pick the row with 3. A rank beyond all of them, or no type-1 rows, falls back to
	/// the last row; only an empty table gives null.
	/// </summary>
	public static GuildBattleRewardBasic GetGuildBattleRwardBasicByRank( int _rank )
	{
		LoadXML();

		int _itemMax = _guildBattleRewardBasicList._itemList.Count;

		if( _rank == 0 && _guildBattleRewardBasicList._itemList.Count != 0 )
		{
			return _guildBattleRewardBasicList._itemList[_itemMax -1];
		}

		for( int i = 0 ; i < _itemMax ; i++ )
		{
			if( _guildBattleRewardBasicList._itemList[i]._rankType == 1 )
			{
				int r = (int)_guildBattleRewardBasicList._itemList[i]._rankRate;
				if( _rank > r ) continue;
				else			return _guildBattleRewardBasicList._itemList[i];
			}
		}

		if( _guildBattleRewardBasicList._itemList.Count != 0 )
		{
			return _guildBattleRewardBasicList._itemList[ _itemMax - 1 ];
		}

		GameUtil.Log("Error _guildBattleRewardBasicList._itemList.Count "+_guildBattleRewardBasicList._itemList.Count);
		return null;
	}

	public static GuildBattleRewardBasic GetBattleRewardBasicByIndex (int _index)
	{
		LoadXML();

		// Non-positive indexes are rejected before the search, so a row with _index 0 is never
		// returned.
		if( _index <= 0 )
		{
			return null;
		}

		for( int i = 0, max = _guildBattleRewardBasicList._itemList.Count; i < max ; i++ )
		{
			if( _guildBattleRewardBasicList._itemList[i]._index == _index )
			{
				return _guildBattleRewardBasicList._itemList[i];
			}
		}

		return null;
	}



	public static List<GuildBattleObjectBasic> GetGuildBattleObjectBasicList()
	{
		LoadXML();

			return _guildBattleObjectBasicList._itemList;
	}

	/// <summary>
	/// Returns the object at position _array within the mode's group, or null when the mode has no
	/// group or the position is out of range.
	/// </summary>
	public static GuildBattleObjectBasic GetObjectBasic(int _mode, int _array )
	{
		LoadXML();

		List<GuildBattleObjectBasic> _guildBattleObjectBasicList = GetGuildBattleObjectBasicList(GetModeObjectKey(_mode));

		if( _guildBattleObjectBasicList != null )
		{
			for( int i = 0,max = _guildBattleObjectBasicList.Count ; i < max ; i++ )
			{
				if( i == _array )
				{
					return _guildBattleObjectBasicList[i];
				}
			}
		}
		
		GameUtil.Log("_returnMaxPoint = 0 _mode : "+_mode + "Array" + _array);
		return null;
	}

	/// <summary>
	/// The mode is 1-based; 0 and negatives are clamped to the first mode. An out-of-range mode
	/// logs and returns 0, which GetGuildBattleObjectBasicList then finds only if some object has
	/// _member 0.
	/// </summary>
	private static int GetModeObjectKey(int _mode)
	{
		LoadXML();
		_mode = Mathf.Max( 0, _mode - 1 );
		if( _mode < _guildBattleModeObjectKeyList.Count )
		{
			return _guildBattleModeObjectKeyList[ _mode ];
		}

		GameUtil.Log("NotFound Mode Key "+_mode);
		return 0;
	}

	/// <summary>
	/// Does not load the tables itself; every caller runs LoadXML first. Returns null for an
	/// unknown key.
	/// </summary>
	private static List<GuildBattleObjectBasic> GetGuildBattleObjectBasicList(int _key)
	{
		List<GuildBattleObjectBasic> tempList = null;
		if(_guildBattleModeObjectBasicDic.ContainsKey(_key))
		{
			_guildBattleModeObjectBasicDic.TryGetValue(_key , out tempList);
		}

		return tempList;
	}

	/// <summary>
	/// Total _gradePoint over the mode's objects, e.g. points 1, 2 and 3 give 6; an unknown mode
	/// gives 0.
	/// </summary>
	public static int ModeMaxPoint( int _mode )
	{
		LoadXML();

		int _returnMaxPoint = 0;
		List<GuildBattleObjectBasic> _guildBattleObjectBasicList = GetGuildBattleObjectBasicList(GetModeObjectKey(_mode));


		if( _guildBattleObjectBasicList != null )
		{
			for( int i = 0,max = _guildBattleObjectBasicList.Count ; i < max ; i++ )
			{
				_returnMaxPoint += _guildBattleObjectBasicList[i]._gradePoint;
			}
		}
		else
		{
			GameUtil.Log("_returnMaxPoint = 0 _mode : "+_mode);
		}

		return _returnMaxPoint;
	}

	public static GuildBattleModeData GetGuildBattleModeData()
	{
		LoadXML();
		return _guildBattleModeData;
	}

	/// <summary>
	/// Number of distinct _member values, which is the highest valid mode number.
	/// </summary>
	public static int GetBattleModeMaxCount()
	{
		LoadXML();

		return _guildBattleModeObjectKeyList.Count;
	}

	/// <summary>
	/// Returns the mode's key, the shared _member value of its objects, so with the grouping
	/// example above mode 1 yields 3.
	/// </summary>
	public static int GetMaxGuildBattleMemberCountByMode( int _mode )
	{
		LoadXML();

		int objectPlayerMaxValue = GetModeObjectKey (_mode);

		return objectPlayerMaxValue;
	}
}
