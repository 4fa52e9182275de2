/*
 * Shows a duel tier block with name, icon, rating and rank, or an empty text when no tier is
 * found. SetUserRank and SetUserRaTing store the values that SetCurrentTierIcon and SetTierIcon
 * read, so they must be called first. SetCurrentTierIcon looks up the tier by both rank and
 * rating. SetTierIcon looks it up by rating alone when the rank is 0, and by rank with the largest
 * possible rating otherwise. The line and empty-text objects are optional and are checked for
 * null.
 */
using UnityEngine;

public class PlayerInfoDuelContaionDuelTier : MonoBehaviour
{
	public GameObject _objectTierName;

	public GameObject _objectTierIcon;

	public GameObject _objectRating;

	public GameObject _objectRank;

	public GameObject _objectLine;

	public GameObject _objectEmptyText;

	private int _rank;

	private int _rating;

	private void SetUserRank(int _rank)
	{
		this._rank = _rank;
	}

	private void SetUserRaTing(int _rating)
	{
		this._rating = _rating;
	}

	private void SetCurrentTierIcon()
	{
		DuelBattleTierBasic tierBasic = DuelModeData.GetTierBasic(_rank, _rating);
		if (tierBasic == null)
		{
			SetEmpty();
			return;
		}
		if (_objectEmptyText != null)
		{
			_objectEmptyText.SetActive(false);
		}
		if (_objectLine != null)
		{
			_objectLine.SetActive(true);
		}
		_objectTierName.SetActive(true);
		_objectTierName.SendMessage("SetText", tierBasic._tierName);
		_objectTierIcon.SetActive(true);
		_objectTierIcon.SendMessage("ChangeSpriteByPath", tierBasic._tierIconPath);
		_objectRating.SetActive(true);
		// Shows local text 1406, a space and the rating. For a rating of 1500 that is that text
		// followed by " 1500".
		_objectRating.SendMessage("SetText", string.Format("{0} {1}", LocalTextData.GetLocalText(1406), _rating.ToString()));
		// A rank of 0 or below hides the rank label. A rank of 3 shows "3" followed by local text
		// 85.
		if (_rank > 0)
		{
			_objectRank.SetActive(true);
			_objectRank.SendMessage("SetText", string.Format("{0}{1}", _rank.ToString(), LocalTextData.GetLocalText(85)));
		}
		else
		{
			_objectRank.SetActive(false);
		}
		// Re-sorts after labels appear or disappear, so the layout closes up around hidden ones.
		base.gameObject.SendMessage("Sort");
	}

	private void SetTierIcon()
	{
		DuelBattleTierBasic duelBattleTierBasic = null;
		// A rank of 0 picks the tier from the rating. A rank of, say, 5 uses int.MaxValue as the
		// rating, so the rank alone decides the tier.
		duelBattleTierBasic = ((_rank == 0) ? DuelModeData.GetTierBasic(0, _rating) : DuelModeData.GetTierBasic(_rank, int.MaxValue));
		if (duelBattleTierBasic == null)
		{
			SetEmpty();
			return;
		}
		if (_objectEmptyText != null)
		{
			_objectEmptyText.SetActive(false);
		}
		if (_objectLine != null)
		{
			_objectLine.SetActive(true);
		}
		_objectTierName.SetActive(true);
		_objectTierName.SendMessage("SetText", duelBattleTierBasic._tierName);
		_objectTierIcon.SetActive(true);
		_objectTierIcon.SendMessage("ChangeSpriteByPath", duelBattleTierBasic._tierIconPath);
		_objectRating.SetActive(true);
		_objectRating.SendMessage("SetText", string.Format("{0} {1}", LocalTextData.GetLocalText(1406), _rating.ToString()));
		if (_rank > 0)
		{
			_objectRank.SetActive(true);
			_objectRank.SendMessage("SetText", string.Format("{0}{1}", _rank.ToString(), LocalTextData.GetLocalText(85)));
		}
		else
		{
			_objectRank.SetActive(false);
		}
		base.gameObject.SendMessage("Sort");
	}

	private void SetEmpty()
	{
		// The empty state leaves the rank, rating, name and icon objects inactive and shows the
		// empty text when there is one.
		_objectRank.SetActive(false);
		_objectRating.SetActive(false);
		_objectTierName.SetActive(false);
		_objectTierIcon.SetActive(false);
		if (_objectLine != null)
		{
			_objectLine.SetActive(false);
		}
		if (_objectEmptyText != null)
		{
			_objectEmptyText.SetActive(true);
		}
	}
}
