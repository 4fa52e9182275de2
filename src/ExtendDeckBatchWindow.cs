/*
 * Relays messages between the deck batch manager and the battle-ready extend window. The batch
 * type stored by SetDeckBatchType decides which button-update message OnUpdateDeckSettingButton
 * forwards.
 */
using UnityEngine;

public class ExtendDeckBatchWindow : MonoBehaviour
{
	public GameObject				_objectDeckBatchManager;
	public GameObject				_objectBattleReadyExtendWindow;
	DeckBatchType					_eDeckBatchType = DeckBatchType.DBT_DUEL;

	void SetBattleReadyStart()
	{
		_objectBattleReadyExtendWindow.SendMessage("SetBattleReadyStart");
	}

	void SetDeckBatchType(int _type)
	{
		_eDeckBatchType = (DeckBatchType)_type;
	}

	void LeaveDeckBatchToHide()
	{
		_objectBattleReadyExtendWindow.SendMessage("LeaveDeckBatchToHide", gameObject);
	}

	void SetDuelModeMainGridInit()
	{
		_objectBattleReadyExtendWindow.SendMessage("SetDuelModeMainGridInit");
	}

	//----------Event Trigger---------

	void OnCompleteHideProcess()
	{
		_objectDeckBatchManager.SendMessage("OnCompleteHideProcess");
	}

	void OnUpdateDeckSettingButton()
	{
		// The two duel types share one message. The type defaults to DBT_DUEL until
		// SetDeckBatchType is called.
		switch (_eDeckBatchType)
		{
		case DeckBatchType.DBT_DUEL:
		case DeckBatchType.DBT_NEWSTAR_DUEL:
			_objectBattleReadyExtendWindow.SendMessage("OnUpdateDuelDeckSettingButton");
			break;

		case DeckBatchType.DBT_TERRITORY:
			_objectBattleReadyExtendWindow.SendMessage("OnUpdateTerritoryDeckSettingButton");
			break;

		case DeckBatchType.DBT_GUILDWAR:
			_objectBattleReadyExtendWindow.SendMessage("OnUpdateGuildWarDeckSettingButton");

			break;
		}
	}
}
