using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cache of guild homes by index, the player's own guild and what the player saw of it, the
/// guilds applied to, invited by and found, and the guild lobby alarms.
/// </summary>
public static class GuildManager
{
	/// <summary>
	/// The player's guild as kept in PlayerPrefs: its index, the introduction and notice last
	/// seen, and the applicants already seen.
	/// </summary>
	public class GuildMyInfoPlayerPrefs
	{
		private uint _guildIndex = 0;

		private string GetKey(string _name)
		{
			return "_guildMy" + _name + UserDataManager.UserData.GetUserIndex();
		}

		public uint GetGuildIndex()
		{
			return _guildIndex;
		}

		public void SetGuildIndex(uint _index)
		{
			_guildIndex = _index;
		}

		/// <summary>
		/// The player's position from the member list of the own guild; a plain member until
		/// that list is loaded.
		/// </summary>
		public GuildMemberPosition GetMemberType()
		{
			GuildMemberBasic _myInfo = GetGuildMyInfo();
			if (_myInfo == null)
				return GuildMemberPosition.GMP_MEMBER;

			return _myInfo.GetMemberType();
		}

		public bool IsChangeIntroduct(string _introduction)
		{
			return PlayerPrefs.GetString(GetKey("Introduction"), string.Empty) != _introduction;
		}

		public bool IsChangeNotice(string _notice)
		{
			return PlayerPrefs.GetString(GetKey("Notice"), string.Empty) != _notice;
		}

		public bool IsChangeNoti(string _introduction, string _notice)
		{
			return IsChangeIntroduct(_introduction) || IsChangeNotice(_notice);
		}

		public void SaveGuildIntoryAndNoti(string _introduction, string _notice)
		{
			PlayerPrefs.SetString(GetKey("Introduction"), _introduction);
			PlayerPrefs.SetString(GetKey("Notice"), _notice);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Stores the applicant indexes as "a*b*c".
		/// </summary>
		public void SetWaitMemberList(List<GuildMemberBasic> _waitMemberList)
		{
			System.Text.StringBuilder _sb = new System.Text.StringBuilder();
			for (int i = 0; i < _waitMemberList.Count; ++i)
				_sb.Append(_waitMemberList[i].GetIndex()).Append('*');

			PlayerPrefs.SetString(GetKey("WaitMember"), _sb.ToString());
			PlayerPrefs.Save();
		}

		public bool IsSavedWaitMember(uint _userIndex)
		{
			string[] _split = PlayerPrefs.GetString(GetKey("WaitMember"), string.Empty).Split('*');
			return System.Array.IndexOf(_split, _userIndex.ToString()) >= 0;
		}
	}

	/// <summary>
	/// Other guilds' member lists are fetched again at most this often, in seconds.
	/// </summary>
	public const int _maxUpdateSec = 60;

	/// <summary>
	/// A join request the guild does not answer is cancelled after this many seconds.
	/// </summary>
	public const int _AUTO_CANCEL_REQUEST_SEC = 7200;

	/// <summary>
	/// Set for a restart so the next own-guild load knows; OwnerGuildInfoRequest clears it.
	/// </summary>
	public static bool _isRegame = false;

	private static Dictionary<uint, GuildHomeBasic> _guildHomeMap = new Dictionary<uint, GuildHomeBasic>();
	private static GuildMyInfoPlayerPrefs _guildMyInfo = new GuildMyInfoPlayerPrefs();

	private static List<uint> _pendingGuildList = new List<uint>();
	private static List<uint> _invitationGuildList = new List<uint>();
	private static List<uint> _invitationRequestList = new List<uint>();
	private static List<uint> _findGuildIndexList = new List<uint>();
	private static bool _isFindGuildByID = false;

	private static bool _isNewNotiIssue = false;
	private static bool _isWaitMemberIssue = false;
	private static bool _isAttendanceIssue = true;
	private static bool _isChangeGuildInfo = false;

	public static void ReGameInit()
	{
		_guildHomeMap.Clear();
		_guildMyInfo = new GuildMyInfoPlayerPrefs();
		_pendingGuildList.Clear();
		_invitationGuildList.Clear();
		_invitationRequestList.Clear();
		_findGuildIndexList.Clear();
		_isFindGuildByID = false;
		_isRegame = true;
		InitGuild();
	}

	/// <summary>
	/// The player is in no guild: the own index goes to 0 and the guild alarms go off.
	/// </summary>
	public static void InitGuild()
	{
		SetMyGuildIndex(0);
		_isNewNotiIssue = false;
		_isWaitMemberIssue = false;
		_isAttendanceIssue = true;
		_isChangeGuildInfo = false;
	}

	public static bool IsGuild()
	{
		return _guildMyInfo.GetGuildIndex() != 0;
	}

	public static GuildMyInfoPlayerPrefs GetGuildMyInfoPlayerPrefs()
	{
		return _guildMyInfo;
	}

	/// <summary>
	/// The player's own member entry, or null until the own guild's member list is loaded.
	/// </summary>
	public static GuildMemberBasic GetGuildMyInfo()
	{
		GuildHomeBasic _home = GetMyGuildHomeInfo();
		if (_home == null)
			return null;

		return _home.GetMemberByIndex(UserDataManager.UserData.GetUserIndex());
	}

	public static GuildHomeBasic GetMyGuildHomeInfo()
	{
		return GetGuildHomeByIndex(_guildMyInfo.GetGuildIndex());
	}

	public static GuildHomeBasic GetGuildHomeByIndex(uint _guildIndex)
	{
		GuildHomeBasic _home;
		_guildHomeMap.TryGetValue(_guildIndex, out _home);
		return _home;
	}

	/// <summary>
	/// A guild already cached takes the new values and keeps its member lists. _isMyGuild makes
	/// it the player's guild.
	/// </summary>
	public static void InsertGuildHome(GuildHomeBasic _home, bool _isMyGuild)
	{
		GuildHomeBasic _cached = GetGuildHomeByIndex(_home.GetGuildIndex());
		if (_cached == null)
		{
			_guildHomeMap.Add(_home.GetGuildIndex(), _home);
		}
		else
		{
			_cached.SetName(_home.GetName());
			_cached.SetIntroduction(_home.GetIntroduction());
			_cached.SetNotice(_home.GetNotice());
			_cached.SetAdmissionType(_home.GetAdmissionType());
			_cached.SetMark(_home.GetMark());
			_cached.SetLevel(_home.GetLevel());
			_cached.SetEXP(_home.GetEXP());
		}

		if (_isMyGuild)
			SetMyGuildIndex(_home.GetGuildIndex());
	}

	/// <summary>
	/// The player's own guild. The chat ping tells the channel server the player's guild (whose members
	/// get the guild lines), so it is rebuilt with it.
	/// </summary>
	public static void SetMyGuildIndex(uint _guildIndex)
	{
		_guildMyInfo.SetGuildIndex(_guildIndex);
		if (ChannelManager.instance != null)
			ChannelManager.instance.SetPingData();
	}

	public static void RemoveGuildHomeByIndex(uint _guildIndex)
	{
		_guildHomeMap.Remove(_guildIndex);
	}

	public static List<uint> GetPendingGuildList()
	{
		return _pendingGuildList;
	}

	public static int GetPendingGuildListCount()
	{
		return _pendingGuildList.Count;
	}

	public static bool isPendingGuild(uint _guildIndex)
	{
		return _pendingGuildList.Contains(_guildIndex);
	}

	public static void RemovePendingGuild(uint _guildIndex)
	{
		_pendingGuildList.Remove(_guildIndex);
	}

	public static void ClearPendingGuild()
	{
		_pendingGuildList.Clear();
	}

	public static List<uint> GetInvitationGuildList()
	{
		return _invitationGuildList;
	}

	public static void InsertInvitationGuild(uint _guildIndex)
	{
		if (_invitationGuildList.Contains(_guildIndex) == false)
			_invitationGuildList.Add(_guildIndex);
	}

	public static void RemoveInvitationGuild(uint _guildIndex)
	{
		_invitationGuildList.Remove(_guildIndex);
	}

	public static void ClearInvitationGuild()
	{
		_invitationGuildList.Clear();
	}

	/// <summary>
	/// Players the own guild has invited, so one is not invited twice.
	/// </summary>
	public static void InsertInvitationRequestList(uint _userIndex)
	{
		if (_invitationRequestList.Contains(_userIndex) == false)
			_invitationRequestList.Add(_userIndex);
	}

	public static bool IsAlreadyInvitation(uint _userIndex)
	{
		return _invitationRequestList.Contains(_userIndex);
	}

	public static List<uint> GetFindGuildIndexList()
	{
		return _findGuildIndexList;
	}

	public static void InsertFindGuildHome(uint _guildIndex)
	{
		_findGuildIndexList.Add(_guildIndex);
	}

	public static void ClearFindGuildHomeList()
	{
		_findGuildIndexList.Clear();
	}

	public static void SetFindGuildByID(bool _is)
	{
		_isFindGuildByID = _is;
	}

	public static bool IsFindGuildByID()
	{
		return _isFindGuildByID;
	}

	public static void SetNewNotiIssue(bool _is)
	{
		_isNewNotiIssue = _is;
	}

	public static bool IsNewNotiIssue()
	{
		return _isNewNotiIssue;
	}

	public static void SetWaitMemberIssue(bool _is)
	{
		_isWaitMemberIssue = _is;
	}

	public static bool IsWaitMemberIssue()
	{
		return _isWaitMemberIssue;
	}

	/// <summary>
	/// Raises the applicant alarm when the list holds someone not seen before.
	/// </summary>
	public static void NewWaitMemberCheck(List<GuildMemberBasic> _waitMemberList)
	{
		for (int i = 0; i < _waitMemberList.Count; ++i)
		{
			if (_guildMyInfo.IsSavedWaitMember(_waitMemberList[i].GetIndex()) == false)
			{
				_isWaitMemberIssue = true;
				return;
			}
		}
	}

	public static void SetAttendanceIssue(bool _is)
	{
		_isAttendanceIssue = _is;
	}

	/// <summary>
	/// On until the attendance reward is asked for, and only while today's attendance or reward
	/// is still open.
	/// </summary>
	public static bool IsAbleAttendanceIssue()
	{
		if (_isAttendanceIssue == false)
			return false;

		GuildMemberBasic _myInfo = GetGuildMyInfo();
		if (_myInfo == null)
			return false;

		return _myInfo.GetAttendance() != GlobalDateManager.GetTodayDate() || _myInfo.GetRewardDay() != GlobalDateManager.GetTodayDate();
	}

	/// <summary>
	/// Set while the master edits the guild texts and has not saved them.
	/// </summary>
	public static void SetChangeGuildInfo(bool _is)
	{
		_isChangeGuildInfo = _is;
	}

	public static bool IsChangeGuildInfo()
	{
		return _isChangeGuildInfo;
	}
}
