/// <summary>
/// One guild board post. The write age keeps advancing locally from the moment the object was
/// built. A post built with only an index is a split item: a blank row that a long post or the
/// last-read marker takes up in the board list.
/// </summary>
public class GuildPostsBasic
{
	private uint _userIndex;
	private int _main;
	private uint _sub;
	private uint _index;
	private string _userId = string.Empty;
	private short _userLevel;
	private int _magicValue;
	private string _document = string.Empty;
	private long _writeSec;
	private long _secondsTicks;
	private bool _isSplitItem;

	public GuildPostsBasic(uint _uindex, int _mainCode, uint _subCode, uint _postsIndex, string _postsWriterId, short _postWriterLevel, int _postMagicValue, string _postsdocument, long _sec)
	{
		_userIndex = _uindex;
		_main = _mainCode;
		_sub = _subCode;
		_index = _postsIndex;
		_userId = _postsWriterId;
		_userLevel = _postWriterLevel;
		_magicValue = _postMagicValue;
		_document = _postsdocument;
		_writeSec = _sec;
		_secondsTicks = System.DateTime.Now.Ticks;
	}

	public GuildPostsBasic(uint _uindex, int _mainCode, uint _subCode, uint _postsIndex, string _postsWriterId, short _postWriterLevel, int _postMagicValue, string _postsdocument)
		: this(_uindex, _mainCode, _subCode, _postsIndex, _postsWriterId, _postWriterLevel, _postMagicValue, _postsdocument, 0)
	{
	}

	public GuildPostsBasic(uint _postsIndex)
	{
		_index = _postsIndex;
		_isSplitItem = true;
		_secondsTicks = System.DateTime.Now.Ticks;
	}

	public bool IsSplitItem() { return _isSplitItem; }
	public uint GetUserIndex() { return _userIndex; }
	public int GetMainCode() { return _main; }
	public uint GetSubCode() { return _sub; }
	public uint GetPostsIndex() { return _index; }
	public string GetUserId() { return _userId; }
	public short GetUserLevel() { return _userLevel; }
	public int GetMagicValue() { return _magicValue; }
	public string GetDocument() { return _document; }
	public long GetWriteSec() { return _writeSec + (System.DateTime.Now.Ticks - _secondsTicks) / 10000000; }

	/// <summary>
	/// The writer's position in the player's guild; a writer who is no member counts as waiting.
	/// </summary>
	public GuildMemberPosition GetGuildMemberPosition()
	{
		GuildHomeBasic _myGuild = GuildManager.GetMyGuildHomeInfo();
		if (_myGuild != null)
		{
			GuildMemberBasic _member = _myGuild.GetMemberByIndex(_userIndex);
			if (_member != null)
				return _member.GetMemberType();
		}
		return GuildMemberPosition.GMP_WAITING;
	}
}
