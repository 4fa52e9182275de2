/*
 * Fills a quest banner from one mission's data: reward sprite path, a display number derived from
 * the mission code, and the reward text.
 */
using UnityEngine;

public class QuestBanner : MonoBehaviour
{
	public GameObject _objectBannerSprite;
	public UILabel _labelSequence;
	public UILabel _labelBannerText;

	void SetBannerObject( MissionDataBasic _basic )
	{
		_objectBannerSprite.SendMessage( "ChangeSpriteByPath", _basic._specialReward );
		_labelSequence.text = CampaignModeData.GetMissionCodeByMainQuestIndexOffset( _basic._code ).ToString();
        _labelBannerText.text = _basic._specialRewardLocalText;
	}
}
