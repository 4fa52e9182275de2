// The lobby's parts beside its mode windows: the buff and skill range tooltips (found by name) that the cards' skill
// panels open, the duel windows' shop buttons, the arena's registered characters' help, the tournament's alarm (with
// the tournament window in its shortcut slot) and its bracket's refresh, and the event alarm that shows a friendly
// match invite.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildLobbyWidgets()
		{
			GameObject _uiRoot = s_modals.transform.parent.gameObject;
			SkillTooltips(s_modals);

			// The duel windows' shop buttons: each opens the shop on the duels' honor tab.
			GameObject _shop = s_uiMoveController._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_SHOP_NORMAL];
			DuelShopLink(s_uiMoveController._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_DUEL_MAIN].GetComponent<DuelModeWindow>()._objectShopButton, _shop);
			DuelShopLink(s_uiMoveController._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_NEW_STAR_DUEL_MAIN].GetComponent<NewStarDuelWindow>()._objectShopButton, _shop);

			// The arena window's help button opens its registered characters' help.
			ArenaWindow _arena = s_uiMoveController._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_ARENA].GetComponent<ArenaWindow>();
			Labels(Part<ArenaUsableCharTooltip>(_arena._objectUsableCharTooltip)._objectHelpText);
			GameObject _helpButton = Child(_arena.gameObject, "UsableCharTooltipButton", true);
			Add<BoxCollider>(_helpButton);
			Add<UIButton>(_helpButton).onClick.Add(new EventDelegate(_arena, "OnClickUsableCharTooltip"));

			// The tournament window in its shortcut slot, which the alarm moves to while the player's match is ready (its large
			// and small timers each slide in and count down); the bracket's refresh button asks for its group's matches again (its
			// tap, whose collider its cool time turns off).
			GameObject _tournament = s_uiMoveController.transform.parent.GetComponent<LobbyCreator>()._objectMainWindowList[(int)LobbyWindowType.LWT_ARENA_TOURNAMENT - 1];
			Slot(UIMoveTargetWindowsType.UTWT_ARENA_TOURNAMENT, _tournament);
			TournamentAlarm(_uiRoot)._objectUiMoveController = s_uiMoveController.gameObject;
			GameObject _matchInfo = _tournament.GetComponent<ArenaTournamentWindow>()._objectMatchInfoContain;
			ArenaTournamentRefreshButton _refresh = Add<ArenaTournamentRefreshButton>(Child(_matchInfo, "RefreshButton", true));
			_refresh._objectEventTrigger = _matchInfo;
			TapLabelButton(_refresh.gameObject, _refresh, "OnClickMatchInfoRefresh");
			_refresh._objectButtonText = _refresh.gameObject;

			// The lobby's event alarm (a friendly match invite from the chat): its message and background fade in and out.
			LobbyEventAlarm _eventAlarm = Add<LobbyEventAlarm>(Child(_uiRoot, "LobbyEventAlarm", true));
			Fill(_eventAlarm);
			Labels(_eventAlarm._objectMessage);
			Add<ColorFadeEffect>(_eventAlarm._objectMessage)._uiLabel = _eventAlarm._objectMessage.GetComponent<UILabel>();
			GameObject _background = Child(_eventAlarm._moveObject.gameObject, "Background", true);
			Add<ColorFadeEffect>(_background)._uiSprite = Add<UISprite>(_background);
			_eventAlarm._objectChilds = new[] { _eventAlarm._objectMessage, _background };
		}

		/// <summary>A duel window's shop button (DuelShopTabLink): its tap opens the shop and selects the duels' shop tab.</summary>
		static void DuelShopLink(GameObject _button, GameObject _shop)
		{
			DuelShopTabLink _link = Add<DuelShopTabLink>(_button);
			_link._isTab = true;
			_link._objectTabWindow = _shop;
			Fill(_link);
		}

		/// <summary>
		/// The tournament's alarm (the lobby's and the battle's), shown while the player's match is ready: its large timer for
		/// three seconds, then its small one.
		/// </summary>
		static ArenaTournamentAlarm TournamentAlarm(GameObject _uiRoot)
		{
			ArenaTournamentAlarm _alarm = Add<ArenaTournamentAlarm>(Child(_uiRoot, "ArenaTournamentAlarm", true));
			_alarm._largeAlarmSeconds = 3f;
			_alarm._objectLargeAlarmTimer = AlarmTimer(_alarm.gameObject, "LargeAlarmTimer");
			_alarm._objectSmallAlarmTimer = AlarmTimer(_alarm.gameObject, "SmallAlarmTimer");
			return Fill(_alarm);
		}

		/// <summary>A tournament alarm's timer (ArenaTournamentAlarmTimer, its remaining time's label), sliding in and out.</summary>
		static GameObject AlarmTimer(GameObject _alarm, string _name)
		{
			ArenaTournamentAlarmTimer _timer = AddChild<ArenaTournamentAlarmTimer>(_alarm, _name, false);
			Labels(_timer._objectRemainTime);
			ObjectMoveShowAndHide _move = Add<ObjectMoveShowAndHide>(_timer.gameObject);
			_move._showSeconds = 0.25f;
			_move._hideSeconds = 0.25f;
			return _timer.gameObject;
		}
	}
}
