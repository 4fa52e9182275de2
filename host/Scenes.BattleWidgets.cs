// Scene 7's widgets that the ready screen and the result show beside each mode's own: the posts button (the stage's
// review posts), the hide-interface button's list and restore button, the skill ban list, the buff and skill range
// tooltips (found by name, the lobby's too), the party raid's refresh, the stage tutorial's question button and window,
// the tournament's alarm, and the result's devil castle score row and world boss point icon.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildBattleWidgets(GameObject _gameManager)
		{
			GameObject _uiRoot = s_modals.transform.parent.gameObject;
			GameObject _msgBox = FindObjectManagerObject("MessageBox");
			GameWidgetMain _main = _gameManager.GetComponent<GameManager>()._objectWidgetMain.GetComponent<GameWidgetMain>();
			GameObject _readyWindow = _gameManager.GetComponent<GameReadyManager>()._objectBattleReadyExtendWindow;
			GameObject _resultWindow = _gameManager.GetComponent<GameResultStepManager>()._objectResultWindow;
			ResultReward _reward = _gameManager.GetComponent<GameResultStepManager>()._objectResultResward.GetComponent<ResultReward>();

			// The posts: the ready screen's button (shown between turns) and the result's, each opening the scene's review window.
			ReviewWindowObject(s_modals, _msgBox);
			Add<GameWidgetReviewPostButton>(_main._objectReviewPostButton);
			AddChild<ResultStageReviewPostsButton>(_resultWindow, "ResultStageReviewPostsButton", true);

			// The hide-interface button's list: the widgets move out while it is set; its restore button shows meanwhile.
			UIDisableObjectList _disableList = Add<UIDisableObjectList>(_uiRoot);
			_disableList._objectUnDisableList = AddChild<UIDisableButton>(_uiRoot, "UIDisableButton", false).gameObject;
			Fill(_disableList);
			Add<UIDisableController>(_main.transform.parent.gameObject);

			// The skill ban button (it hides itself where the mode bans nothing) and its widget: the banned buffs' list.
			_main._objectSkillBanButton.SetActive(true);
			SkillBanListWindowButton _banButton = Add<SkillBanListWindowButton>(_main._objectSkillBanButton);
			_banButton._objectSkillBanWidget = Child(_main.gameObject, "SkillBanWidget", false);
			Add<ModalWindow>(_banButton._objectSkillBanWidget);
			PanelList<SkillBanSimpleGrid>(_banButton._objectSkillBanWidget, "SkillBanSimpleGrid", _movement: UIScrollView.Movement.Horizontal);

			SkillTooltips(s_modals);

			// The party raid's refresh on the ready screen's main buttons.
			BattleReadyExtendMainButtons _mainButtons = _readyWindow.GetComponent<BattleReadyExtendWindow>()._objectMainButtons.GetComponent<BattleReadyExtendMainButtons>();
			BattleReadyExtendPartyRaidRefresh _refresh = Add<BattleReadyExtendPartyRaidRefresh>(_mainButtons._objectPartyRaidRefreshButton);
			_refresh._objectBattleReadyExtendWindow = _readyWindow;
			Labels(Fill(_refresh)._objectRefreshButtonText);

			// The stage tutorial's question button on the ready screen, and the tutorial window it opens.
			Add<BattleReadyExtendQuestionButton>(Child(_readyWindow, "QuestionButton", true))._objectNewbiewTuto = NewbieTutorial(_uiRoot);

			// The tournament's alarm: while the player's match is ready, its tap leads back to the lobby's tournament.
			TournamentAlarm(_uiRoot);

			// The devil castle's score row among the result's rewards, whose info opens the score's breakdown.
			DevilCastleResultScoreIcon _score = Part<DevilCastleResultScoreIcon>(_reward._objectDevilCastleScoreIcon);
			Labels(_score._objectScore, _score._objectTotalDamage, _score._objectSpendedTurns, _score._objectRemainHP, _score._objectSpecialTerms);
			DevilCastleBattleResultTooltip _scoreTooltip = Add<DevilCastleBattleResultTooltip>(_score._objectDevilCastleBattleResultTooltip);
			_scoreTooltip._objectSortA = LabelSort(_scoreTooltip.gameObject, "SortA");
			_scoreTooltip._objectSortB = LabelSort(_scoreTooltip.gameObject, "SortB");
			_scoreTooltip._objectSortInfo = LabelSort(_scoreTooltip.gameObject, "SortInfo");
			_scoreTooltip._objectSortScore = LabelSort(_scoreTooltip.gameObject, "SortScore");
			Fill(_scoreTooltip);
			Labels(_scoreTooltip._objectTotalDamage, _scoreTooltip._objectUsedTurns, _scoreTooltip._objectAScore, _scoreTooltip._objectRemainHP, _scoreTooltip._objectTotalHP,
				_scoreTooltip._objectBScore, _scoreTooltip._objectSpecialTermsCount, _scoreTooltip._objectCScore, _scoreTooltip._objectTotalScore);

			// The world boss's point icon among the result's rewards, whose tap opens the battle's point detail window.
			WorldBossResultPointIcon _point = Add<WorldBossResultPointIcon>(_reward._objectWorldBossPointIcon);
			_point._objectWorldBossPointDetailWindow = _main._objectWorldBossWidget.GetComponent<GameWidgetMainWorldBoss>()._obejctWorldBossPointDetailInfoWindow;
			Fill(_point);
			Sprites(_point._objectPointIcon);
			Labels(_point._objectTotalPoint);
		}

		/// <summary>
		/// The buff tooltip ("SkillBuffTooltip": its four buff icons, each tap selecting its entry, their select lines, the
		/// entry's labels and its exception and question windows) and the skill range tooltip ("SkillRangeTooltip": a show
		/// place a SkillTooltipShowPositionType), each found by name and closed by its ModalWindow.
		/// </summary>
		static void SkillTooltips(GameObject _parent)
		{
			SkillBuffTooltip _buff = Add<SkillBuffTooltip>(Found(Child(_parent, "SkillBuffTooltip", false)));
			Add<ModalWindow>(_buff.gameObject);
			for (int i = 0; i < _buff._objectBuffIcon.Length; i++)
			{
				_buff._objectBuffIcon[i] = Child(_buff.gameObject, "BuffIcon" + i, false);
				Add<IconSelectTrigger>(_buff._objectBuffIcon[i]);
				Add<nguiSpriteChanger>(_buff._objectBuffIcon[i])._uiSprite = Add<UISprite>(_buff._objectBuffIcon[i]);
				_buff._objectSelectLine[i] = Child(_buff.gameObject, "SelectLine" + i, false);
			}
			Fill(_buff);
			Add<nguiTextChanger>(_buff._objectExceptionInfoWindow)._uiLabel = Add<UILabel>(_buff._objectExceptionInfoWindow);

			SkillRangeTooltip _range = Add<SkillRangeTooltip>(Found(Child(_parent, "SkillRangeTooltip", false)));
			Add<ModalWindow>(_range.gameObject);
			_range._showPosition = new Vector3[2];
			Fill(_range);
		}
	}
}
