/*
 * Fills the level-up success labels: both big labels get the great-success text or the
 * plain-success text. The small label shows the success multiplier in place of the "@" in its
 * localized text.
 */
using UnityEngine;

public class LevelUpSuccessEffect : MonoBehaviour
{
	public UILabel _labelBigText1;
	public UILabel _labelBigText2;
	public UILabel _labelSmallText;

	void SetSuccessEffect( CharLevelUpSuccessType _type )
	{
		if( CharLevelUpSuccessType.CLUST_BIG_SUCCESS == _type)
		{
			_labelBigText1.text = LocalTextData.GetLocalText(402); // 대성공!
			_labelBigText2.text = LocalTextData.GetLocalText(402);
		}
		else
		{
			_labelBigText1.text = LocalTextData.GetLocalText(403); // 성공!
			_labelBigText2.text = LocalTextData.GetLocalText(403);
		}
		// "0.#" keeps at most one decimal and drops a zero decimal, so 1.5 shows as "1.5" and 2.0
		// shows as "2".
		_labelSmallText.text = LocalTextData.GetLocalText(404).Replace("@", CharBalanceData.GetLevelUpSuccessMultiply(_type).ToString("0.#"));
	}
}
