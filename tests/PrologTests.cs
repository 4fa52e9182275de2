using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// A new player's start (the "newPlayer" replies: newbie state 6) plays the prologue in scene 5 to the
/// lobby; the lobby's tutorial button opens its window.
/// </summary>
public class PrologTests
{
	[Fact]
	public void NewPlayerPlaysPrologueToLobbyAndServerIsTold()
	{
		string _persistent = Path.Combine(Path.GetTempPath(), "game-job-" + Guid.NewGuid().ToString("N"));
		using (Program.Session s = Program.Start(_persistent, 120f, "newPlayer"))
		{
			Assert.True(s._lobbyReached);
			Assert.Contains("\"user_id\":\"Newbie\"", Assert.Single(s.Requests("joinUser")));
			Assert.Equal("Newbie", UserDataManager.UserData.GetID());
			Assert.Equal((int)NewbieState.NS_CLEAR, UserDataManager.UserData.GetNewbieState());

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
		using (Program.Session s = LobbyStart.Start())
		{
			Assert.Equal(0, StartStep(6)._step);
			Assert.Equal((int)NewbieState.NS_PROLOG, StartStep(7)._type);
			Assert.Equal((int)NewbieState.NS_NICKNAME, StartStep(0)._type);
		}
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
}
