/*
 * Stores one CharAbilltyItemChangeData and, depending on its item type, passes the matching parts
 * of it as SendMessage calls to every component on the same GameObject. This lets one data object
 * drive whichever display component is attached. Within a case the order of messages matters to
 * the receivers. SetViewerType goes before SetInvenBasic because the viewer-type handlers in this
 * document clear their inventory reference. Both go before the BattleCharData message that reads
 * them.
 */
using UnityEngine;

public class CharAbilltyItemChange : MonoBehaviour {

	CharAbilltyItemChangeData	_changeData;

	Transform	_transform;

	void Awake()
	{
		_transform = this.transform;
	}

	void OnEnable()
	{
		// Scale is reset on every enable, so a scale left over from an earlier use does not carry
		// into the next display.
		_transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void SetAbilltyItemChange(CharAbilltyItemChangeData _data)
	{
		// The data is stored first because SetChangeItem reads it only through this field.
		_changeData = _data;
		
		SetChangeItem();
	}

	void SetChangeItem()
	{
		switch (_changeData.GetItemType())
		{
			case AbilltyItemChange.AIC_TITLE:
				this.gameObject.SendMessage("SetCharBasic", _changeData.GetCharBasic());
				break;
			case AbilltyItemChange.AIC_ABILLTY:
				this.gameObject.SendMessage("SetViewerType", _changeData.GetViewerType());
				this.gameObject.SendMessage("SetAbilltyByBattleCharData", _changeData.GetCharBattleData());
				break;
			case AbilltyItemChange.AIC_SKILL:
				this.gameObject.SendMessage("SetViewerType", _changeData.GetViewerType());
				this.gameObject.SendMessage("SetInvenBasic", _changeData.GetCharInvenBasic());
				this.gameObject.SendMessage("SetSkillByBattleCharData", _changeData.GetCharBattleData());
				break;
			case AbilltyItemChange.AIC_RUNE:
				this.gameObject.SendMessage("SetViewerType", _changeData.GetViewerType());
				this.gameObject.SendMessage("SetSlotByBattleCharData", _changeData.GetCharBattleData());
				break;
			case AbilltyItemChange.AIC_EVOLUTION:
				this.gameObject.SendMessage("SetViewerType", _changeData.GetViewerType());
				this.gameObject.SendMessage("SetInvenBasic", _changeData.GetCharInvenBasic());
				this.gameObject.SendMessage("SetStar", _changeData.GetCharBasic());
				break;
			case AbilltyItemChange.AIC_AWAKEN:
				this.gameObject.SendMessage("SetViewerType", _changeData.GetViewerType());
				this.gameObject.SendMessage("SetInvenBasic", _changeData.GetCharInvenBasic());
				this.gameObject.SendMessage("SetCharIcon", _changeData.GetCharBasic());
				break;
			case AbilltyItemChange.AIC_DECKSET:
				// Deck info is initialised before the character's unique code is sent, so the deck
				// setup starts from a reset state.
				this.gameObject.SendMessage("InitSetDeckInfo");
				this.gameObject.SendMessage("SetCharDeckSetBasic", _changeData.GetCharBasic().GetUniqueCode());
				break;
			case AbilltyItemChange.AIC_COSTUME:
				this.gameObject.SendMessage("SetCostumeIcon", _changeData.GetCharBattleData());
				break;
			case AbilltyItemChange.AIC_SOULITEM:
				this.gameObject.SendMessage("SetViewerType", _changeData.GetViewerType());
				this.gameObject.SendMessage("SetInvenBasic", _changeData.GetCharInvenBasic());
				this.gameObject.SendMessage("SetSoulItemByBattleCharData", _changeData.GetCharBattleData());
				break;
		}
	}
}
