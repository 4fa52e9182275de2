/*
 * Shows the reward from the previous tournament's cheers, or an empty message when no cheer was
 * right. The gold and jewelry amounts use "n0", so they get group separators and no decimals. The
 * right count and right user count fill "@" and "#" in text 1899.
 */
using UnityEngine;

public class ArenaTournamentPrevCheerRewardInfo : MonoBehaviour
{
	public GameObject _objectInfo;
	public GameObject _objectEmptyMessage;
	public GameObject _objectGoldCount;
	public GameObject _objectJewelryCount;
	public GameObject _objectRightInfo;

	private void SetInfo()
	{
		if (ArenaTournamentManager.PrevCheerRightCount == 0)
		{
			_objectInfo.SetActive(false);
			_objectEmptyMessage.SetActive(true);
		}
		else
		{
			_objectInfo.SetActive(true);
			_objectEmptyMessage.SetActive(false);
			_objectGoldCount.SendMessage("SetText", ArenaTournamentData.GetPrevCheerReward(ElementType.ET_GOLD).ToString("n0"));
			_objectJewelryCount.SendMessage("SetText", ArenaTournamentData.GetPrevCheerReward(ElementType.ET_JEWELRY).ToString("n0"));
			_objectRightInfo.SendMessage("SetText", LocalTextData.GetLocalText(1899).Replace("@", ArenaTournamentManager.PrevCheerRightCount.ToString()).Replace("#", ArenaTournamentManager.PrevCheerRightUserCount.ToString()));
			// Sorted last, after every label in the info block has its new text.
			_objectInfo.SendMessage("Sort");
		}
	}
}
