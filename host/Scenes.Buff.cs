// The total buff: the buff buttons (BuffButtonChecker) of the lobby, the campaign select and the battle's
// result, which show while a boost runs, the buff window (TotalBuffWindow with its list, TotalBuffGrid) they open, and
// the lobby's TotalBuffManager, which checks the boosts each second.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// A buff button of a screen: its count on its label, its parent told (UpdateBuff) when no boost is left, its tap
		/// opening the buff window _window of that screen.
		/// </summary>
		static GameObject BuffButton(GameObject _button, BuffButtonCheckerType _type, GameObject _parent, GameObject _window)
		{
			BuffButtonChecker _checker = Add<BuffButtonChecker>(_button);
			_checker._type = _type;
			_checker._objectButtonParent = _parent;
			_checker._objectBuffListWindow = _window;
			Fill(_checker);
			return _button;
		}

		/// <summary>The buff window: its list of the running boosts (rows made in its Awake), closed by its own OnClose.</summary>
		static GameObject TotalBuffWindowObject(GameObject _parent)
		{
			GameObject _window = Child(_parent, "TotalBuffWindow", false);
			TotalBuffWindow _buffWindow = Add<TotalBuffWindow>(_window);
			_buffWindow._objectBuffGrid = PanelList<TotalBuffGrid>(_window, "TotalBuffGrid", "_objectParent", _window).gameObject;
			return _window;
		}

		/// <summary>The lobby's buff check: it tells the right-hand buttons, the campaign select and the open buff window.</summary>
		static void BuildLobbyBuff(GameObject _rightButtons, GameObject _buffButton)
		{
			GameObject _window = TotalBuffWindowObject(s_modals);
			BuffButton(_buffButton, BuffButtonCheckerType.BBCT_LOBBY, _rightButtons, _window);
			GameObject _campaign = s_uiMoveController._objectCampaignMap.transform.parent.gameObject;
			BuffButton(_campaign.GetComponent<CampaignChapterSelect>()._objectBuffButton, BuffButtonCheckerType.BBCT_CAMPAIGN_LOBBY, _campaign, _window);
			TotalBuffManager _manager = Add<TotalBuffManager>(Child(_rightButtons, "TotalBuffManager", true));
			_manager._objectBuffButtonParent = _rightButtons;
			_manager._objectCampaignChapterSelect = _campaign;
			_manager._objectBuffWindow = _window;
		}
	}
}
