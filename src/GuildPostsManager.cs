using UnityEngine;

/// <summary>
/// Post indexes of the own guild's board: the newest post on the server, the newest read, and
/// the post pinned at the top. A post is new while the server's newest is past the newest read.
/// </summary>
public static class GuildPostsManager
{
	/// <summary>
	/// Seconds between board index checks while the board is open.
	/// </summary>
	public const float _boardIndexInfoRequestTerm = 10.0f;

	private static uint _ownerGuildBoardLastIndex = 0;
	private static uint _ownerGuildBoardPostIndex = 0;

	private static string GetReadKey()
	{
		return "_guildBoardRead" + UserDataManager.UserData.GetUserIndex() + "_" + GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex();
	}

	public static void SetOwnerGuildBoardLastIndex(uint _index)
	{
		_ownerGuildBoardLastIndex = _index;
	}

	public static uint GetOwnerGuildBoardLastIndex()
	{
		return _ownerGuildBoardLastIndex;
	}

	public static void SetOwnerGuildBoardPostIndex(uint _index)
	{
		_ownerGuildBoardPostIndex = _index;
	}

	/// <summary>
	/// Remembers the newest post seen; 0 means the board was never read.
	/// </summary>
	public static void SaveGuildFistPostIndex(uint _index)
	{
		PlayerPrefs.SetString(GetReadKey(), _index.ToString());
		PlayerPrefs.Save();
	}

	public static uint GetGuildLastReadPostIndex()
	{
		uint _index;
		uint.TryParse(PlayerPrefs.GetString(GetReadKey(), "0"), out _index);
		return _index;
	}

	public static bool IsNewPost()
	{
		return _ownerGuildBoardLastIndex > GetGuildLastReadPostIndex();
	}
}
