/*
 * Drives WebServerModule.instance against a local server that answers each endpoint with the JSON
 * written for it by Reply, and checks how the module handles result codes, an HTTP failure and a
 * queue of requests. The constructor resets the engine, starts the server and registers a recorder
 * as the only "MessageBox" the finder knows, so error boxes land in a list. Each test pumps frames
 * with EngineHost.RunUntil and asserts on callbacks, recorded messages and the server's request
 * log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// WebServerModule sending the game's own requests to the game server stand-in on a free local port.
/// </summary>
public class WebServerModuleTests : IDisposable
{
	/// <summary>
	/// Takes the message box's place: each MessageBoxData sent to it by name is kept in order, so
	/// an empty list means no error box was shown.
	/// </summary>
	class MessageBoxRecorder : MonoBehaviour
	{
		public List<string> _messages = new List<string>();

		void SetMessageBox(MessageBoxData _data)
		{
			_messages.Add(_data._message);
		}
	}

	readonly TestGameServer _server;
	readonly MessageBoxRecorder _messageBox;

	public WebServerModuleTests()
	{
		TestEngine.Reset();
		LoadingManager.LoadingComplete();
		_server = new TestGameServer();
		_messageBox = new GameObject("MessageBox").AddComponent<MessageBoxRecorder>();
		FindObjectManager _findObjectManager = new GameObject("FindObjectManager").AddComponent<FindObjectManager>();
		// The finder's list holds only the recorder, so a lookup of "MessageBox" reaches it.
		_findObjectManager._objectFindList = new[] { _messageBox.gameObject };
	}

	public void Dispose()
	{
		_server.Dispose();
		LoadingManager.LoadingComplete();
	}

	[Fact]
	public void ReplyReachesTheRequestsParseAndItsCompletionCallback()
	{
		// The four counts differ so the asserts show attack wins (7) and defence losses (2) landed
		// in their own fields.
		_server.Reply("userDuelWinLoseInfo", "{\"result\":0,\"duel_total_attack_win_count\":7,\"duel_total_attack_lose_count\":3,"
			+ "\"duel_total_defence_win_count\":5,\"duel_total_defence_lose_count\":2}");
		bool _isComplete = false;

		WebServerModule.instance.Request(new UserDuelWinLoseInfoRequest(() => _isComplete = true));

		Assert.True(EngineHost.RunUntil(() => _isComplete, 10));
		Assert.Equal(7, DuelModeManager.GetDuelTotalAttackWinCount());
		Assert.Equal(2, DuelModeManager.GetDuelTotalDefenceLoseCount());
		Assert.Empty(_messageBox._messages);
		Assert.Empty(EngineHost.exceptions);
	}

	[Fact]
	public void NegativeResultShowsTheErrorAndNotTheCallback()
	{
		_server.Reply("userDuelWinLoseInfo", "{\"result\":-5}");
		bool _isComplete = false;

		WebServerModule.instance.Request(new UserDuelWinLoseInfoRequest(() => _isComplete = true));

		Assert.True(EngineHost.RunUntil(() => _messageBox._messages.Count > 0, 10));
		Assert.StartsWith("Server Error (-5)", _messageBox._messages[0]);
		Assert.False(_isComplete);
	}

	[Fact]
	public void ResultMinusOneRestartsTheGameAndDropsTheWaitingRequests()
	{
		// The second request's endpoint also has a valid reply, so a single entry in the request
		// log shows that request was dropped rather than failed.
		_server.Reply("userDuelWinLoseInfo", "{\"result\":-1}");
		_server.Reply("globalDate", "{\"result\":0}");
		bool _isRegameLoaded = false;
		EngineHost.RegisterScene((int)LevelType.LT_REGAME, "Regame", () => _isRegameLoaded = true);
		bool _isComplete = false;

		WebServerModule.instance.Request(new UserDuelWinLoseInfoRequest(() => _isComplete = true));
		WebServerModule.instance.Request(new GlobalDateRequest(() => _isComplete = true));

		Assert.True(EngineHost.RunUntil(() => _isRegameLoaded, 10));
		// Five more frames check that the level stays at Regame and no late callback or box
		// follows.
		EngineHost.RunFrames(5);
		Assert.Equal((int)LevelType.LT_REGAME, LoadingManager.GetLoadLevel());
		Assert.False(_isComplete);
		Assert.Empty(_messageBox._messages);
		Assert.Single(_server._standIn._requestLog);
	}

	[Fact]
	public void HttpErrorShowsANetworkErrorWithoutParsing()
	{
		// No reply is written for this endpoint, so the request fails at the HTTP level.
		bool _isComplete = false;

		WebServerModule.instance.Request(new UserDuelWinLoseInfoRequest(() => _isComplete = true));

		Assert.True(EngineHost.RunUntil(() => _messageBox._messages.Count > 0, 10));
		Assert.StartsWith("Server Error (" + WebServerModule.ERROR_NETWORK + ")", _messageBox._messages[0]);
		Assert.False(_isComplete);
	}

	[Fact]
	public void QueuedRequestsGoOneAtATimeInOrderWithIncreasingSeq()
	{
		_server.Reply("userDuelWinLoseInfo", "{\"result\":0,\"duel_total_attack_win_count\":1,\"duel_total_attack_lose_count\":1,"
			+ "\"duel_total_defence_win_count\":1,\"duel_total_defence_lose_count\":1}");
		List<int> _requestsSeenAtCompletion = new List<int>();

		for (int i = 0; i < 3; ++i)
			WebServerModule.instance.Request(new UserDuelWinLoseInfoRequest(() => _requestsSeenAtCompletion.Add(_server._standIn._requestLog.Count)));

		Assert.True(EngineHost.RunUntil(() => _requestsSeenAtCompletion.Count == 3, 10));
		// Each callback records the log length when it runs; 1, 2, 3 shows each request went out
		// only after the one before it completed.
		Assert.Equal(new[] { 1, 2, 3 }, _requestsSeenAtCompletion);
		List<string> _seqs = _server._standIn._requestLog.ConvertAll(_entry => new JSONObject(_entry.Value)["seq"].str);
		Assert.Equal(new[] { "1", "2", "3" }, _seqs);
	}
}
