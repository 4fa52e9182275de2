using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// A job test's start: the host's start, afresh, to the lobby (the server stand-in keeps answering),
/// then the job's taps and frames until what it waits for holds.
/// </summary>
public static class LobbyStart
{
	public static Program.Session Start(string _replyOverlay = null, string _persistent = null)
	{
		_persistent = _persistent ?? Path.Combine(Path.GetTempPath(), "game-job-" + Guid.NewGuid().ToString("N"));
		// Afresh as a new process: the devil castle's top data sync (a ten-minute wall clock that no ReGameInit resets, while
		// it clears the data) starts unsynced, so each test's castle asks for its top data.
		typeof(DevilCastleManager).GetField("_syncTicks", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0L);
		// The party list's refresh cool time (a wall clock that no ReGameInit resets), which a new process starts without: an
		// earlier test's list would keep the party raid's entry from asking for the list and opening the player's party.
		typeof(PartyRaidManager).GetField("_refreshCoolTime", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		// The quest helper's singleton, which an earlier test's lobby (dropped, not destroyed, by the next start) would hold.
		typeof(MainQuestHelper).GetField("s_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		// The settings, which a new process makes at their defaults: an earlier test's (the saving mode's auto switch) would
		// pass into the new player data. They are made afresh once an earlier start has read the locale table they take.
		if (typeof(AppLocaleData).GetField("_appLocaleDataBasicList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) != null)
		{
			typeof(GameSettingManager).GetField("_gameSettingBasic", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new GameSettingBasic());
		}
		// The deck's change flag, which a new process starts clear: an earlier test's changed deck would leave it set until
		// the ready window's next check.
		CharDeckManager.DeckChangeStateInit();
		Program.Session _session = Program.Start(_persistent, 120f, _replyOverlay);
		if (!_session._lobbyReached)
		{
			// The next test's start needs the ports.
			_session.Dispose();
			Assert.Fail("the lobby was not reached");
		}
		return _session;
	}

	/// <summary>The active script of that type in the scene (as a tap finds its button).</summary>
	public static T Find<T>() where T : UnityEngine.Object
	{
		T _found = UnityEngine.Object.FindObjectOfType<T>();
		Assert.NotNull(_found);
		return _found;
	}

	/// <summary>The text of a label that takes its text by SetText.</summary>
	public static string Text(GameObject _label)
	{
		return _label.GetComponent<UILabel>().text;
	}

	/// <summary>The tap on the active icon under _row (a list or a row) that its row gave the unique index _index.</summary>
	public static void TapIcon(Component _row, uint _index)
	{
		FieldInfo _unique = typeof(IconSelectTrigger).GetField("_uniqueIndex", BindingFlags.Instance | BindingFlags.NonPublic);
		IconSelectTrigger _icon = _row.GetComponentsInChildren<IconSelectTrigger>().FirstOrDefault(_i => _i.gameObject.activeInHierarchy && (uint)_unique.GetValue(_i) == _index);
		Assert.NotNull(_icon);
		_icon.OnClick();
	}

	/// <summary>The ready window's character list (its change button's tap) once its rows show.</summary>
	public static BattleReadyExtendCharInven CharList(BattleReadyExtendWindow _ready)
	{
		_ready.OnMainButtonsByCharChangeClick();
		BattleReadyExtendCharInven _list = null;
		RunUntil(() => (_list = UnityEngine.Object.FindObjectOfType<BattleReadyExtendCharInven>()) != null && _list.GetComponentsInChildren<BattleReadyExtendCharIcon>().Length > 0);
		return _list;
	}

	/// <summary>The deck-out button's press, then a touch of the first cell that holds a hero: that hero off the deck.</summary>
	public static void TakeOffFirstHero()
	{
		Find<BattleReadyExtendDeckOutButton>().OnPressButton();
		int _cell = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().FindIndex(_c => _c.GetChar() != null);
		TouchCell(_cell, false);
		TouchCell(_cell, true);
		EngineHost.RunFrames(2);
	}

	/// <summary>The tap on a button once the game has it on (its collider on: ButtonEnable), as a player can tap it.</summary>
	public static void TapWhenOn(GameObject _button)
	{
		RunUntil(() => _button.GetComponent<Collider>().enabled);
		_button.SendMessage("OnClick");
	}

	/// <summary>
	/// The tap on a window's shown tutorial button: the title of the lesson that the tutorial window lists for the button's
	/// group; then the window's close tap.
	/// </summary>
	public static string TutorialLesson(GameObject _button)
	{
		Assert.True(_button.activeInHierarchy);
		_button.GetComponent<TutorialPopButton>().OnClickTutorialButton();
		TutorialManagerModal _window = FindObjectManager.instance.GetObject("TutorialWindow - Modal").GetComponent<TutorialManagerModal>();
		TutorialGridListItem _row = null;
		RunUntil(() => (_row = _window.GetComponentsInChildren<TutorialGridListItem>().FirstOrDefault(_item => _item._labelTitle.gameObject.activeSelf)) != null);
		string _title = _row._labelTitle.text;
		_window.OnClickClose();
		RunUntil(() => !_window.gameObject.activeSelf);
		return _title;
	}

	/// <summary>
	/// The row of the character _index (its icon's tap reports the character's index to the list), then the touch of the
	/// player's grid cell _cell (counted among the cells of places) on the side _team.
	/// </summary>
	public static void PlaceOnCell(Component _list, uint _index, int _cell, TeamType _team = TeamType.TEAM_BLUE)
	{
		TapIcon(_list, _index);
		EngineHost.RunFrames(2);
		TouchCell(_cell, false, _team);
		TouchCell(_cell, true, _team);
		EngineHost.RunFrames(2);
	}

	/// <summary>A press (_ended false) or its release on the grid cell _cell (counted among the cells of places) of the side _team.</summary>
	public static void TouchCell(int _cell, bool _ended, TeamType _team = TeamType.TEAM_BLUE)
	{
		BattleGridTouch _touch = GameObject.Find(_team == TeamType.TEAM_BLUE ? "GridBlue" : "GridRed").GetComponentsInChildren<BattleGridTouch>().Where(_c => _c.GetComponent<BattleGridSelecting>() != null).ElementAt(_cell);
		_touch.SendMessage(_ended ? "OnTouchEnded" : "OnTouchBegan", Vector3.zero);
	}

	/// <summary>The character _index placed on the owner's first free cell; returns the lobby's message box once it shows.</summary>
	public static MessageBox PlaceOnFreeCell(BattleReadyExtendWindow _ready, uint _index)
	{
		int _free = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().FindIndex(_c => _c.GetChar() == null);
		PlaceOnCell(CharList(_ready), _index, _free);
		GameObject _box = FindObjectManager.instance.GetObject("MessageBox");
		RunUntil(() => _box.activeInHierarchy);
		return _box.GetComponent<MessageBox>();
	}

	/// <summary>
	/// Scene 7's ready window once it shows: after its first second (real time: it takes no deck load before),
	/// the auto deck through its tip's OK; then the battle's frames in longer steps (the same turns in fewer
	/// frames; EngineHost.Setup puts frameStep back at the next start).
	/// </summary>
	public static BattleReadyExtendWindow AutoDeckOnReadyScreen()
	{
		RunUntil(() => UnityEngine.Object.FindObjectOfType<BattleReadyExtendWindow>() != null && UnityEngine.Object.FindObjectOfType<BattleReadyExtendWindow>()._objectMainButtons.activeInHierarchy, 30f);
		BattleReadyExtendWindow _ready = Find<BattleReadyExtendWindow>();
		DateTime _opened = DateTime.Now;
		RunUntil(() => (DateTime.Now - _opened).TotalSeconds > _ready._customDeckChangeLimitSeconds);
		_ready.OnAutoDeckBatch();
		EngineHost.RunFrames(2);
		Find<AutoDeckBatchTip>().OnClickOk();
		EngineHost.frameStep = 0.2f;
		return _ready;
	}

	/// <summary>Runs frames until the game has taken the replies to the requests it sent (none waits on the server).</summary>
	public static void UntilAnswered()
	{
		FieldInfo _sending = typeof(WebServerModule).GetField("_isSending", BindingFlags.Instance | BindingFlags.NonPublic);
		RunUntil(() => !(bool)_sending.GetValue(WebServerModule.instance));
	}

	/// <summary>
	/// Runs frames until _condition holds; fails the test once _seconds have passed both on the wall clock and in the
	/// processor time the test's process had (a busy machine gives it less a second, so its frames and the server's
	/// replies get as much work done as a quiet machine's before the wait fails), or four times _seconds on the wall clock
	/// (a wait that runs light frames while nothing comes uses little processor time).
	/// </summary>
	public static void RunUntil(Func<bool> _condition, float _seconds = 10f)
	{
		TimeSpan _processorTime = System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime;
		System.Diagnostics.Stopwatch _watch = System.Diagnostics.Stopwatch.StartNew();
		bool _held = EngineHost.RunUntil(_condition, _seconds);
		while (!_held && _watch.Elapsed.TotalSeconds < 4 * _seconds && (System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime - _processorTime).TotalSeconds < _seconds)
		{
			_held = EngineHost.RunUntil(_condition, 1f);
		}
		Assert.True(_held, "timed out");
	}
}
