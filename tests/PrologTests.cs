using System;
using System.Linq;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// A new player's start (the "newPlayer" replies: newbie state 6) plays the prologue in scene 5 to the
/// lobby (its nickname screen refuses an empty name with a box that says so, and takes the name typed); the
/// lobby's tutorial button opens its window.
/// </summary>
public class PrologTests
{
	[Fact]
	public void NewPlayerPlaysPrologueToLobbyAndServerIsTold()
	{
		string _persistent = Path.Combine(Path.GetTempPath(), "game-job-" + Guid.NewGuid().ToString("N"));
		using (Program.Session _session = Program.Start(_persistent, 0f, "newPlayer"))
		{
			// The start's own taps up to the nickname screen; there OK with the name left empty.
			CreateNickName _nickName = null;
			LobbyStart.RunUntil(() => (_nickName = ShownNickName()) != null || Player.Step() && false, 120f);
			_nickName.OnOK();
			UILabel _ment = _nickName._objectMsgBox.GetComponent<MessageBox>()._labelMent;
			LobbyStart.RunUntil(() => _nickName._objectMsgBox.activeInHierarchy && _ment.text.Length > 0);
			Assert.DoesNotContain("LocalText None", _ment.text);
			Assert.Contains("nickname", _ment.text);
			Assert.Empty(_session.Requests("joinUser"));

			// The player types his name and taps OK (the start's taps then confirm it); the lobby shows the name he typed.
			_nickName._inputScript.value = "Ayla";
			_nickName.OnOK();
			LobbyStart.RunUntil(() => Player.Step(), 120f);
			EngineHost.RunUntil(() => EngineHost.isQuitRequested, 3f);
			Assert.Contains("\"user_id\":\"Ayla\"", Assert.Single(_session.Requests("joinUser")));
			Assert.Equal("Ayla", UserDataManager.UserData.GetID());
			Assert.Equal((int)NewbieState.NS_CLEAR, UserDataManager.UserData.GetNewbieState());
			MyInfoUserData _myInfo = LobbyStart.Find<MyInfoUserData>();
			LobbyStart.RunUntil(() => _myInfo._labelUserID.text != string.Empty);
			Assert.Equal("Ayla", _myInfo._labelUserID.text);

			LobbyStart.Find<TutorialPopButton>().OnClickTutorialButton();
			TutorialManagerModal _window = FindObjectManager.instance.GetObject("TutorialWindow - Modal").GetComponent<TutorialManagerModal>();
			LobbyStart.RunUntil(() => _window._objectPanel.GetComponent<UIPanel>().alpha >= 1f);
			Assert.True(_window.gameObject.activeInHierarchy);
			Assert.Equal((int)TutorialNumber.Lobby, _window.GetGroupIndex());
		}
	}

	[Fact]
	public void PrologueStartsAtTheStepItsStateNames()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			Assert.Equal(0, StartStep((int)NewbieState.NS_MAIN_PROLOUGE)._step);
			Assert.Equal((int)StepType.ST_DUNGEON_PROLOUGE, StartStep((int)NewbieState.NS_DUNGEON_PROLOUGE)._type);
			Assert.Equal((int)StepType.ST_LV_UP, StartStep(0)._type);
		}
	}

	/// <summary>The prologue's nickname screen once it shows (else null).</summary>
	static CreateNickName ShownNickName()
	{
		PrologStepManager _prolog = UnityEngine.Object.FindObjectOfType<PrologStepManager>();
		return _prolog != null && _prolog._objectCreateNickName.activeInHierarchy ? _prolog._objectCreateNickName.GetComponent<CreateNickName>() : null;
	}

	/// <summary>The step the prologue starts at for that newbie state (as the scene's load reads it).</summary>
	static PrologSetBasic StartStep(int _newbieState)
	{
		UserDataManager.UserData.SetNewbieState(_newbieState);
		PrologSetData.ReGameInit();
		PrologSetBasic _step = PrologSetData.GetCurrentStep();
		Assert.NotNull(_step);
		return _step;
	}

	/// <summary>
	/// The lobby's tutorial window lists its group's lessons; a lesson's tap plays it (the guide's name and text, the
	/// player's name in it), its steps go on by taps (the text shown whole, then the next step), and at its end the window
	/// shows again, the lesson marked seen.
	/// </summary>
	[Fact]
	public void ATutorialLessonIsReplayedFromTheTutorialWindow()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.Find<TutorialPopButton>().OnClickTutorialButton();
			TutorialManagerModal _window = FindObjectManager.instance.GetObject("TutorialWindow - Modal").GetComponent<TutorialManagerModal>();
			TutorialGridListItem _row = null;
			LobbyStart.RunUntil(() => (_row = _window.GetComponentsInChildren<TutorialGridListItem>().FirstOrDefault(_item => _item._labelTitle.gameObject.activeSelf)) != null);
			Assert.Equal("First steps", _row._labelTitle.text);
			_row.OnClickListItem();
			NewbieTutorialManager _lesson = LobbyStart.Find<NewbieTutorialManager>();
			Assert.False(_window.gameObject.activeSelf);
			Assert.Equal("Guide", _lesson._labelNpcName.text);
			Assert.Equal("Welcome, " + UserDataManager.UserData.GetID() + ".", _lesson._labelScriptText.text);
			_lesson.OnNextStepButton();
			_lesson.OnNextStepButton();
			Assert.False(_lesson.gameObject.activeSelf);
			Assert.True(_window.gameObject.activeSelf);
			Assert.True(UserDataManager.UserData._isTutorial(1));
			Assert.Empty(EngineHost.exceptions);
		}
	}
}
