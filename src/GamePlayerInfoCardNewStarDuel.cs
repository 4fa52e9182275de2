/*
 * Shows a new star duel tier's name and icon and opens the player's total battle count for new
 * star duel play. OnClickShow opens it straight away when the load level is 7 and new star duel
 * play mode is on. Otherwise, when the owner battle count sync check is true, it opens only after
 * the win/lose request completes.
 */
using UnityEngine;

public class GamePlayerInfoCardNewStarDuel : MonoBehaviour
{
	public GameObject _objectParent;

	public GameObject _objectBattleCountButton;

	public GameObject _objectTierName;

	public GameObject _objectTierIcon;

	private void SetInfo(NewStarDuelTierBasic _tierBasic)
	{
		_objectTierName.SendMessage("SetText", _tierBasic._tierName);
		_objectTierIcon.SendMessage("ChangeSpriteByPath", _tierBasic._tierIconPath);
	}

	private void SetBattleCountButton(bool _enable)
	{
		_objectBattleCountButton.SetActive(_enable);
		// Re-sorts the layout after the button's visibility changes.
		base.gameObject.SendMessage("Sort");
	}

	public void OnClickShow()
	{
		if (LoadingManager.GetLoadLevel() == 7 && BattlePlayManager.IsNewStarDuelPlayMode())
		{
			OnCompleteReqeust();
			return;
		}
		if (NewStarDuelManager.IsOwnerBattleCountSync())
		{
			UserNewStarDuelWinLoseInfoRequest request = new UserNewStarDuelWinLoseInfoRequest(OnCompleteReqeust);
			WebServerModule.instance.Request(request);
			return;
		}
		OnCompleteReqeust();
	}

	private void OnCompleteReqeust()
	{
		// Sends nothing during a level change, or when the parent is missing or inactive. This
		// also covers a server reply that arrives late.
		if (!LoadingManager.IsNotChangeLevel() && !(_objectParent == null) && _objectParent.activeInHierarchy)
		{
			_objectParent.SendMessage("OnClickTotalBattleCount", BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY);
		}
	}
}
