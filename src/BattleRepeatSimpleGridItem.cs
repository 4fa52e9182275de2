/*
 * Draws one reward row of the repeat result grid. SetRepeatRewardItem picks a main icon, optional
 * upper and lower overlay icons and a count text from the entry's element type. The lookup differs
 * for characters, equipment, resources, random boxes, plain currencies and the two duel tier
 * kinds. The stored entry is dropped when the row is disabled.
 */
using UnityEngine;

public class BattleRepeatSimpleGridItem : MonoBehaviour
{
	private void OnDisable()
	{
		this._repeatBasic = null;
	}

	/// <summary>
	/// The overlays are hidden first and only turned on again when a usable path is found, so a
	/// recycled row never keeps an old overlay.
	/// </summary>
	private void SetRepeatRewardItem(BattleRewardBasic _basic)
	{
		this._repeatBasic = _basic;
		this._objectIconUpper.SetActive(false);
		this._objectIconUnder.SetActive(false);
		string newPath = string.Empty;
		string newPath2 = string.Empty;
		string newPath3 = string.Empty;
		string text = string.Empty;
		ElementType eType = (ElementType)this._repeatBasic._eType;
		// Element types matching no case leave every path and the text empty, so the label is
		// cleared and the main icon keeps its previous sprite.
		switch (eType)
		{
		case ElementType.ET_CHAR:
		{
			CharBasic charBasicByCode = CharInfoData.GetCharBasicByCode(this._repeatBasic._code);
			if (charBasicByCode != null)
			{
				newPath = charBasicByCode.GetCharDesignBasic(0)._uiIconImageName;
			}
			// "{0:n0}" adds group separators and no decimals, for example 12345 becomes "12,345"
			// under a culture that uses commas.
			text = string.Format("{0:n0}", this._repeatBasic._count);
			break;
		}
		case ElementType.ET_EQUIP:
			if (this._repeatBasic._equipBasic == null)
			{
				// An equipment entry with no equipment data returns here, after the overlays were
				// hidden but before the icon and label are set.
				return;
			}
			newPath = this._repeatBasic._equipBasic._mainBasic._imageName;
			if (this._repeatBasic._equipBasic._mainBasic.IsDuelImg())
			{
				newPath3 = this._repeatBasic._equipBasic._mainBasic._imageName2;
			}
			text = string.Format("{0:n0}", this._repeatBasic._count);
			break;
		case ElementType.ET_RESOURCES:
		{
			ResourcesBasic resourcesBasicByCode = ResourcesData.GetResourcesBasicByCode(this._repeatBasic._code);
			if (resourcesBasicByCode != null)
			{
				newPath = resourcesBasicByCode._imageBigIcon;
				if (!string.IsNullOrEmpty(resourcesBasicByCode._imageBigIconUnder) || resourcesBasicByCode._imageBigIconUnder != "none")
				{
					newPath3 = resourcesBasicByCode._imageBigIconUnder;
				}
				if (!string.IsNullOrEmpty(resourcesBasicByCode._imageBigIconUpper) || resourcesBasicByCode._imageBigIconUpper != "none")
				{
					newPath2 = resourcesBasicByCode._imageBigIconUpper;
				}
			}
			text = string.Format("{0:n0}", this._repeatBasic._count);
			break;
		}
		case ElementType.ET_RANDOM_BOX:
		{
			RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(this._repeatBasic._code);
			if (randomBoxBasic != null)
			{
				newPath = randomBoxBasic._imageObjectExtend;
			}
			text = string.Format("{0:n0}", this._repeatBasic._count);
			break;
		}
		default:
			switch (eType)
			{
			case ElementType.ET_DUELSWORD:
			case ElementType.ET_GOLD:
			case ElementType.ET_JEWELRY:
			case ElementType.ET_ESCORTSTONE:
			case ElementType.ET_ENERGY:
			case ElementType.ET_MOVEMENT:
			case ElementType.ET_MEDAL:
			case ElementType.ET_HONORPOINT:
			case ElementType.ET_ARENASWORD:
			case ElementType.ET_EXP:
			case ElementType.ET_NEWSTAR_DUELSWORD:
			case ElementType.ET_MONSTER_HORN:
				newPath = ElementResourceData.GetElementResourceUiImagePath(this._repeatBasic._eType, 0, 1);
				text = string.Format("{0:n0}", this._repeatBasic._count);
				break;
			case ElementType.ET_EX_DUEL_TIER:
			{
				DuelBattleTierBasic currentDuelTierBasic = DuelModeManager.GetCurrentDuelTierBasic();
				if (currentDuelTierBasic != null)
				{
					newPath = currentDuelTierBasic._tierIconPath;
				}
				// Tier entries show a signed change instead of an amount.
				text = this.GetStringIncreaceValue(this._repeatBasic._count);
				break;
			}
			case ElementType.ET_EX_NEW_STAR_DUEL_TIER:
			{
				NewStarDuelTierBasic currentDuelTierBasic2 = NewStarDuelManager.GetCurrentDuelTierBasic();
				if (currentDuelTierBasic2 != null)
				{
					newPath = currentDuelTierBasic2._tierIconPath;
				}
				text = this.GetStringIncreaceValue(this._repeatBasic._count);
				break;
			}
			}
			break;
		}
		// The main icon only changes when a path was found; otherwise it keeps the sprite it last
		// showed.
		if (!string.IsNullOrEmpty(newPath))
		{
			this._objectIcon.SendMessage("ChangeSpriteByPath", newPath);
		}
		// Overlay paths are used only when they are neither empty nor "none".
		if (!string.IsNullOrEmpty(newPath2) && newPath2 != "none")
		{
			this._objectIconUpper.SetActive(true);
			this._objectIconUpper.SendMessage("ChangeSpriteByPath", newPath2);
		}
		if (!string.IsNullOrEmpty(newPath3) && newPath3 != "none")
		{
			this._objectIconUnder.SetActive(true);
			this._objectIconUnder.SendMessage("ChangeSpriteByPath", newPath3);
		}
		this._labelItemCount.text = text;
	}

	/// <summary>
	/// Formats a change with its sign: 0 gives "-", 3 gives "+3" and -2 gives "-2".
	/// </summary>
	private string GetStringIncreaceValue(int _increaceRating)
	{
		if (_increaceRating == 0)
		{
			return "-";
		}
		if (_increaceRating > 0)
		{
			return "+" + _increaceRating.ToString();
		}
		return _increaceRating.ToString();
	}

	public GameObject _objectIcon;

	public GameObject _objectIconUpper;

	public GameObject _objectIconUnder;

	public UILabel _labelItemCount;

	private BattleRewardBasic _repeatBasic;
}
