// The tournament's reward window (its battle and cheer reward tabs) and the last tournament's cheer reward info that it
// shares with the cheer status window.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// The tournament's reward window (ArenaTournamentWindow.OnClickRewardList): a tab window of its battle rewards
		/// (ArenaTournamentBattleRewardContain: a round's rewards a row, from ArenaTournamentBasicList.xml) and its cheer rewards
		/// (ArenaTournamentCheerRewardContain: a row a number of right cheers, from ArenaTournamentCheerBasicList.xml, and the
		/// last tournament's cheer reward); each list in its scroll panel (PanelList's), shown by its contain. Its ModalWindow answers its close.
		/// </summary>
		static GameObject TournamentRewardWindow(GameObject _parent)
		{
			GameObject _window = Modal(Child(_parent, "ArenaTournamentRewardWindow", false));
			ArenaTournamentBattleRewardContain _battle = Add<ArenaTournamentBattleRewardContain>(Child(_window, "BattleRewardContain", false));
			_battle._objectGrid = PanelList<ArenaTournamentBattleRewardList>(_battle.gameObject, "BattleRewardList").gameObject;
			_battle._objectPanel = _battle._objectGrid.transform.parent.gameObject;
			_battle._objectPanel.SetActive(false);

			ArenaTournamentCheerRewardContain _cheer = Add<ArenaTournamentCheerRewardContain>(Child(_window, "CheerRewardContain", false));
			_cheer._objectGrid = PanelList<ArenaTournamentCheerRewardList>(_cheer.gameObject, "CheerRewardList").gameObject;
			_cheer._objectPanel = _cheer._objectGrid.transform.parent.gameObject;
			_cheer._objectPanel.SetActive(false);
			_cheer._objectPrevCheerRewardInfo = PrevCheerRewardInfo(_cheer.gameObject);
			AddTabWindow(_window, _battle.gameObject, _cheer.gameObject);
			return _window;
		}

		/// <summary>The last tournament's cheer reward (ArenaTournamentPrevCheerRewardInfo): its counts, sorted, or its empty message.</summary>
		static GameObject PrevCheerRewardInfo(GameObject _parent)
		{
			ArenaTournamentPrevCheerRewardInfo _prev = AddChild<ArenaTournamentPrevCheerRewardInfo>(_parent, "PrevCheerRewardInfo", true);
			Fill(Add<ChildLabelSort>(_prev._objectInfo));
			Labels(_prev._objectGoldCount, _prev._objectJewelryCount, _prev._objectRightInfo);
			return _prev.gameObject;
		}
	}
}
