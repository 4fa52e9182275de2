/*
 * Runs the client side of a channel chat service as a persistent singleton. It sends chat, alarm,
 * party advertisement, relay and ping JSON packets through UDPModule, and Request turns incoming
 * packets into ChannelChatItem entries in four capped lists that the channel window and channel
 * button read. Every entry goes through AddChannelItem, which routes it by item type, trims the
 * oldest message group and notifies the UI by SendMessage. Coroutines handle the timed parts: a
 * ping loop that also reconnects, delayed announcement display, batched relay handling and a
 * temporary pause of channel button updates. A per-user block table is kept in PlayerPrefs, and
 * server ping replies drive the local mute state and announcement refresh; SetChannelInfo must run
 * first, since every send returns early while the channel index is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class ChannelManager : MonoBehaviour
{
	/// <summary>
	/// Cached instance; OnDestroy and OnApplicationQuit clear it, so the next access searches the
	/// scene again.
	/// </summary>
	private static ChannelManager s_instance = null;

	/// <summary>
	/// Searches the scene on first access and caches the result. When no object exists it logs and
	/// returns null, and the search repeats on the next access.
	/// </summary>
	public static ChannelManager instance
	{
	    get
	    {
			if( null == s_instance ) 
			{
			    s_instance = FindObjectOfType( typeof( ChannelManager ) ) as ChannelManager;

			    if (null == s_instance ) 
			    {
					GameUtil.Log( "ChannelManager Fail to Get" );
			    }
			}

			return s_instance;
	    }
	}

	/// <summary>
	/// Equals the position of the inviter's user index among the nine '*'-separated fields of a
	/// party invite link, the position RelayRecvProcess reads.
	/// </summary>
	private const int PARTY_RAID_LINK_USER_INDEX = 4;
	/// <summary>
	/// A value of 0 means no channel has been set yet; every send method and the ping loop check it
	/// first.
	/// </summary>
	private int		  _channelIndex = 0;
    private int		  _maxChannelCount = 0;

	private string    _channelIP = string.Empty;
	private int		  _channelPort = 0;

	/// <summary>
	/// Counters that supply each new item's chat index. Items split by CreateSplitItem reuse their
	/// parent's index, and RemoveChatList relies on that.
	/// </summary>
	private int		  _normalChatIndex = 0;
	/// <summary>
	/// Highest chat index that ResizeChatList has already measured for the normal tab; items at or
	/// below it are skipped on the next resize. The guild and alarm tabs keep their own pairs
	/// below.
	/// </summary>
	private	int		  _normalChatSplitIndex = 0;

	private	int		  _guildChatIndex = 0;
	private	int		  _guildChatSplitIndex = 0;

	private	int		  _alramChatIndex = 0;
	private	int		  _alramChatSplitIndex = 0;

	/// <summary>
	/// List caps returned by GetMaxListCount: alarm and advertise items use 20, and all other types
	/// use 40.
	/// </summary>
	private readonly int _maxChatList = 40;
	private readonly int _maxAlramList = 20;

	private int       _announceIndex = 0;
	/// <summary>
	/// Start and remain seconds are measured from _announceUsedCurrentTicks, the moment
	/// SetAnnounceInfo stored them, not from when the announcement appears.
	/// </summary>
	private int		  _announceStartSeconds = 0;
	private int		  _announceRemainSeconds = 0;
	private long	  _announceUsedCurrentTicks = 0L;
	private string    _announceText = string.Empty;
	/// <summary>
	/// The chat-window announcement line uses the same scheme, timed from
	/// _announceChatUsedCurrentTicks.
	/// </summary>
	private int		  _announceChatStartSeconds = 0;
	private int		  _announceChatRemainSeconds = 0;
	private long	  _announceChatUsedCurrentTicks = 0L;
	private string    _announceChatText = string.Empty;

	/// <summary>
	/// Reused for every non-ping send; each sender replaces its JSON with SetJson before handing it
	/// to UDPModule.
	/// </summary>
	private UDPSendBasic	_sendBasic = new UDPSendBasic();
	/// <summary>
	/// Holds the ping packet built by SetPingData, which ServerPingPong resends unchanged.
	/// </summary>
	private UDPSendBasic	_sendPingBasic = new UDPSendBasic();
	/// <summary>
	/// Flood-limit state for IsManyChatSend: the sends in the current window, the window's start
	/// ticks, and the ticks when a block began (0 while no block is active).
	/// </summary>
	private int				_channelChatSendCount = 0;
	private long			_channelChatSendTicks = 0;
	private long			_channelChatSendBlockTicks = 0;
	/// <summary>
	/// Set at the end of Request for each packet that is processed; read by
	/// GetRequestPacketSeconds.
	/// </summary>
	private long			_requestPacketTicks = 0;

	/// <summary>
	/// Duplicate filters for incoming packets, one per stream; party advertisements share the
	/// normal chat filter.
	/// </summary>
	private AlreadyChatCheck _alreadyGuildChatCheck = default;
	private AlreadyChatCheck _alreadyNormalChatCheck = default;
	private AlreadyChatCheck _alreadyAlarmChatCheck = default;
	private AlreadyChatCheck _alreadyRelayChatCheck = default;

	/// <summary>
	/// The normal list holds chat, notices and invites, and the alarm list also holds party
	/// advertisements; GetChannelItemByChatItemType sets this routing.
	/// </summary>
	private List<ChannelChatItem> _channelNormalChatList = new List<ChannelChatItem>();
	private List<ChannelChatItem> _channelGuildChatList = new List<ChannelChatItem>();
	private List<ChannelChatItem> _channelAlramChatList = new List<ChannelChatItem>();
	private List<ChannelChatItem> _channelInGameAlarmChatList = new List<ChannelChatItem>();
	/// <summary>
	/// Scene objects that the Get* helpers find lazily; every scene load resets them to null.
	/// </summary>
	private GameObject 			  _objectChannelWindow = null;
	private GameObject			  _objectChannelButton = null;
	private GameObject			  _objectAnnounceWindow = null;
	/// <summary>
	/// While false, AddChannelItem skips the channel button. ChatOffProcess lowers it for a while,
	/// and each scene load sets it back to true.
	/// </summary>
	private bool				  _channelButtonUpdate = true;

	// Relay
	private List<RelayChatData>	  _channelRelayRecvList = new List<RelayChatData>();
	/// <summary>
	/// Set by SceneLoadedShowWindow and consumed by OnSceneLoaded on the next load with build index
	/// 7.
	/// </summary>
	private bool				  _sceneLoadedShowWindow = false;

	// ChatBlock
	private Dictionary<uint, string> _chatBlockUserTable = new Dictionary<uint, string>();
	/// <summary>
	/// Buffer reused by GetBlockUserList. Every call clears and refills it, so all callers share
	/// the same list instance.
	/// </summary>
	private List<uint>				 _blockUserIndexList = new List<uint>();

	/// <summary>
	/// DontDestroyOnLoad keeps this object, its coroutines and its lists alive across scenes, so
	/// the sceneLoaded handler is what refreshes the per-scene references.
	/// </summary>
	void Awake()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;

		DontDestroyOnLoad( gameObject );
		GameUtil.AddDontDestroyObject( gameObject );
	}

	/// <summary>
	/// The previous scene's objects are gone, so cached references are dropped and looked up again
	/// when needed. The announcement coroutines restart so their delays are recomputed from the
	/// stored ticks against the new scene's UI.
	/// </summary>
	void OnSceneLoaded( Scene _scene, LoadSceneMode _loadSceneMode )
	{
		_objectChannelWindow = null;
		_objectChannelButton = null;
		_objectAnnounceWindow = null;
		_channelButtonUpdate = true;

		StopCoroutine( "ProcessAnnounce" );
		StartCoroutine( "ProcessAnnounce" );

		StopCoroutine( "ProcessAnnounceChat" );
		StartCoroutine( "ProcessAnnounceChat" );

		// Show Channel Window
		if( _scene.buildIndex == 7 )
		{
			// The flag is cleared before the window is shown, so one SceneLoadedShowWindow call
			// opens the window on one load only.
			if( _sceneLoadedShowWindow == true )
			{
				_sceneLoadedShowWindow = false;

				GameObject objectChannelWindow = GetChannelWindow();
				if( objectChannelWindow != null )
				{
					objectChannelWindow.SetActive( true );
				}
			}
		}
	}

	/// <summary>
	/// SceneManager.sceneLoaded is a static event, so the handler is removed here; otherwise the
	/// event would keep calling into a destroyed manager.
	/// </summary>
	void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
		s_instance = null;
	}

	void OnApplicationQuit()
	{
		s_instance = null;
	}

	/// <summary>
	/// Caches the lookup. While the result is null, the lookup is retried on each call; this covers
	/// a missing FindObjectManager, an object that was not found, or a destroyed cached object,
	/// which Unity's == treats as null. GetChannelButton and GetAnnounceWindow follow the same
	/// pattern.
	/// </summary>
	GameObject GetChannelWindow()
	{
		if( _objectChannelWindow == null )
		{
			if (FindObjectManager.instance != null)
				_objectChannelWindow = FindObjectManager.instance.GetObject( "ChannelWindow - Modal" );
		}

		return _objectChannelWindow;
	}

	GameObject GetChannelButton()
	{
		if( _objectChannelButton == null )
		{
			if (FindObjectManager.instance != null)
				_objectChannelButton = FindObjectManager.instance.GetObject("ChannelChatButton");
		}

		return _objectChannelButton;
	}

	GameObject GetAnnounceWindow()
	{
		if( _objectAnnounceWindow == null )
		{
			if (FindObjectManager.instance != null)
				_objectAnnounceWindow = FindObjectManager.instance.GetObject("AnnounceBox");
		}

		return _objectAnnounceWindow;
	}

	public int GetChannelIndex()
	{
		return _channelIndex;
	}

	public int GetMaxChannelCount()
	{
		return _maxChannelCount;
	}

	/// <summary>
	/// Seconds since the last packet that Request processed. Before any packet the stored ticks are
	/// 0, so the result is the whole current DateTime tick count in seconds, a very large value.
	/// </summary>
	public float GetRequestPacketSeconds()
	{
		return ( System.DateTime.Now.Ticks - _requestPacketTicks ) / (float)TimeSpan.TicksPerSecond;
	}

	/// <summary>
	/// Returns false only on load level 7 during an arena battle whose state has not reached
	/// BPST_BATTLE_RESULT_END; everywhere else it returns true.
	/// </summary>
	public bool IsChannelButtonShow()
	{
		if( LoadingManager.GetLoadLevel() == 7 )
		{
			if( BattlePlayManager.IsArena() == true )
			{
				// Battle Result
				if( BattlePlayManager.GetBattlePlayStateType() != BattlePlayStateType.BPST_BATTLE_RESULT_END )
				{
					return false;
				}
			}
		}

		return true;
	}

	#region Chat Block User Method

	/// <summary>
	/// Rebuilds the block table from PlayerPrefs, under a key for each logged-in user index.
	/// SaveChatBlockUser writes 'index*base64name*' for each entry, so the split yields index and
	/// name pairs; fewer than two parts means nothing usable was stored. Convert.ToUInt32 and
	/// Convert.FromBase64String throw on malformed text.
	/// </summary>
	public void InitChatBlockList()
	{
		_chatBlockUserTable.Clear();

		uint ownerIndex = UserDataManager.UserData.GetUserIndex();
		string xml = PlayerPrefs.GetString( string.Format( "_chatBlockUser_{0}", ownerIndex ) );
		string[] xmlSplit = xml.Split( new char[]{ '*' }, StringSplitOptions.RemoveEmptyEntries );
		if( xmlSplit.Length < 2 )
		{
			return;
		}

		// Steps two at a time: xmlSplit[i] is the user index and xmlSplit[i+1] is its name as
		// Base64 of UTF-8 bytes; for example, 'Bob' is stored as 'Qm9i'. Entries with index 0 are
		// skipped.
		for( int i=0; i<xmlSplit.Length; i+=2 )
		{
			uint userIndex = Convert.ToUInt32( xmlSplit[ i ] );
			if( userIndex == 0 )
			{
				continue;
			}

			string userName = Encoding.UTF8.GetString( Convert.FromBase64String( xmlSplit[ i + 1 ] ) );
			_chatBlockUserTable.Add( userIndex, userName );
		}
	}

	/// <summary>
	/// Toggles the block. An index already in the table is unblocked; otherwise it is added with
	/// the given name. It does not check IsChatBlockUserMax, so callers check the cap before
	/// blocking. Every call saves the whole table.
	/// </summary>
	public void SetChatBlock( uint _ownerIndex, string _userName = "" )
	{
		if( _chatBlockUserTable.ContainsKey( _ownerIndex ) == true )
		{
			_chatBlockUserTable.Remove( _ownerIndex );
		}
		else
		{
			_chatBlockUserTable.Add( _ownerIndex, _userName );
		}

		SaveChatBlockUser();
	}

	public bool IsChatBlockUserMax()
	{
		return _chatBlockUserTable.Count >= ChatInfoData.Data._chatBlockUserMaxCount;
	}

	public bool IsChatBlockUser( uint _ownerIndex )
	{
		if( _chatBlockUserTable == null )
		{
			return false;
		}

		return _chatBlockUserTable.ContainsKey( _ownerIndex );
	}

	public int GetChatBlockListCount()
	{
		if( _chatBlockUserTable == null )
		{
			return 0;
		}

		return _chatBlockUserTable.Count;
	}

	/// <summary>
	/// Returns the shared _blockUserIndexList, refilled in dictionary enumeration order. A later
	/// call clears it under any caller still holding it.
	/// </summary>
	public List<uint> GetBlockUserList()
	{
		_blockUserIndexList.Clear();
		foreach( KeyValuePair<uint, string> blockUser in _chatBlockUserTable )
		{
			_blockUserIndexList.Add( blockUser.Key );
		}

		return _blockUserIndexList;
	}

	public string GetBlockUserName( uint _ownerIndex )
	{
		if( _chatBlockUserTable == null )
		{
			return string.Empty;
		}

		string userName = string.Empty;
		if( _chatBlockUserTable.TryGetValue( _ownerIndex, out userName ) == true )
		{
			return userName;
		}

		return string.Empty;
	}

	/// <summary>
	/// Check Change User Name ( Case Sensitive )
	/// </summary>
	public bool CheckChangeUserName( uint _ownerIndex, string _userName )
	{
		// Only a blocked user whose stored name differs from the given one is updated and saved.
		// The result is true in exactly that case, and false for users who are not blocked or
		// whose name matches.
		bool changeUser = false;
		string blockUserName;
		if( _chatBlockUserTable.TryGetValue( _ownerIndex, out blockUserName ) == true )
		{
			if( blockUserName.CompareTo( _userName ) != 0 )
			{
				changeUser = true;

				_chatBlockUserTable[ _ownerIndex ] = _userName;
				SaveChatBlockUser();
			}
		}

		return changeUser;
	}

	/// <summary>
	/// Writes each entry as the index, '*', the Base64 of the UTF-8 name, then '*'. Base64 output
	/// never contains '*', so InitChatBlockList can split on it. The string is saved under the
	/// current user's key and PlayerPrefs is flushed.
	/// </summary>
	private void SaveChatBlockUser()
	{
		string token = "*";

		StringBuilder builder = new StringBuilder();
		foreach( KeyValuePair<uint, string> blockUser in _chatBlockUserTable )
		{
			string encodingUserName = Convert.ToBase64String( Encoding.UTF8.GetBytes( blockUser.Value ) );

			builder.Append( blockUser.Key ).Append( token ).Append( encodingUserName ).Append( token );
		}

		PlayerPrefs.SetString( string.Format( "_chatBlockUser_{0}", UserDataManager.UserData.GetUserIndex() ), builder.ToString() );
		PlayerPrefs.Save();
	}

	#endregion

	public void SceneLoadedShowWindow()
	{
		_sceneLoadedShowWindow = true;
	}

	/// <summary>
	/// Order matters here. The first SendChannelMove uses the old channel index and is skipped when
	/// that index is 0. The fields are then replaced, and the second call sends again with the new
	/// index. The ping packet is rebuilt before connecting, and the ping loop restarts, so its
	/// first ping waits a full interval on the new channel.
	/// </summary>
	public void SetChannelInfo( int _channelIndex, string _channelIP, int _channelPort, int _maxChannelCount )
	{
		// 기존 채널 이동
		SendChannelMove();

		this._channelIndex = _channelIndex;
		this._channelIP = _channelIP;
		this._channelPort = _channelPort;
		this._maxChannelCount = _maxChannelCount;

		// 신규 채널 이동
		SendChannelMove();

		SetPingData();
		UDPModule.instance.ConnectChannelServer( _channelIP, _channelPort );

		string changeChannelText = LocalTextData.GetLocalText( 417 );
        string operation = "@";
		// The '@' in text 417 is replaced with the channel number, and the notice goes to both the
		// normal list and the alarm list, each numbered by its own counter.
		string sendText = changeChannelText.Replace( operation, ChannelManager.instance.GetChannelIndex().ToString() );

		AddChannelItem( new ChannelChatItem( ++this._normalChatIndex, ChannelChatItemType.CCIT_NOTI, 0, string.Empty, sendText, 0, string.Empty ) );
		AddChannelItem( new ChannelChatItem( ++this._alramChatIndex, ChannelChatItemType.CCIT_ALARM, 0, string.Empty, sendText, 0, string.Empty ) );

		// Only the ping loop is restarted; the announcement, relay and chat-off coroutines keep
		// running.
		StopCoroutine( "ServerPingPong" );
		StartCoroutine( "ServerPingPong" );
	}

	/// <summary>
	/// Stores both announcements with the current ticks as their time base. A remain value of zero
	/// or less clears the matching text, which makes the display code hide it. Both display
	/// coroutines restart so the new start delays apply.
	/// </summary>
	public void SetAnnounceInfo( int _index, string _text, string _chatText, int _startSeconds, int _remainSeconds, int _startChatSeconds, int _remainChatSeconds )
	{
		this._announceIndex = _index;
		this._announceText = _text;
		this._announceStartSeconds = _startSeconds;
		this._announceRemainSeconds = _remainSeconds;
		this._announceUsedCurrentTicks = System.DateTime.Now.Ticks;
		if( _remainSeconds <= 0 )
		{
			this._announceText = string.Empty;
		}
		GameUtil.Log( "SetAnnounceInfo - Index : " + this._announceIndex );
		GameUtil.Log( "SetAnnounceInfo - Text : " + this._announceText );
		GameUtil.Log( "SetAnnounceInfo - Start Seconds : " + this._announceStartSeconds );
		GameUtil.Log( "SetAnnounceInfo - Remain Seconds : " + this._announceRemainSeconds );

		this._announceChatText = _chatText;
		this._announceChatStartSeconds = _startChatSeconds;
		this._announceChatRemainSeconds = _remainChatSeconds;
		this._announceChatUsedCurrentTicks = System.DateTime.Now.Ticks;
		if( _remainChatSeconds <= 0 )
		{
			this._announceChatText = string.Empty;
		}
		GameUtil.Log( "SetAnnounceInfo - Chat Text : " + this._announceChatText );
		GameUtil.Log( "SetAnnounceInfo - Chat Start Seconds : " + this._announceChatStartSeconds );
		GameUtil.Log( "SetAnnounceInfo - Chat Remain Seconds : " + this._announceChatRemainSeconds );

		StopCoroutine( "ProcessAnnounce" );
		StartCoroutine( "ProcessAnnounce" );

		StopCoroutine( "ProcessAnnounceChat" );
		StartCoroutine( "ProcessAnnounceChat" );
	}

	/// <summary>
	/// Waits until the start offset has passed, measured from SetAnnounceInfo, then shows or hides
	/// the box. Example: with a start of 30 s stored 12 s ago, it waits 18 s; if the value was
	/// stored 40 s ago, Mathf.Max clamps the wait to 0.
	/// </summary>
	private IEnumerator ProcessAnnounce()
	{
		float delaySeconds = 0.0f;
		if( _announceStartSeconds > 0 )
		{
			delaySeconds = Mathf.Max( 0, _announceStartSeconds - (int)( ( System.DateTime.Now.Ticks - _announceUsedCurrentTicks ) / (float)TimeSpan.TicksPerSecond ) );
		}

		yield return new WaitForSeconds( delaySeconds );
		CreateAnnounceWindow();
	}

	/// <summary>
	/// Hides the box when the text is empty or the remain span, also counted from the stored ticks,
	/// has passed; otherwise it shows the box with the seconds left. Example: with remain 60 s and
	/// 20 s elapsed, the box receives 40.
	/// </summary>
	private void CreateAnnounceWindow()
	{
		GameObject objectAnnounceWindow = GetAnnounceWindow();
		if( objectAnnounceWindow == null )
		{
			return;
		}

		if( string.IsNullOrEmpty( _announceText ) == true )
		{
			objectAnnounceWindow.SetActive( false );
			return;
		}

        int alreadySeconds = (int)((DateTime.Now.Ticks - _announceUsedCurrentTicks) / (float)TimeSpan.TicksPerSecond);
		if( alreadySeconds > _announceRemainSeconds )
		{
			objectAnnounceWindow.SetActive( false );
			return;
		}

		objectAnnounceWindow.SetActive( true );
		objectAnnounceWindow.SendMessage( "SetAnnounce", new AnnounceBoxData( _announceText, Mathf.Max( 0, _announceRemainSeconds - alreadySeconds ) ) );
	}

	/// <summary>
	/// Applies the same delay rule as ProcessAnnounce to the chat-window announcement line.
	/// </summary>
	private IEnumerator ProcessAnnounceChat()
	{
		float delaySeconds = 0.0f;
		if( _announceChatStartSeconds > 0 )
		{
			delaySeconds = Mathf.Max( 0, _announceChatStartSeconds - (int)( ( System.DateTime.Now.Ticks - _announceChatUsedCurrentTicks ) / (float)TimeSpan.TicksPerSecond ) );
		}

		yield return new WaitForSeconds( delaySeconds );
		CreateAnnounceChatWindow();
	}

	/// <summary>
	/// Tells the channel window to refresh only when the text exists, the remain span has not
	/// passed and the window is active; an inactive window is left alone.
	/// </summary>
	private void CreateAnnounceChatWindow()
	{
		if( string.IsNullOrEmpty( _announceChatText ) == true )
		{
			return;
		}

        int alreadySeconds = (int)((DateTime.Now.Ticks - _announceChatUsedCurrentTicks) / (float)TimeSpan.TicksPerSecond);

		if( alreadySeconds > _announceChatRemainSeconds )
		{
            return;
		}

		GameObject objectChannelWindow = GetChannelWindow();
		if( objectChannelWindow == null )
		{
			return;
		}

		if( objectChannelWindow.activeInHierarchy == false )
		{
			return;
		}
		
		objectChannelWindow.SendMessage( "UpdateAnnounce" );
	}

	/// <summary>
	/// Returns the chat announcement, prefixed with a newline, only between the start and remain
	/// seconds counted from SetAnnounceInfo. Outside that span, or when there is no text, the
	/// result is empty.
	/// </summary>
	public string GetAnnounceChatText()
	{
		if( string.IsNullOrEmpty( _announceChatText ) == true )
		{
			return string.Empty;
		}

		int alreadySeconds = (int)((DateTime.Now.Ticks - _announceChatUsedCurrentTicks) / (float)TimeSpan.TicksPerSecond);
		if( alreadySeconds < _announceChatStartSeconds )
		{
			return string.Empty;
		}

		if( alreadySeconds > _announceChatRemainSeconds )
		{
			return string.Empty;
		}

		return "\n" + _announceChatText;
	}

	/// <summary>
	/// Notices 2196, 422 and 423 go to the normal and alarm lists in the same way as the
	/// channel-change notice.
	/// </summary>
	public void SetNotiSameChannel()
	{
		string changeChannelText = LocalTextData.GetLocalText( 2196 );
		AddChannelItem( new ChannelChatItem( ++this._normalChatIndex, ChannelChatItemType.CCIT_NOTI, 0, string.Empty, changeChannelText, 0, string.Empty ) );
		AddChannelItem( new ChannelChatItem( ++this._alramChatIndex, ChannelChatItemType.CCIT_ALARM, 0, string.Empty, changeChannelText, 0, string.Empty ) );
	}

	public void SetNotiNoneChannel()
	{
		string changeChannelText = LocalTextData.GetLocalText( 422 );
		AddChannelItem( new ChannelChatItem( ++this._normalChatIndex, ChannelChatItemType.CCIT_NOTI, 0, string.Empty, changeChannelText, 0, string.Empty ) );
		AddChannelItem( new ChannelChatItem( ++this._alramChatIndex, ChannelChatItemType.CCIT_ALARM, 0, string.Empty, changeChannelText, 0, string.Empty ) );
	}

	public void SetNotiFullChannel()
	{
		string changeChannelText = LocalTextData.GetLocalText( 423 );
		AddChannelItem( new ChannelChatItem( ++this._normalChatIndex, ChannelChatItemType.CCIT_NOTI, 0, string.Empty, changeChannelText, 0, string.Empty ) );
		AddChannelItem( new ChannelChatItem( ++this._alramChatIndex, ChannelChatItemType.CCIT_ALARM, 0, string.Empty, changeChannelText, 0, string.Empty ) );
	}

	/// <summary>
	/// Builds the ping packet once from the user index, the trimmed ID and the guild index read
	/// from PlayerPrefs data. ServerPingPong resends this same object, so it must be rebuilt
	/// whenever those values change. The guild chat list is also emptied here when the user has no
	/// guild.
	/// </summary>
	public void SetPingData()
	{
		JSONObject jsonObject = new JSONObject();
		jsonObject.AddField( "t", ( (int)UDPSendJsonType.USJT_CHAT_PING ).ToString() );
		jsonObject.AddField( "u", UserDataManager.UserData.GetUserIndex().ToString() );
		jsonObject.AddField( "i", UserDataManager.UserData.GetID().Trim() );
		jsonObject.AddField( "g", GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex().ToString() );

		_sendPingBasic.SetJson( jsonObject );
		if( GuildManager.IsGuild() == false )
		{
			_channelGuildChatList.Clear();
		}
	}

	/// <summary>
	/// Sends a move packet that carries only the user index; it does nothing before a channel is
	/// set.
	/// </summary>
	private void SendChannelMove()
	{
		if( this._channelIndex == 0 )
		{
			return;
		}

		JSONObject jsonObject = new JSONObject();
		jsonObject.AddField( "t", ( (int)UDPSendJsonType.USJT_CHANNEL_MOVE ).ToString() );
		jsonObject.AddField( "u", UserDataManager.UserData.GetUserIndex().ToString() );

		_sendBasic.SetJson( jsonObject );
		UDPModule.instance.SendToChannelServer( _sendBasic );
	}

	/// <summary>
	/// Fixed-window flood limit. While a block that started less than _chatBlockLimitSeconds ago is
	/// active, every send is refused. Otherwise, the first send after _chatBlockSeconds opens a new
	/// window with count 0, and each further send in that window adds 1; going past _chatBlockCount
	/// starts a block. Example with 5 s, 3 sends and 30 s: the fifth send inside 5 s is refused,
	/// and so is every send for the next 30 s.
	/// </summary>
	private bool IsManyChatSend()
	{
		bool manyChatSend = false;

		int blockTicks = (int)( ( System.DateTime.Now.Ticks - _channelChatSendBlockTicks ) / (float)TimeSpan.TicksPerSecond );
		// Block ticks of 0 mean no block is active, so the elapsed time is only checked when a
		// block start has been recorded.
		if( _channelChatSendBlockTicks != 0 && blockTicks < ChatInfoData.Data._chatBlockLimitSeconds )
		{
			manyChatSend = true;
		}
		else
		{
			int ticks = (int)( ( System.DateTime.Now.Ticks - _channelChatSendTicks ) / (float)TimeSpan.TicksPerSecond );
			if( _channelChatSendTicks == 0 || ticks > ChatInfoData.Data._chatBlockSeconds )
			{
				_channelChatSendCount = 0;
				_channelChatSendTicks = System.DateTime.Now.Ticks;
				_channelChatSendBlockTicks = 0;
			}
			else
			{
				++_channelChatSendCount;
				if( _channelChatSendCount > ChatInfoData.Data._chatBlockCount )
				{
					manyChatSend = true;
					_channelChatSendCount = 0;
					// blockTicks is set to zero so the notice below reports the full limit for a
					// block that has just begun.
					blockTicks = 0;
					_channelChatSendBlockTicks = System.DateTime.Now.Ticks;

					GameUtil.Log( "IsManyChatSend : " + ticks + ", " + _channelChatSendCount + ", " + _channelChatSendTicks );
				}
			}
		}

		if( manyChatSend == true )
		{
			// Shows the seconds left, the limit minus the elapsed time, in place of the '@' in
			// text 419.
			AddChannelItem( new ChannelChatItem( ++this._normalChatIndex, ChannelChatItemType.CCIT_NOTI, 0, string.Empty, LocalTextData.GetLocalText( 419 ).Replace( "@", ( ChatInfoData.Data._chatBlockLimitSeconds - blockTicks ).ToString() ), 0, string.Empty ) );
		}

		return manyChatSend;
	}

	/// <summary>
	/// Checks the logged-in user's own mute state: data type 3 with non-zero remaining seconds. The
	/// overload that takes an index checks the local block table instead.
	/// </summary>
	public bool IsChatBlockUser()
	{
		if( UserDataManager.UserData.GetUserDataType() != 3 )
		{
			return false;
		}

		int remainSeconds = UserDataManager.UserData.GetUserDataTypeRemainSeconds();
		if( remainSeconds == 0 )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Shows the remaining mute time. The seconds are divided by 60, then by 60 again, then by 24.
	/// A non-zero third quotient selects text 11; otherwise a non-zero second quotient selects text
	/// 10; otherwise the first quotient, at least 1, is shown with text 9. Example: 7200 gives 120,
	/// 2 and 0, so it shows '2' with text 10. A null target is passed where RequestBlockUser passes
	/// this object.
	/// </summary>
	public void SetChatBlockMessage()
	{
		if( UserDataManager.UserData.GetUserDataType() != 3 )
		{
			return;
		}

		int remainSeconds = UserDataManager.UserData.GetUserDataTypeRemainSeconds();
		if( remainSeconds == 0 )
		{
			return;
		}

		if( FindObjectManager.instance == null )
		{
			return;
		}

		GameObject objectMessageBox = FindObjectManager.instance.GetObject( "MessageBox" );
		if( objectMessageBox == null )
		{
			return;
		}

		int second = remainSeconds / 60;
		int minute = second / 60;
		int hour = minute / 24;

		if( hour > 0 )
		{
			objectMessageBox.SetActive( true );
			objectMessageBox.SendMessage( "SetMessageBox", new MessageBoxData( hour.ToString() + LocalTextData.GetLocalText( 11 ) + " " + LocalTextData.GetLocalText( 448 ), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );	
		}
		else if( minute > 0 )
		{
			objectMessageBox.SetActive( true );
			objectMessageBox.SendMessage( "SetMessageBox", new MessageBoxData( minute.ToString() + LocalTextData.GetLocalText( 10 ) + " " + LocalTextData.GetLocalText( 448 ), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );	
		}
		else
		{
			objectMessageBox.SetActive( true );
			objectMessageBox.SendMessage( "SetMessageBox", new MessageBoxData( Mathf.Max( 1, second ).ToString() + LocalTextData.GetLocalText( 9 ) + " " + LocalTextData.GetLocalText( 448 ), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );	
		}
	}

	/// <summary>
	/// Checks run in order: no channel, then own mute, then the flood limit, which counts an
	/// attempt only after the first two pass. The sender's line is added locally right after
	/// sending. Guild lines take their index from the normal counter but are filed in the guild
	/// list by type.
	/// </summary>
	public void SendChat( ChannelTabType _tabType, string _text, int _elementType, string _elementCode )
	{
		if( this._channelIndex == 0 )
		{
			return;
		}

		if( IsChatBlockUser() == true )
		{
			return;
		}

		if( IsManyChatSend() == true )
		{
			return;
		}

		JSONObject jsonObject = new JSONObject();
		if( _tabType == ChannelTabType.CTT_NORMAL )
		{
			jsonObject.AddField( "t", ( (int)UDPSendJsonType.USJT_CHAT ).ToString() );
		}
		else if( _tabType == ChannelTabType.CTT_GUILD )
		{
			jsonObject.AddField( "t", ( (int)UDPSendJsonType.USJT_GUILD ).ToString() );
		}
		jsonObject.AddField( "u", UserDataManager.UserData.GetUserIndex().ToString() );
		jsonObject.AddField( "et", _elementType.ToString() );
		jsonObject.AddField( "ec", _elementCode );
		// The packet carries trimmed text, but the local item keeps the untrimmed text.
		jsonObject.AddField( "c", _text.Trim() );

		_sendBasic.SetJson( jsonObject );
		UDPModule.instance.SendToChannelServer( _sendBasic );

		if( _tabType == ChannelTabType.CTT_NORMAL )
		{
			AddChannelItem( new ChannelChatItem( ++this._normalChatIndex, ChannelChatItemType.CCIT_CHAT, UserDataManager.UserData.GetUserIndex(), UserDataManager.UserData.GetID(), _text, _elementType, _elementCode ) );
		}
		else if( _tabType == ChannelTabType.CTT_GUILD )
		{
			AddChannelItem( new ChannelChatItem( ++this._normalChatIndex, ChannelChatItemType.CCIT_GUILD, UserDataManager.UserData.GetUserIndex(), UserDataManager.UserData.GetID(), _text, _elementType, _elementCode ) );
		}
	}

	/// <summary>
	/// Checks the item against ChatInfoData thresholds, may promote the alarm type to a celebration
	/// variant, and builds a nine-field element code separated by '*'. Only then does it send. A
	/// missing alarm text stops the method before anything is sent. The local item is typed
	/// CCIT_ALARM, so AddChannelItem files it in the alarm list.
	/// </summary>
	public void SendAlarm( ElementType _element, int _alarmType, uint _magicCode )
	{
		if( this._channelIndex == 0 )
		{
			return;
		}

		StringBuilder builder = new StringBuilder();
		if( _element == ElementType.ET_CHAR )
		{
			CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex( _magicCode );
			if( charInvenBasic == null )
			{
				GameUtil.Log( "SendAlarm 2 Error" );
				return;
			}

			// Type 4 requires the combination star count. At or above the celebrate count it
			// becomes 12 for the configured character code, and 10 for any other character.
			if( _alarmType == 4 )
			{
				if( charInvenBasic.GetCharBasic()._star < ChatInfoData.Data._chatAlarmCharCombinationStarCount )
				{
					return;
				}

				// 6암 영웅의 엘리코니아 초월
				if( charInvenBasic.GetCharBasic()._star >= ChatInfoData.Data._chatAlarmCelebrateCombinationStarCount )
				{
					if( charInvenBasic.GetCharBasic()._code == ChatInfoData.Data._sixDarkStarCharCombinationCode )
					{
						_alarmType = 12;
					}
					else
					{
						_alarmType = 10;
					}
				}
			}
			else if( _alarmType == 3 )
			{
				// Type 3 becomes 11 when the character's group matches the configured group code.
				if( charInvenBasic.GetCharBasic()._star < ChatInfoData.Data._chatAlarmCharStarCount )
				{
					return;
				}

				// 6암 영웅 획득
				if( charInvenBasic.GetCharBasic()._groupCode == ChatInfoData.Data._sixDarkCharGroupCode )
				{
					_alarmType = 11;
				}
			}
			else if( _alarmType == 15 )
			{
				if( charInvenBasic.GetCharBasic()._star < ChatInfoData.Data._chatAlarmCharSynthesisStarCount )
				{
					return;
				}
			}
			else
			{
				if( charInvenBasic.GetCharBasic()._star < ChatInfoData.Data._chatAlarmCharStarCount )
				{
					return;
				}
			}

			// Nine fields: code, level, skill level, two slots, costume, and the full codes of
			// three soul items. Other elements pad their single code with eight zeros to reach the
			// same field count.
			builder.Append( charInvenBasic.GetCode() ).Append( "*" ).Append( charInvenBasic.GetLevel() ).Append( "*" ).Append( charInvenBasic.GetSkillLevel() );
			builder.Append( "*" ).Append( charInvenBasic.GetSlot1() ).Append( "*" ).Append( charInvenBasic.GetSlot2() ).Append( "*" ).Append( charInvenBasic.GetCostumeCode() ).Append( "*" );
			builder.Append( charInvenBasic.GetSoulItem1().GetFullCode() ).Append( "*" ).Append( charInvenBasic.GetSoulItem2().GetFullCode() ).Append( "*" ).Append( charInvenBasic.GetSoulItem3().GetFullCode() );
		}
		else if( _element == ElementType.ET_EQUIP )
		{
			EquipmentBasic equipmentBasic = EquipmentInfoData.GetEquipmentByCode( (int)_magicCode );
			if( equipmentBasic == null )
			{
				GameUtil.Log( "SendAlarm 3 Error" );
				return;
			}

			if( _alarmType == 7 )
			{
				if( equipmentBasic._mainBasic.GetAlarmGrade() < ChatInfoData.Data._chatAlarmRuneStarCount )
				{
					return;
				}
				if( equipmentBasic._subBasic._powerGrade < ChatInfoData.Data._chatAlarmRuneGrowCount )
				{
					return;
				}
			}
			else if( _alarmType == 13 || _alarmType == 14 )
			{
				if( equipmentBasic._mainBasic._star < ChatInfoData.Data._chatAlarmCelebrateRuneStar )
				{
					return;
				}
				if( equipmentBasic._mainBasic._basicGrade < ChatInfoData.Data._chatAlarmCelebrateRuneBasicGrade )
				{
					return;
				}
			}
            // 룬 성장시 전체 공지
			else if(_alarmType == 20)
			{
                if (equipmentBasic._mainBasic._star < ChatInfoData.Data._chatAlarmGrowthupRuneStar)
                {
                    return;
                }
                if (equipmentBasic._mainBasic._basicGrade < ChatInfoData.Data._chatAlarmGrowthupRuneBasicGrade)
                {
                    return;
                }
            }

            builder.Append( _magicCode ).Append( "*0*0*0*0*0*0*0*0" );
		}
		else if( _element == ElementType.ET_SOUL_ITEM )
		{
			// The soul item code is the magic code without its last two digits; for example, 12345
			// gives 123.
			int soulItemCode = (int)_magicCode / 100;
			SoulItemBasic soulItemBasic = SoulItemInfoData.GetSoulItemBasicByCode( soulItemCode );
			if( soulItemBasic == null )
			{
				GameUtil.Log( "SendAlarm 5 Error" );
				return;
			}

			// SoulItem Alarm
			if( _alarmType == 16 )
			{
				// Types 16, 17 and 19 compare the character group code against the star-count
				// thresholds; type 17 becomes 18 for the configured group.
				if( soulItemBasic.GetCharGroupCode() < ChatInfoData.Data._chatAlarmSoulItemStarCount )
				{
					return;
				}
			}
			else if( _alarmType == 17 )
			{
				if( soulItemBasic.GetCharGroupCode() < ChatInfoData.Data._chatAlarmCelebrateSoulItemStarCount )
				{
					return;
				}

				// 6암 영웅 획득
				if( soulItemBasic.GetCharGroupCode() == ChatInfoData.Data._sixDarkCharGroupCode )
				{
					_alarmType = 18;
				}
			}
			else if( _alarmType == 19 )
			{
				if( soulItemBasic.GetCharGroupCode() < ChatInfoData.Data._chatAlarmCelebrateSoulItemStarCount )
				{
					return;
				}
			}

			builder.Append( _magicCode ).Append( "*0*0*0*0*0*0*0*0" );
		}
		else if( _element == ElementType.ET_EX_DEVIL_CASTLE_SCORE )
		{
			builder.Append( _magicCode ).Append( "*0*0*0*0*0*0*0*0" );
		}
		else
		{
			GameUtil.Log( "SendAlarm 4 Error" );
			return;
		}

		string alarmText = ChatInfoData.GetAlarmText( _alarmType );
		if( string.IsNullOrEmpty( alarmText ) == true )
		{
			GameUtil.Log( "SendAlarm 1 Error" );
			return;
		}

		JSONObject jsonObject = new JSONObject();
		jsonObject.AddField( "t", ( (int)UDPSendJsonType.USJT_ALARM ).ToString() );
		jsonObject.AddField( "u", UserDataManager.UserData.GetUserIndex().ToString() );
		jsonObject.AddField( "et", ( (byte)_element ).ToString() );
		jsonObject.AddField( "ec", builder.ToString() );
		jsonObject.AddField( "at", _alarmType.ToString() );

		_sendBasic.SetJson( jsonObject );
		UDPModule.instance.SendToChannelServer( _sendBasic );

		ChannelChatItem channelChatItem = new ChannelChatItem( ++this._normalChatIndex, ChannelChatItemType.CCIT_ALARM, UserDataManager.UserData.GetUserIndex(), UserDataManager.UserData.GetID(), alarmText, (byte)_element, builder.ToString() );
		channelChatItem.SetChatAlarmType( _alarmType );
		AddChannelItem( channelChatItem );
	}

	/// <summary>
	/// Only CCIT_ADVERTISE is accepted. The local copy goes to the alarm list by type, the same as
	/// received advertisements.
	/// </summary>
	public void SendPartyAdvertise( ChannelChatItemType _chatItemType, string _userMessage, string _elementCode )
	{
		if( this._channelIndex == 0 )
		{
			return;
		}

		if( _chatItemType != ChannelChatItemType.CCIT_ADVERTISE )
		{
			GameUtil.Log( "SendPartyMessage 1 Error" );
			return;
		}

		JSONObject jsonObject = new JSONObject();
		jsonObject.AddField( "t", ( (int)UDPSendJsonType.USJT_PARTY_RAID_ADVERTISE ).ToString() );
		jsonObject.AddField( "u", UserDataManager.UserData.GetUserIndex().ToString() );
		jsonObject.AddField( "et", ( (byte)ElementType.ET_PARTY_ADVERTISE ).ToString() );
		jsonObject.AddField( "ec", _elementCode );
		jsonObject.AddField( "c", _userMessage );

		_sendBasic.SetJson( jsonObject );
		UDPModule.instance.SendToChannelServer( _sendBasic );

		ChannelChatItem channelChatItem = new ChannelChatItem( ++this._normalChatIndex, _chatItemType, UserDataManager.UserData.GetUserIndex(), UserDataManager.UserData.GetID(), _userMessage, (byte)ElementType.ET_PARTY_ADVERTISE, _elementCode );
		AddChannelItem( channelChatItem );
	}

	/// <summary>
	/// Sends a relay to one target user. 'st' carries the relay type and 's' carries the payload
	/// that the receiver's RelayRecvProcess parses.
	/// </summary>
	public void SendRelay( ChannelRelayType _relayType, uint _targetIndex, string _strMessage = "" )
	{
		if( this._channelIndex == 0 )
		{
			return;
		}

		JSONObject jsonObject = new JSONObject();
		jsonObject.AddField( "t", ( (int)UDPSendJsonType.USJT_RELAY ).ToString() );
		jsonObject.AddField( "u", UserDataManager.UserData.GetUserIndex().ToString() );
		jsonObject.AddField( "tu", _targetIndex.ToString() );
		jsonObject.AddField( "st", ( (int)_relayType ).ToString() );
		jsonObject.AddField( "s", _strMessage );

		_sendBasic.SetJson( jsonObject );
		UDPModule.instance.SendToChannelServer( _sendBasic );
	}

	/// <summary>
	/// Switching the window off and on runs its disable and enable handling before the link data
	/// arrives by SendMessage. SetLinkItemByCharacter, SetLinkItemByEquipment and
	/// SetLinkItemBySoulItem do the same.
	/// </summary>
	public void SetLinkItemByPartyRaidAdvertise( PartyInvenBasic _partyInvenBasic )
	{
		GameObject objectChannelWindow = GetChannelWindow();
		if( objectChannelWindow != null )
		{
			objectChannelWindow.SetActive( false );
			objectChannelWindow.SetActive( true );
			objectChannelWindow.SendMessage( "SetLinkItemByPartyRaidAdvertise", _partyInvenBasic );
		}
	}

	public void SetLinkItemByPartyRaidInvite( PartyInvenBasic _partyInvenBasic, uint _targetIndex )
	{
		// 링크 메시지 길이 맞추기
		StringBuilder builder = new StringBuilder();
		// Produces the ID and '@', followed by nine fields separated by '*'. The sender's user
		// index is the fifth field, which matches the index-4 read in RelayRecvProcess.
		builder.Append( UserDataManager.UserData.GetID() ).Append( "@" ).Append( _partyInvenBasic.Index ).Append( "*" ).Append( (int)PartyRaidType.PRT_AFTER ).Append( "*" ).Append( _partyInvenBasic.PartyNameCode ).Append( "*" ).Append( 2927 ).Append( "*" ).Append( UserDataManager.UserData.GetUserIndex() ).Append( "*0*0*0*0" );
		SendRelay( ChannelRelayType.CRT_PARTY_INVITE, _targetIndex, builder.ToString() );

		if( FindObjectManager.instance != null )
		{
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 6691 ), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
		}
	}

	public void SetLinkItemByArenaMatchInvite( uint _targetIndex )
	{
		// 링크 메시지 길이 맞추기
		StringBuilder builder = new StringBuilder();
		// The sender's user index comes first, then eight zeros, so the receiver finds nine fields
		// and reads the inviter from field 0.
		builder.Append( UserDataManager.UserData.GetID() ).Append( "@" ).Append( UserDataManager.UserData.GetUserIndex() ).Append( "*0*0*0*0*0*0*0*0" );
		SendRelay( ChannelRelayType.CRT_ARENA_INVITE, _targetIndex, builder.ToString() );
	}

	public void SetLinkItemByCharacter( BattleCharData _battleCharData )
	{
		GameObject objectChannelWindow = GetChannelWindow();
		if( objectChannelWindow != null )
		{
			objectChannelWindow.SetActive( false );
			objectChannelWindow.SetActive( true );
			objectChannelWindow.SendMessage( "SetLinkItemByCharacter", _battleCharData );
		}
	}

	public void SetLinkItemByEquipment( EquipmentExtendsData _equipmentExtendsData )
	{
		GameObject objectChannelWindow = GetChannelWindow();
		if( objectChannelWindow != null )
		{
			objectChannelWindow.SetActive( false );
			objectChannelWindow.SetActive( true );
			objectChannelWindow.SendMessage( "SetLinkItemByEquipment", _equipmentExtendsData );
		}
	}

	public void SetLinkItemBySoulItem( SoulItemExtendsData _soulItemExtendData )
	{
		GameObject objectChannelWindow = GetChannelWindow();
		if( objectChannelWindow != null )
		{
			objectChannelWindow.SetActive( false );
			objectChannelWindow.SetActive( true );
			objectChannelWindow.SendMessage( "SetLinkItemBySoulItem", _soulItemExtendData );
		}
	}

	/// <summary>
	/// At each interval, sends the prebuilt ping when the socket is alive; otherwise it recreates
	/// the socket and reconnects to the stored address. Multiplying by Time.timeScale offsets the
	/// scaled clock of WaitForSeconds, so the interval stays near the configured real seconds while
	/// timeScale is positive. An interval is skipped when there is no channel, the level is below
	/// LV_GAME_READY, or the newbie state is not CLEAR.
	/// </summary>
	IEnumerator ServerPingPong()
	{
		while( true )
		{
			yield return new WaitForSeconds( ChatInfoData.Data._chatServerPingSeconds * Time.timeScale );
			if( GetChannelIndex() == 0 )
			{
				continue;
			}

			if( AppMonitor.instance.GetCurrentLevel() < (int)LevelScene.LV_GAME_READY )
			{
				continue;
			}

			if( UserDataManager.UserData.GetNewbieState() != (int)NewbyCheck.TYPE.CLEAR )
			{
				continue;
			}

			if( UDPModule.instance.IsLiveSocket() == true )
			{
				UDPModule.instance.SendToChannelServer( _sendPingBasic );
			}
			else
			{
				UDPModule.instance.CreateSocket();
				UDPModule.instance.ConnectChannelServer( _channelIP, _channelPort );
			}
		}
	}

	/// <summary>
	/// Maps a tab to its list; any value other than normal, guild or in-game alarm gets the alarm
	/// list.
	/// </summary>
	public List<ChannelChatItem> GetChatList( int _channelTabType )
	{
		if( _channelTabType == (int)ChannelTabType.CTT_NORMAL )
		{
			return _channelNormalChatList;
		}
		else if( _channelTabType == (int)ChannelTabType.CTT_GUILD )
		{
			return _channelGuildChatList;
		}
		else if( _channelTabType == (int)ChannelTabType.CTT_INGAME_ALARM )
		{
			return _channelInGameAlarmChatList;
		}

		return _channelAlramChatList;
	}

	/// <summary>
	/// Routes an item type to its list. A type not listed here gives null, and AddChannelItem then
	/// stores nothing but still refreshes the UI.
	/// </summary>
	public List<ChannelChatItem> GetChannelItemByChatItemType( ChannelChatItemType _itemType )
	{
		switch( _itemType )
		{
		case ChannelChatItemType.CCIT_ALARM:
		case ChannelChatItemType.CCIT_ADVERTISE:
			return _channelAlramChatList;

		case ChannelChatItemType.CCIT_NOTI:
		case ChannelChatItemType.CCIT_CHAT:
		case ChannelChatItemType.CCIT_INVITE:
			return _channelNormalChatList;

		case ChannelChatItemType.CCIT_GUILD:
			return _channelGuildChatList;

		case ChannelChatItemType.CCIT_INGAME_ALARM:
			return _channelInGameAlarmChatList;
		}

		return null;
	}

	/// <summary>
	/// In-game alarms use the event's magic code as their chat index rather than a counter value.
	/// </summary>
	public void AddInGameAlarm( EventAlarmBasic _basic )
	{
		AddChannelItem( new ChannelChatItem( _basic._magicCode, ChannelChatItemType.CCIT_INGAME_ALARM, 0, string.Empty, _basic._text ) );
	}

	public void ClearInGameAlarmNew()
	{
		for( int i=0, count=_channelInGameAlarmChatList.Count; i<count; ++i )
		{
			_channelInGameAlarmChatList[ i ].SetInGameAlarmNew( false );
		}
	}

	public bool IsInGameAlarmNew()
	{
		for( int i=0, count=_channelInGameAlarmChatList.Count; i<count; ++i )
		{
			if( _channelInGameAlarmChatList[ i ].IsInGameAlarmNew() == true )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Single entry point for every list change. Items that report IsException are dropped and null
	/// is returned. Other items are appended and the list is trimmed; then an active channel window
	/// is told to redraw and, unless updates are paused, the channel button shows the item.
	/// </summary>
	public ChannelChatItem AddChannelItem( ChannelChatItem _item )
	{
		if( _item.IsException() == true )
		{
			return null;
		}

		List<ChannelChatItem> itemList = GetChannelItemByChatItemType( _item.GetChatType() );
		if( itemList != null )
		{
			itemList.Add( _item );
		}

		RemoveChatList( _item.GetChatType() );

		// Update Change Chat Window
		GameObject objectChannelWindow = GetChannelWindow();
		if( objectChannelWindow != null )
		{
			if( objectChannelWindow.activeInHierarchy == true )
			{
				objectChannelWindow.SendMessage( "UpdateChannelChat" );
			}

			if( _channelButtonUpdate == true )
			{
				ShowChannelButton( _item );
			}
		}

		return _item;
	}
	
	/// <summary>
	/// Skips in-game alarms and the user's own alarms; the button appears only where
	/// IsChannelButtonShow allows it.
	/// </summary>
	private void ShowChannelButton( ChannelChatItem _item )
	{
		GameObject objectChannelButton = GetChannelButton();
		if( objectChannelButton != null )
		{
			if( _item.GetChatType() == ChannelChatItemType.CCIT_INGAME_ALARM )
			{
				return;
			}

			if( _item.GetChatType() == ChannelChatItemType.CCIT_ALARM && _item.GetUserIndex() == UserDataManager.UserData.GetUserIndex() )
			{
				return;
			}

			if( IsChannelButtonShow() == true )
			{
				objectChannelButton.SetActive( true );
				objectChannelButton.SendMessage( "SetChannelGridItem", _item );
			}
		}
	}

	private int GetMaxListCount( ChannelChatItemType _type )
	{
		switch( _type )
		{
		case ChannelChatItemType.CCIT_ALARM:
		case ChannelChatItemType.CCIT_ADVERTISE:
			return _maxAlramList;

		case ChannelChatItemType.CCIT_CHAT:
		case ChannelChatItemType.CCIT_NOTI:
		case ChannelChatItemType.CCIT_GUILD:
		case ChannelChatItemType.CCIT_INVITE:
		case ChannelChatItemType.CCIT_INGAME_ALARM:
			return _maxChatList;
		}

		return _maxChatList;
	}

	/// <summary>
	/// Runs after each append. Once the list reaches its cap, it removes the leading run of items
	/// that share the first item's chat index, meaning a message together with the split lines that
	/// CreateSplitItem inserted after it. Example: when the cap of 20 is reached and the first
	/// alarm has two lines, both lines go. i is not advanced because Remove shifts the next item
	/// into slot 0.
	/// </summary>
	private void RemoveChatList( ChannelChatItemType _type )
	{
		List<ChannelChatItem> itemList = null;
		itemList = GetChannelItemByChatItemType( _type );
		if( itemList != null )
		{
			if( itemList.Count < GetMaxListCount( _type ) )
			{
				return;
			}

			int delIndex = itemList[ 0 ].GetChatIndex();
			for( int i=0; i<itemList.Count; )
			{
				if( itemList[ i ].GetChatIndex() == delIndex )
				{
					itemList.Remove( itemList[ i ] );
				}
				else
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Splits long lines to fit the window, using the caller's labels as measuring tools; their
	/// text is overwritten. The first loop skips items already measured, meaning those with a chat
	/// index at or below the tab's split index. For the in-game alarm tab that loop never breaks,
	/// so nothing is resized.
	/// </summary>
	public void ResizeChatList( ChannelTabType _tabType, UILabel _labelID, UILabel _labelLinkItem, UILabel _labelText, int _maxCount, int _maxWidth )
	{
		List<ChannelChatItem> itemList = null;
		itemList = GetChatList( (int)_tabType );

		int i = 0;
		for( i=0; i<itemList.Count; ++i )
		{
			if( _tabType == ChannelTabType.CTT_NORMAL )
			{
				if( itemList[ i ].GetChatIndex() > _normalChatSplitIndex )
				{
					break;
				}
			}
			else if( _tabType == ChannelTabType.CTT_GUILD )
			{
				if( itemList[ i ].GetChatIndex() > _guildChatSplitIndex )
				{
					break;
				}
			}
			else if( _tabType == ChannelTabType.CTT_INGAME_ALARM )
			{
				continue;
			}
			else
			{
				if( itemList[ i ].GetChatIndex() > _alramChatSplitIndex )
				{
					break;
				}
			}
		}

		// Each remaining item moves the split index forward and then passes three checks: a
		// character count within _maxCount, a total label width within _maxWidth, and a text width
		// within the space left by the ID and the link. Only text that fails all three checks is
		// split.
		for( ; i<itemList.Count; ++i )
		{
			ChannelChatItem item = itemList[ i ];
			if( _tabType == ChannelTabType.CTT_NORMAL )
			{
				_normalChatSplitIndex = item.GetChatIndex();
			}
			else if( _tabType == ChannelTabType.CTT_GUILD )
			{
				_guildChatSplitIndex = item.GetChatIndex();
			}
			else
			{
				_alramChatSplitIndex = item.GetChatIndex();
			}

			if( item.GetChatUserID().Length + item.GetLinkItem().Length + item.GetChatText().Length <= _maxCount )
			{
				continue;
			}
			
			int labelIDWidth = 0;
			if( string.IsNullOrEmpty( item.GetChatUserID() ) == false )
			{
				_labelID.text = item.GetChatUserID();
				_labelID.AssumeNaturalSize();
				labelIDWidth = _labelID.width;
			}

			int labelLinkItemWidth = 0;
			if( string.IsNullOrEmpty( item.GetLinkItem() ) == false )
			{
				_labelLinkItem.text = item.GetLinkItem();
				_labelLinkItem.AssumeNaturalSize();
				labelLinkItemWidth = _labelLinkItem.width;
			}
			
			int labelTextWidth = 0;
			_labelText.text = item.GetChatText();
			_labelText.AssumeNaturalSize();
			labelTextWidth = _labelText.width;
			
			if( labelIDWidth + labelLinkItemWidth + labelTextWidth <= _maxWidth )
			{
				continue;
			}
			
			int splitMaxWidth = _maxWidth - ( labelIDWidth + labelLinkItemWidth );
			if( labelTextWidth <= splitMaxWidth )
			{
				continue;
			}

			// The search starts at half of _maxCount characters and grows the prefix one character
			// at a time until its width reaches the space left; for example, _maxCount 40 starts
			// at 20 characters. The inserted remainder sits at i+1, so the loop measures it next
			// and may split it again.
			int textStartIndex = (int)( _maxCount * 0.5f );
			string text = item.GetChatText();
			for( int j=textStartIndex; j<text.Length; ++j )
			{
				_labelText.text = text.Substring( 0, j );
				_labelText.AssumeNaturalSize();
				if( _labelText.width >= splitMaxWidth )
				{
					CreateSplitItem( itemList, i, text, j );
					break;
				}
			}
		}
	}

	/// <summary>
	/// Cuts the item's text to the prefix and inserts the remainder right after it as a split item
	/// with the same chat index, type and user, so RemoveChatList later drops them together.
	/// </summary>
	private void CreateSplitItem( List<ChannelChatItem> _itemList, int _itemIndex, string _text, int _splitSize )
	{
		if( _itemList == null )
		{
			return;
		}

		_itemList[ _itemIndex ].SetChatText( _text.Substring( 0, _splitSize ) );

		ChannelChatItem itemSplit = new ChannelChatItem( _itemList[ _itemIndex ].GetChatIndex(), _itemList[ _itemIndex ].GetChatType(), _itemList[ _itemIndex ].GetUserIndex(), _itemList[ _itemIndex ].GetUserID(), _text.Substring( _splitSize, _text.Length - _splitSize ) );
		itemSplit.SetSplitItem( true );
		_itemList.Insert( _itemIndex + 1, itemSplit );
	}
	
	/// <summary>
	/// Dispatches a received JSON packet by its 't' field. int.Parse and Convert.ToUInt32 throw on
	/// malformed fields. Early returns for arena state, duplicates, missing fields or blocked
	/// senders skip the timestamp update at the end.
	/// </summary>
	public void Request( UDPRequestBasic _requestBasic )
	{
		JSONObject jsonObject = _requestBasic.GetBufferToJson();
		if( jsonObject == null )
		{
			return;
		}

		uint senderUserIndex = 0;
		int packetType = int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "t" ) );
		UDPRequestJsonType json = (UDPRequestJsonType)packetType;
		switch( json )
		{
		case UDPRequestJsonType.URJT_ARENA_STATE:
			{
				return;
			}

		// Ping replies carry optional announcement, hot-deal and package indexes. A reply without
		// both 'b' and 's' is treated as no mute, so RequestBlockUser lifts a chat block.
		case UDPRequestJsonType.URJT_CHAT_PING:
			{
				if( jsonObject.HasField( "ai" ) == true )
				{
					RequestAnnounce( int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "ai" ) ) );
				}
				if( jsonObject.HasField( "hi" ) == true )
				{
					RequestHotDeal( int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "hi" ) ) );
				}
				if( jsonObject.HasField( "hpi" ) == true )
				{
					RequestHotDealPackage( int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "hpi" ) ) );
				}
				if( jsonObject.HasField( "b" ) == true && jsonObject.HasField( "s" ) == true)
				{
					RequestBlockUser( int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "b" ) ), int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "s" ) ) );
				}
				else
				{
					RequestBlockUser( 0, 0 );
				}
				break;
			}

		case UDPRequestJsonType.URJT_CHAT:
			{
				// The duplicate check compares the packet's whole JSON text.
				if( _alreadyNormalChatCheck.IsAlready( jsonObject.ToString() ) == true )
				{
					return;
				}

				if( jsonObject.HasField( "u" ) == false || jsonObject.HasField( "i" ) == false || 
					jsonObject.HasField( "c" ) == false || jsonObject.HasField( "et" ) == false || jsonObject.HasField( "ec" ) == false )
				{
					return;
				}

				// Messages from users in the local block table are dropped before they reach any
				// list.
				senderUserIndex = Convert.ToUInt32( UDPModule.instance.GetJsonToString( jsonObject, "u" ) );
				if( IsChatBlockUser( senderUserIndex ) == true )
				{
					return;
				}

				AddChannelItem( new ChannelChatItem( ++this._normalChatIndex, ChannelChatItemType.CCIT_CHAT, senderUserIndex, UDPModule.instance.GetJsonToString( jsonObject, "i" ), UDPModule.instance.GetJsonToString( jsonObject, "c" ), int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "et" ) ), UDPModule.instance.GetJsonToString( jsonObject, "ec" ) ) );
				break;
			}

		case UDPRequestJsonType.URJT_GUILD:
			{
				if( _alreadyGuildChatCheck.IsAlready( jsonObject.ToString() ) == true )
				{
					return;
				}

				if( jsonObject.HasField( "u" ) == false || jsonObject.HasField( "i" ) == false || 
					jsonObject.HasField( "c" ) == false || jsonObject.HasField( "et" ) == false || jsonObject.HasField( "ec" ) == false )
				{
					return;
				}

				senderUserIndex = Convert.ToUInt32( UDPModule.instance.GetJsonToString( jsonObject, "u" ) );
				if( IsChatBlockUser( senderUserIndex ) == true )
				{
					return;
				}

				AddChannelItem( new ChannelChatItem( ++this._guildChatIndex, ChannelChatItemType.CCIT_GUILD, senderUserIndex, UDPModule.instance.GetJsonToString( jsonObject, "i" ), UDPModule.instance.GetJsonToString( jsonObject, "c" ), int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "et" ) ), UDPModule.instance.GetJsonToString( jsonObject, "ec" ) ) );
				break;
			}

		case UDPRequestJsonType.URJT_ALARM:
			{
				if( _alreadyAlarmChatCheck.IsAlready( jsonObject.ToString() ) == true )
				{
					return;
				}

				if( jsonObject.HasField( "u" ) == false || jsonObject.HasField( "i" ) == false || 
					jsonObject.HasField( "at" ) == false || jsonObject.HasField( "et" ) == false || jsonObject.HasField( "ec" ) == false )
				{
					return;
				}

				// Alarms are not checked against the block table; their text comes from the local
				// alarm table, looked up by the 'at' type.
				int itemType = int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "at" ) );
				string chatText = ChatInfoData.GetAlarmText( itemType );
				ChannelChatItem channelChatItem = new ChannelChatItem( ++this._alramChatIndex, ChannelChatItemType.CCIT_ALARM, uint.Parse( UDPModule.instance.GetJsonToString( jsonObject, "u" ) ), UDPModule.instance.GetJsonToString( jsonObject, "i" ), chatText, int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "et" ) ), UDPModule.instance.GetJsonToString( jsonObject, "ec" ) );
				channelChatItem.SetChatAlarmType( itemType );
				AddChannelItem( channelChatItem );
				break;
			}

		case UDPRequestJsonType.URJT_RELAY:
			{
				if( _alreadyRelayChatCheck.IsAlready( jsonObject.ToString() ) == true )
				{
					return;
				}

				if( jsonObject.HasField( "st" ) == false )
				{
					return;
				}

				RequestRelay( int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "st" ) ), UDPModule.instance.GetJsonToString( jsonObject, "s" ) );
				break;
			}

		case UDPRequestJsonType.URJT_CHANNEL_MOVE:
			{
				break;
			}

		// Uses the normal chat duplicate filter but files the item in the alarm list, numbered
		// from the alarm counter.
		case UDPRequestJsonType.URJT_PARTY_RAID_ADVERTISE:
			{
				if( _alreadyNormalChatCheck.IsAlready( jsonObject.ToString() ) == true )
				{
					return;
				}

				if( jsonObject.HasField( "u" ) == false || jsonObject.HasField( "i" ) == false || 
					jsonObject.HasField( "c" ) == false || jsonObject.HasField( "et" ) == false || jsonObject.HasField( "ec" ) == false )
				{
					return;
				}

				senderUserIndex = Convert.ToUInt32( UDPModule.instance.GetJsonToString( jsonObject, "u" ) );
				if( IsChatBlockUser( senderUserIndex ) == true )
				{
					return;
				}

				AddChannelItem( new ChannelChatItem( ++this._alramChatIndex, ChannelChatItemType.CCIT_ADVERTISE, senderUserIndex, UDPModule.instance.GetJsonToString( jsonObject, "i" ), UDPModule.instance.GetJsonToString( jsonObject, "c" ), int.Parse( UDPModule.instance.GetJsonToString( jsonObject, "et" ) ), UDPModule.instance.GetJsonToString( jsonObject, "ec" ) ) );
				break;
			}
		}

		_requestPacketTicks = System.DateTime.Now.Ticks;
	}

	/// <summary>
	/// Acts only on an index higher than the stored one, so repeated pings with the same index do
	/// nothing. The new index is stored first. An index of 0 clears both announcement texts and
	/// refreshes the UI instead of asking the web server.
	/// </summary>
	private void RequestAnnounce( int _ai )
	{
		if( _ai <= _announceIndex )
		{
			return;
		}

		// Check Not Exist Announce
		this._announceIndex = _ai;
		if( this._announceIndex == 0 )
		{
			this._announceText = string.Empty;
			
			GameObject objectAnnounceWindow = GetAnnounceWindow();
			if( objectAnnounceWindow != null )
			{
				objectAnnounceWindow.SetActive( false );
			}

			this._announceChatText = string.Empty;
			GameObject objectChannelWindow = GetChannelWindow();
			if( objectChannelWindow != null )
			{
				if( objectChannelWindow.activeInHierarchy == true )
				{
					objectChannelWindow.SendMessage( "UpdateAnnounce" );
				}
			}

			return;
		}

		WebServerModule.instance.Request( new AnnounceRequest() );
	}

	private void RequestHotDeal( int _hi )
	{
		HotDealManager.CheckHotDealIndex( (uint)_hi );
	}

	private void RequestHotDealPackage( int _hpi )
	{
		HotDealManager.CheckHotDealPackageIndex( (uint)_hpi );
	}

	/// <summary>
	/// Ignores types at or above CRT_INGAME and keeps at most one pending entry per type. The first
	/// entry of a batch starts RelayRecvProcess, and later entries wait for it.
	/// </summary>
	private void RequestRelay( int _relayType, string _message )
	{
		if( _relayType >= (int)ChannelRelayType.CRT_INGAME )
		{
			return;
		}

		for( int i=0, count=_channelRelayRecvList.Count; i<count; ++i )
		{
			if( _channelRelayRecvList[ i ]._relayType == _relayType )
			{
				return;
			}
		}

		_channelRelayRecvList.Add( new RelayChatData( _relayType, _message ) );
		if( _channelRelayRecvList.Count == 1 )
		{
			StopCoroutine( "RelayRecvProcess" );
			StartCoroutine( "RelayRecvProcess" );
		}
	}

	/// <summary>
	/// After _channelRelayLimitSeconds, handles each collected relay once and then clears the
	/// batch, so a burst of identical relays triggers one web request. Friend refreshes run only at
	/// LV_GAME_READY.
	/// </summary>
	private IEnumerator RelayRecvProcess()
	{
		yield return new WaitForSeconds( ChatInfoData.Data._channelRelayLimitSeconds );

		for( int i=0, count=_channelRelayRecvList.Count; i<count; ++i )
		{
			RelayChatData relayData = _channelRelayRecvList[ i ];
			switch( (ChannelRelayType)relayData._relayType )
			{
			case ChannelRelayType.CRT_GUILD_ENTER:
			case ChannelRelayType.CRT_GUILD_LEAVE:
				{
					WebServerModule.instance.Request( new OwnerGuildInfoRequest() );
					break;
				}
				
			case ChannelRelayType.CRT_FRIEND_AGREE:
				{
					if( AppMonitor.instance.GetCurrentLevel() == (int)LevelScene.LV_GAME_READY )
					{
						WebServerModule.instance.Request( new FriendInvenRequest() );
					}
					break;
				}
				
			case ChannelRelayType.CRT_FRIEND_REQUEST:
				{
					if( AppMonitor.instance.GetCurrentLevel() == (int)LevelScene.LV_GAME_READY )
					{
						WebServerModule.instance.Request( new FriendRequestInvenRequest() );
					}
					break;
				}

			case ChannelRelayType.CRT_THANKS_POINT:
				{
					WebServerModule.instance.Request( new OwnerThanksPointRequest( CompleteOwnerThanksPointRequest ) );
					break;
				}

			case ChannelRelayType.CRT_PARTY_JOIN:
			case ChannelRelayType.CRT_PARTY_LEAVE:
				{
					if( FindObjectManager.instance )
					{
						GameObject tempObject = FindObjectManager.instance.GetObject( "PartyRaidPartyInfoWindow" );
						if( tempObject != null && tempObject.activeInHierarchy == true )
						{
							tempObject.SendMessage( "RefreshMemberInfo" );
						}
					}
					break;
				}
				
			case ChannelRelayType.CRT_PARTY_BAN:
				{
					if( FindObjectManager.instance )
					{
						if( LoadingManager.GetLoadLevel() == 7 )
						{
							GameObject tempObject = FindObjectManager.instance.GetObject( "BattleReadyExtendWindow" );
							if( tempObject != null && tempObject.activeInHierarchy == true )
							{
								tempObject.SendMessage( "OnBanAlarm" );
							}
						}
						else if( LoadingManager.GetLoadLevel() == 6 )
						{
							GameObject tempObject = FindObjectManager.instance.GetObject( "PartyRaidPartyInfoWindow" );
							if( tempObject != null && tempObject.activeInHierarchy == true )
							{
								tempObject.SendMessage( "OnBanAlarm" );
							}
						}
					}
					break;
				}
				
			case ChannelRelayType.CRT_PARTY_INVITE:
				{
					RelayChatData relayChatData = _channelRelayRecvList[ i ];
					// Expects the ID, '@' and nine fields, as built by
					// SetLinkItemByPartyRaidInvite. Any other shape hits continue, which moves on
					// to the next entry.
					string[] splitMessage = relayChatData._message.Split( new char[]{ '@' } );
					if( splitMessage.Length != 2 )
					{
						continue;
					}

					string[] splitMessagePartyAdvertise = splitMessage[ 1 ].Split( new char[]{ '*' } );
					if( splitMessagePartyAdvertise.Length != 9 )
					{
						continue;
					}

					AddChannelItem( new ChannelChatItem( ++this._normalChatIndex, ChannelChatItemType.CCIT_INVITE, Convert.ToUInt32( splitMessagePartyAdvertise[ 4 ] ), splitMessage[ 0 ], LocalTextData.GetLocalText( 6573 ), (int)ElementType.ET_PARTY_ADVERTISE, splitMessage[ 1 ] ) );
					break;
				}

				
			case ChannelRelayType.CRT_ARENA_INVITE:
				{
					RelayChatData relayChatData = _channelRelayRecvList[ i ];
					// Applies the same shape check. Here the inviter index is field 0, and at load
					// level 6 a lobby alarm is also queued.
					string[] splitMessage = relayChatData._message.Split( new char[]{ '@' } );
					if( splitMessage.Length != 2 )
					{
						continue;
					}

					string[] splitMessagePartyAdvertise = splitMessage[ 1 ].Split( new char[]{ '*' } );
					if( splitMessagePartyAdvertise.Length != 9 )
					{
						continue;
					}
					uint inviteUser = Convert.ToUInt32( splitMessagePartyAdvertise[ 0 ] );
					AddChannelItem( new ChannelChatItem( ++this._normalChatIndex, ChannelChatItemType.CCIT_INVITE, inviteUser, splitMessage[ 0 ], LocalTextData.GetLocalText( 1867 ), (int)ElementType.ET_ARENA_INVITE, splitMessage[ 1 ] ) );
					
					if (LoadingManager.GetLoadLevel() == 6) {
						EventAlarmManager.InsertLobbyEventAlarmItem( new LobbyEventAlarmBasic( LobbyEventAlarmType.LEAT_ARENA_FRIENDLY_MATCH, inviteUser, LocalTextData.GetLocalText( 1873 ).Replace("@",splitMessage[0]), splitMessage[0]  ));
					}

					break;
				}
			}
		}

		_channelRelayRecvList.Clear();
	}

	/// <summary>
	/// Applies the mute state carried by a ping reply.
	/// </summary>
	private void RequestBlockUser( int _blockType, int _remainSeconds )
	{
		// 해제된 경우
		if( _blockType == 0 )
		{
			if( UserDataManager.UserData.GetUserDataType() == (int)UserDataBlockType.UDBT_BLOCK_CHAT )
			{
				UserDataManager.UserData.SetUserDataType( (int)UserDataBlockType.UDBT_NONE );
				UserDataManager.UserData.SetUserDataTypeRemainSeconds( 0 );
			}
			return;
		}

		// 서버로부터 소켓으로 패킷 받아도 초기화만 되어야 한다.
		if( UserDataManager.UserData.GetUserDataType() == _blockType )
		{
			UserDataManager.UserData.SetUserDataTypeRemainSeconds( _remainSeconds );
			return;
		}

		// A new block type is stored with its seconds; with zero seconds, only a log entry is
		// written. A stop block shows its duration with this object as the message box target, and
		// OnMsgOk quits if the stop block is still set. A chat block reuses SetChatBlockMessage.
		UserDataManager.UserData.SetUserDataType( _blockType );
		UserDataManager.UserData.SetUserDataTypeRemainSeconds( _remainSeconds );

		if( UserDataManager.UserData.GetUserDataTypeRemainSeconds() == 0 )
		{
			GameUtil.Log( "RequestBlockUser : " + _blockType + " - " + _remainSeconds );
			return;
		}

		if( UserDataManager.UserData.GetUserDataType() == (int)UserDataBlockType.UDBT_STOP )
		{
			if( FindObjectManager.instance == null )
			{
				return;
			}

			GameObject objectMessageBox = FindObjectManager.instance.GetObject( "MessageBox" );
			if( objectMessageBox == null )
			{
				return;
			}

			// Uses the same division by 60, 60 and 24 as SetChatBlockMessage, with text 447.
			int remainSeconds = UserDataManager.UserData.GetUserDataTypeRemainSeconds();
			int second = remainSeconds / 60;
			int minute = second / 60;
			int hour = minute / 24;

			if( hour > 0 )
			{
				objectMessageBox.SetActive( true );
				objectMessageBox.SendMessage( "SetMessageBox", new MessageBoxData( hour.ToString() + LocalTextData.GetLocalText( 11 ) + " " + LocalTextData.GetLocalText( 447 ), gameObject, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );	
			}
			else if( minute > 0 )
			{
				objectMessageBox.SetActive( true );
				objectMessageBox.SendMessage( "SetMessageBox", new MessageBoxData( minute.ToString() + LocalTextData.GetLocalText( 10 ) + " " + LocalTextData.GetLocalText( 447 ), gameObject, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );	
			}
			else
			{
				objectMessageBox.SetActive( true );
				objectMessageBox.SendMessage( "SetMessageBox", new MessageBoxData( Mathf.Max( 1, second ).ToString() + LocalTextData.GetLocalText( 9 ) + " " + LocalTextData.GetLocalText( 447 ), gameObject, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );	
			}
		}
		else if( UserDataManager.UserData.GetUserDataType() == (int)UserDataBlockType.UDBT_BLOCK_CHAT )
		{
			SetChatBlockMessage();
		}
	}

	/// <summary>
	/// Callback for the thanks-point request. It adds notice 1541 with an index from the alarm
	/// counter, and the notice is filed in the normal list because of its CCIT_NOTI type.
	/// </summary>
	private void CompleteOwnerThanksPointRequest()
	{
		AddChannelItem( new ChannelChatItem( ++this._alramChatIndex, ChannelChatItemType.CCIT_NOTI, 0, string.Empty, LocalTextData.GetLocalText( 1541 ), 0, string.Empty ) );
	}

	private void OnMsgOk()
	{
		if( UserDataManager.UserData.GetUserDataType() == (int)UserDataBlockType.UDBT_STOP )
		{
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Restarting replaces any pause already running, so the duration counts from this call.
	/// </summary>
	public void OnChannelButtonUpdateOff( float _chatOffTime )
	{
		StopCoroutine( "ChatOffProcess" );
		StartCoroutine( "ChatOffProcess", _chatOffTime );
	}
	
	/// <summary>
	/// Pauses channel button updates for the given seconds of real time, so Time.timeScale does not
	/// stretch the pause. The flag turns back on when the time has passed or on the next scene
	/// load.
	/// </summary>
	IEnumerator ChatOffProcess( float _chatOffTime )
	{
		_channelButtonUpdate = false;

		float currentChatOffTime = 0.0f;
		float realTime = Time.realtimeSinceStartup;

		while( true )
		{
			currentChatOffTime += Time.realtimeSinceStartup - realTime;
			realTime = Time.realtimeSinceStartup;
			if( currentChatOffTime > _chatOffTime )
			{
				_channelButtonUpdate = true;
				break;
			}

			yield return null;
		}
	}
}
