/*
 * Shows a new star duel tier block with name, icon, rating and rank, or an empty text when no tier
 * is found. SetUserRank and SetUserRaTing store the values that the two display methods read, so
 * they must be called first. SetCurrentTierIcon looks up the tier by both rank and rating.
 * SetTierIcon uses the rating alone when the rank is 0, and the rank with int.MaxValue as the
 * rating otherwise. The line and empty-text objects are optional.
 */
using UnityEngine;

public class PlayerInfoNewstarDuelContainNewstarDuelTier : MonoBehaviour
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
		NewStarDuelTierBasic tierBasic = NewStarDuelData.GetTierBasic(_rank, _rating);
		// A null tier switches the whole block to the empty state and skips the labels.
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
		// The rating label is local text 1406, a space and the number. A rating of 1200 shows that
		// text followed by " 1200".
		_objectRating.SendMessage("SetText", string.Format("{0} {1}", LocalTextData.GetLocalText(1406), _rating.ToString()));
		// Only a positive rank is shown. A rank of 12 becomes "12" followed by local text 85, and
		// 0 hides the label.
		if (_rank > 0)
		{
			_objectRank.SetActive(true);
			_objectRank.SendMessage("SetText", string.Format("{0}{1}", _rank.ToString(), LocalTextData.GetLocalText(85)));
		}
		else
		{
			_objectRank.SetActive(false);
		}
		// Re-sorts so that hidden labels leave no gaps.
		base.gameObject.SendMessage("Sort");
	}

	private void SetTierIcon()
	{
		NewStarDuelTierBasic newStarDuelTierBasic = null;
		// Rank 0 picks the tier from the rating. Any other rank, such as 7, is looked up with
		// int.MaxValue as the rating, so the rank alone decides the tier.
		newStarDuelTierBasic = ((_rank == 0) ? NewStarDuelData.GetTierBasic(0, _rating) : NewStarDuelData.GetTierBasic(_rank, int.MaxValue));
		if (newStarDuelTierBasic == null)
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
		_objectTierName.SendMessage("SetText", newStarDuelTierBasic._tierName);
		_objectTierIcon.SetActive(true);
		_objectTierIcon.SendMessage("ChangeSpriteByPath", newStarDuelTierBasic._tierIconPath);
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
		// The rank, rating, name and icon objects are required here, while the line and empty text
		// are checked for null.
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
