// The prologue scene (5), where the login sends a player whose newbie state is not 5: its step manager
// with the text boxes, the nickname screen and the bonus card window it sends to; and the lobby's
// tutorial window with the button that opens it.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RegisterProlog()
		{
			EngineHost.RegisterScene((int)LevelType.LT_PROLOG, "Prolog", BuildProlog);
		}

		static void BuildProlog()
		{
			AddFindObjectManager();
			AddBlackScene();

			GameObject _root = Root("_prologManager");
			PrologStepManager _manager = Add<PrologStepManager>(_root);
			_manager._objectLogo = Child(_root, "Logo", true);
			_manager._objectNextButton = Child(_root, "NextButton", true);
			_manager._objectMentTextBox = PrologTextBoxObject(_root, "MentTextBox");
			_manager._objectPrologTextBox = PrologTextBoxObject(_root, "PrologTextBox");
			_manager._objectBattleTextBox = AddChild<PrologBattleTextBox>(_root, "BattleTextBox", false).gameObject;

			CreateNickName _nickName = AddChild<CreateNickName>(_root, "CreateNickName", false);
			_nickName._objectPrologManager = _root;
			_nickName._objectMsgBox = MessageBoxObject<MessageBox>(_root, "MsgBox");
			_manager._objectCreateNickName = _nickName.gameObject;

			RandomBoxUseWindow _bonus = AddChild<RandomBoxUseWindow>(_root, "RandomBoxUseWindow", false);
			RandomBoxViewerImages(Fill(Add<RandomBoxViewer>(_bonus._objectTouchCard)));
			_manager._objectRandomBoxUseWindow = _bonus.gameObject;
			Activate(Fill(_manager));
		}

		/// <summary>A text box the step manager shows and sends the step's text to; it reports back with EndText.</summary>
		static GameObject PrologTextBoxObject(GameObject _root, string _name)
		{
			PrologTextBox _box = AddChild<PrologTextBox>(_root, _name, false);
			_box._objectManager = _root;
			return _box.gameObject;
		}

		static partial void BuildLobbyTutorial()
		{
			TutorialWindow();

			TutorialPopButton _button = AddChild<TutorialPopButton>(s_modals.transform.parent.gameObject, "TutorialButton", true);
			_button._groupNum = TutorialNumber.Lobby;
		}
	}
}
