/*
 * Shows a duel tier's name and icon and opens the player's total battle count for duel play.
 * OnClickShow opens it straight away when the load level is 7 and duel play mode is on. Otherwise,
 * when the owner battle count sync check is true, it opens only after the win/lose request
 * completes.
 */
using UnityEngine;

public class GamePlayerInfoCardDuel : MonoBehaviour
{
	public GameObject _objectParent;

	public GameObject _objectBattleCountButton;

	public GameObject _objectTierName;

	public GameObject _objectTierIcon;

	private void SetInfo(DuelBattleTierBasic _tierBasic)
	{
		_objectTierName.SendMessage("SetText", _tierBasic._tierName);
		_objectTierIcon.SendMessage("ChangeSpriteByPath", _tierBasic._tierIconPath);
	}

	private void SetBattleCountButton(bool _enable)
	{
		_objectBattleCountButton.SetActive(_enable);
		// Re-sorts the layout after the button appears or disappears.
		base.gameObject.SendMessage("Sort");
	}

	public void OnClickShow()
	{
		if (LoadingManager.GetLoadLevel() == 7 && BattlePlayManager.IsDuelBattlePlayMode())
		{
			OnCompleteReqeust();
			return;
		}
		if (DuelModeManager.IsOwnerBattleCountSync())
		{
			UserDuelWinLoseInfoRequest request = new UserDuelWinLoseInfoRequest(OnCompleteReqeust);
			WebServerModule.instance.Request(request);
			return;
		}
		OnCompleteReqeust();
	}

	private void OnCompleteReqeust()
	{
		// Sends nothing while a level change is under way, or when the parent is missing or
		// inactive. This also covers a server reply that arrives after the window has closed.
		if (!LoadingManager.IsNotChangeLevel() && !(_objectParent == null) && _objectParent.activeInHierarchy)
		{
			_objectParent.SendMessage("OnClickTotalBattleCount", BattleModeType.BATTLE_MODE_DUEL_PLAY);
		}
	}
}
