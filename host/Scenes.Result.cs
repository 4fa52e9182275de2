// The battle scene's result window parts: each mode's button list (the campaign's, the rune and growth dungeons',
// the arena's, the devil castle's, the world boss's, the duels' back), the retry's cost box, the arena's re-match
// window, the campaign's stage window (next stage, chapter select) and the battle log window.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// The result window's parts, before the window is filled: its mode lists' buttons (each a tap, UIButton, on the result
		/// window's handler), the scene's cost box, the arena's matching window, the campaign's stage window and the battle log.
		/// </summary>
		static void BuildResultParts(ResultWindow _result, GameObject _uiRoot, GameObject _msgBox, GameObject _currencyBox, GameObject _starter, GameObject _largeTalk)
		{
			GameObject _window = _result.gameObject;
			_result._objectCurrencyUseMessageBox = _currencyBox;

			// The campaign's: after a win next stage and OK, after a loss retry and OK (laid out by their sprites' widths).
			CampaignButtonList _campaign = Add<CampaignButtonList>(Child(_window, "CampaignButtonList", false));
			_campaign._objectButton = new[] { ResultButton(_campaign.gameObject, "NextStage", _result, "OnClickNextStage"),
				ResultButton(_campaign.gameObject, "Ok", _result, "OnClickOk"), ResultButton(_campaign.gameObject, "Retry", _result, "OnClickRetryStage") };
			_result._objectCampaignButtonList = _campaign.gameObject;

			// The rune, growth and event dungeons': OK and retry, shown as the list shows.
			SpecialModeButtonList _special = Add<SpecialModeButtonList>(Child(_window, "SpecialModeButtonList", false));
			_special._objectOk = ResultButton(_special.gameObject, "Ok", _result, "OnClickOk");
			_special._objectRetryButton = ResultButton(_special.gameObject, "Retry", _result, "OnClickRetryStage");
			_result._objectSpecialModeButtonList = _special.gameObject;

			// The arena's OK and re-match, the devil castle's and the world boss's OK and retry, and the duels' back beside their start.
			_result._objectArenaModeButtonList = Child(_window, "ArenaModeButtonList", false);
			ResultButton(_result._objectArenaModeButtonList, "Ok", _result, "OnClickOk").SetActive(true);
			ResultButton(_result._objectArenaModeButtonList, "ReMatch", _result, "OnClickArenaReMatch").SetActive(true);
			_result._objectDevilCastleButtonList = Child(_window, "DevilCastleButtonList", false);
			ResultButton(_result._objectDevilCastleButtonList, "Ok", _result, "OnClickOk").SetActive(true);
			ResultButton(_result._objectDevilCastleButtonList, "Retry", _result, "OnClickRetryStage").SetActive(true);
			_result._objectWorldBossModeButtonList = Child(_window, "WorldBossModeButtonList", false);
			ResultButton(_result._objectWorldBossModeButtonList, "Ok", _result, "OnClickOk").SetActive(true);
			ResultButton(_result._objectWorldBossModeButtonList, "Retry", _result, "OnClickRetryStage").SetActive(true);
			ResultButton(_result._objectDuelModeButtonList, "Back", _result, "OnClickBackButton").SetActive(true);

			// The re-match's matching window, as the lobby's.
			GameObject _matching = Child(_uiRoot, "ArenaMatchingWindow", false);
			Labels(Fill(Add<ArenaMachingWindow>(_matching))._objectState);
			_result._objectArenaMacthingWindow = _matching;

			BuildResultStageWindow(_result, _uiRoot, _msgBox, _starter, _largeTalk);
			BuildBattleLogWindow(_uiRoot);
			Found(NewChapterMessageBoxObject(_uiRoot));
		}

		/// <summary>
		/// "NewChapterMessageBox" (found by name), the box that a campaign win's result steps show for a new chapter, hard chapter
		/// or season (its colours by StageLevelValue: normal, hard, the third level, a new season; its icons by season).
		/// </summary>
		static GameObject NewChapterMessageBoxObject(GameObject _uiRoot)
		{
			GameObject _box = MessageBoxObject<NewChapterMessageBox>(_uiRoot, "NewChapterMessageBox");
			NewChapterMessageBox _script = _box.GetComponent<NewChapterMessageBox>();
			_script._colorEffect = new[] { Color.white, new Color(1f, 0.3f, 0.3f), new Color(0.7f, 0.4f, 1f), new Color(1f, 0.8f, 0.2f) };
			_script._colorLabelTop = _script._colorEffect;
			_script._colorLabelBot = _script._colorEffect;
			_script._iconPath = new[] { "GUI1*icon_season1", "GUI1*icon_season2" };
			Sprites(_script._objectIcon);
			return _box;
		}

		/// <summary>A result button: inactive, its sprite (whose width lays the list out) and its tap on the result window's handler.</summary>
		static GameObject ResultButton(GameObject _list, string _name, ResultWindow _result, string _handler)
		{
			GameObject _button = Child(_list, _name, false);
			Add<UISprite>(_button).width = 160;
			Add<BoxCollider>(_button);
			Add<UIButton>(_button).onClick.Add(new EventDelegate(_result, _handler));
			return _button;
		}

		/// <summary>
		/// The campaign's stage window that the result's next stage and chapter select open, as the lobby's (StageWindow);
		/// its battle button sends the stage to the scene's stage starter.
		/// </summary>
		static void BuildResultStageWindow(ResultWindow _result, GameObject _uiRoot, GameObject _msgBox, GameObject _starter, GameObject _largeTalk)
		{
			GameObject _modal = Child(_uiRoot, "CampaignModal", false);
			CampaignTabWindow _tabs = StageWindow(_modal, _starter, _msgBox, _largeTalk);
			_result._objectChapterModal = _modal;
			_result._objectChapterTabContian = _modal;
			_result._objectChapterTabWindow = _tabs.gameObject;
		}

		/// <summary>
		/// "BattleLogWindow - Modal" (found by name), inactive: the BattleLogTabWindow whose tabs (BattleLogTabButton, one a
		/// BattleLogTabType) select the BattleLogMainContain's page; the contain's team titles (BattleLogContainTeamTitle) and
		/// its BattleLogGridList (with its scroll, GridListScroll, in its scroll panel) of the battle's rows; its ModalWindow
		/// answers its close.
		/// </summary>
		static void BuildBattleLogWindow(GameObject _uiRoot)
		{
			GameObject _window = Found(Child(_uiRoot, "BattleLogWindow - Modal", false));
			Add<ModalWindow>(_window);
			BattleLogTabWindow _tabs = Add<BattleLogTabWindow>(_window);
			BattleLogMainContain _contain = Add<BattleLogMainContain>(Child(_window, "MainContain", true));
			_contain._objectSubTitle = Children(_contain.gameObject, "SubTitle", 4);
			GameObject _list = Child(ScrollPanel(_contain.gameObject, "Panel", UIScrollView.Movement.Vertical), "GridList", true);
			Add<GridListScroll>(_list);
			BattleLogGridList _grid = Add<BattleLogGridList>(_list);
			_grid._objectPanel = _list.transform.parent.gameObject;
			_grid._objectcontain = _contain.gameObject;
			_contain._objectLogGridItemList = Fill(_grid).gameObject;
			_contain._objectGuideWindow = GuideWindow(_uiRoot, null);
			Add<ModalWindow>(_contain._objectGuideWindow);
			Fill(_contain);
			foreach (GameObject _title in new[] { _contain._objectBlueTitle, _contain._objectRedTitle })
			{
				Sprites(Part<BattleLogContainTeamTitle>(_title)._objectCharIcon);
			}
			_tabs._objectButtonList = new GameObject[4];
			for (int i = 0; i < _tabs._objectButtonList.Length; i++)
			{
				BattleLogTabButton _button = AddChild<BattleLogTabButton>(_window, "TabButton" + i, true);
				Add<BoxCollider>(_button.gameObject);
				_button._uniqueIndex = i;
				_button._containObejct = _contain.gameObject;
				_tabs._objectButtonList[i] = _button.gameObject;
			}
		}
	}
}
