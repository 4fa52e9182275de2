/*
 * Fills a duel tier badge: icon, tier name, rank, current and remaining points, and on result
 * screens the rating with a coloured change value and a tier-up effect. Two families of setters
 * exist, one reading DuelModeManager and one reading NewStarDuelManager; apart from that source
 * they match. Every tier or result setter starts with Init, which hides optional parts and clears
 * labels. So the smaller setters such as SetTierName, SetDuelRanking or SetRemainPoint must come
 * after it, or their output is wiped.
 */
using UnityEngine;

public class DuelTierIcon : MonoBehaviour
{
	/// <summary>
	/// Each choice maps one to one onto a UIWidget pivot in SetPivot; unknown values send nothing.
	/// </summary>
	public enum DuelTierPivot
	{
		DTP_Left = 0,
		DTP_Right,
		DTP_Center,
	}

	public GameObject _objectTierIcon;
	public GameObject _objectPivotController;
	public GameObject _objectRank;
	public UILabel _labelTierName;
	public UILabel _labelDuelPointValue;
	public UILabel _labelNextRemainPointValue;
	public UILabel _labelRating;
	public GameObject _objectIncreaseRate;
	public GameObject _objectTierUp;

	public Color _downRateColorTop;
	public Color _downRateColorBot;

	public Color _upRateColorTop;
	public Color _upRateColorBot;

	/// <summary>
	/// Clears every part the other setters fill, so each new tier starts from a blank badge.
	/// </summary>
	private void Init()
	{
		_objectRank.SetActive(false);
		_objectTierUp.SetActive(false);
		_objectIncreaseRate.SetActive(false);

		_labelRating.text = string.Empty;
		_labelTierName.text = string.Empty;
		_labelDuelPointValue.text = string.Empty;
		_labelNextRemainPointValue.text = string.Empty;
	}

	private void SetPivot(DuelTierPivot _pivot)
	{
		switch (_pivot)
		{
			case DuelTierPivot.DTP_Left:
				_objectPivotController.SendMessage("SetPivot", UIWidget.Pivot.Left);
				break;
			case DuelTierPivot.DTP_Right:
				_objectPivotController.SendMessage("SetPivot", UIWidget.Pivot.Right);
				break;
			case DuelTierPivot.DTP_Center:
				_objectPivotController.SendMessage("SetPivot", UIWidget.Pivot.Center);
				break;
		}
	}

	private void SetTierName(string _name)
	{
		_labelTierName.text = _name;
	}

	private void SetDuelRanking(int _rank)
	{
		// Rank 0 hides the rank; any other value shows the number followed by localized text 85,
		// e.g. 12 becomes "12" plus that text.
		if(_rank == 0)
		{
			_objectRank.SetActive(false);
		}
		else
		{
			_objectRank.SetActive(true);
			_objectRank.SendMessage("SetText", _rank.ToString() + LocalTextData.GetLocalText(85));
		}
	}

	private void SetCurrentPoint(int _point)
	{
		// E.g. 350 gives the localized label, a space, then "350".
		_labelDuelPointValue.text = string.Format("{0} {1}", LocalTextData.GetLocalText(1406), _point);
	}

	private void SetRemainPoint(int _point)
	{
		// Zero or negative leaves the label empty; 120 gives the localized label followed by "
		// +120".
		if (_point <= 0)
		{
			_labelNextRemainPointValue.text = string.Empty;
		}
		else
		{
			_labelNextRemainPointValue.text = string.Format("{0} +{1}", LocalTextData.GetLocalText(2307), _point);
		}
	}

	private void SetDuelTierBasic(DuelBattleTierBasic _tierBasic)
	{
		Init();
		_objectTierIcon.SendMessage("ChangeSpriteByPath", _tierBasic._tierIconPath);
	}

	private void SetDuelResultIcon(DuelBattleTierBasic _tierBasic)
	{
		Init();
		_objectTierIcon.SendMessage("ChangeSpriteByPath", _tierBasic._tierIconPath);

		int rating = DuelModeManager.GetDuelRating();
		_labelRating.text = rating.ToString();

		_objectIncreaseRate.SetActive(true);

		// The winning team, cast to TeamType, is compared with the owner team; a win uses the up
		// colours, and any other result uses the down colours.
		if((TeamType)BattlePlayManager.GetWinTeam() == BattlePlayManager.GetOwnerTeam())
		{
			_objectIncreaseRate.SendMessage("SetTextTopGradation", _upRateColorTop);
			_objectIncreaseRate.SendMessage("SetTextBottomGradation", _upRateColorBot);

			_objectIncreaseRate.SendMessage("SetText", GetStringIncreaceValue(DuelModeManager.GetIncreaseRating()));
			// The tier-up effect shows only on a win, and only when the resulting tier's _index is
			// smaller than the index at battle start.
			if (_tierBasic._index < DuelModeManager.GetBattleStartTierIndex())
			{
				_objectTierUp.SetActive(true);
				_objectTierUp.SendMessage("StartFadeEffect", new ColorFadeData(new Color(1f, 1f, 1f, 1f), 0.2f, new Color(1f, 1f, 1f, 0.2f), 0.2f));
			}
		}
		else
		{
			_objectIncreaseRate.SendMessage("SetTextTopGradation", _downRateColorTop);
			_objectIncreaseRate.SendMessage("SetTextBottomGradation", _downRateColorBot);

			_objectIncreaseRate.SendMessage("SetText", GetStringIncreaceValue(DuelModeManager.GetIncreaseRating()));
		}

	}

	private void SetNewStarDuelTierBasic(NewStarDuelTierBasic _tierBasic)
    {
		Init();

		_objectTierIcon.SendMessage("ChangeSpriteByPath", _tierBasic._tierIconPath);
    }

	private void SetNewStarDuelResultIcon(NewStarDuelTierBasic _tierBasic)
	{
		Init();
		_objectTierIcon.SendMessage("ChangeSpriteByPath", _tierBasic._tierIconPath);

		int rating = NewStarDuelManager.UserInfo.DuelRating;
		_labelRating.text = rating.ToString();

		_objectIncreaseRate.SetActive(true);

		if ((TeamType)BattlePlayManager.GetWinTeam() == BattlePlayManager.GetOwnerTeam())
		{
			_objectIncreaseRate.SendMessage("SetTextTopGradation", _upRateColorTop);
			_objectIncreaseRate.SendMessage("SetTextBottomGradation", _upRateColorBot);

			_objectIncreaseRate.SendMessage("SetText", GetStringIncreaceValue(NewStarDuelManager.GetIncreaseRating()));
			// Same rule as the duel result, read from NewStarDuelManager instead.
			if (_tierBasic._index < NewStarDuelManager.GetBattleStartTierIndex())
			{
				_objectTierUp.SetActive(true);
				_objectTierUp.SendMessage("StartFadeEffect", new ColorFadeData(new Color(1f, 1f, 1f, 1f), 0.2f, new Color(1f, 1f, 1f, 0.2f), 0.2f));
			}
		}
		else
        {
			_objectIncreaseRate.SendMessage("SetTextTopGradation", _downRateColorTop);
			_objectIncreaseRate.SendMessage("SetTextBottomGradation", _downRateColorBot);

			_objectIncreaseRate.SendMessage("SetText", GetStringIncreaceValue(NewStarDuelManager.GetIncreaseRating()));
		}
	}

	private string GetStringIncreaceValue(int _increaceRating)
	{
		// 0 gives "-", 15 gives "+15", -8 gives "-8"; negatives already carry their sign from
		// ToString.
		if(_increaceRating == 0)
		{
			return "-";
		}
		else if(_increaceRating > 0)
		{
			return "+" + _increaceRating.ToString();
		}
		else
		{
			return _increaceRating.ToString();
		}
	}
}
