using UnityEngine;

/// <summary>
/// One row of the arena AI list (ArenaAiItemList). A tap sends the row's AI to the owner window
/// (ArenaModeAiModal.OnSelectAiBattle).
/// </summary>
public class ArenaAIListItem : MonoBehaviour
{
	GameObject _eventTriggerObject;
	ArenaAiItemData _itemData;

	void SetEventTrigger(GameObject _senderObject)
	{
		_eventTriggerObject = _senderObject;
	}

	void SetArenaAiItemData(ArenaAiItemData _data)
	{
		_itemData = _data;
	}

	public void OnClickSelect()
	{
		_eventTriggerObject.SendMessage("OnSelectAiBattle", _itemData);
	}
}
