using UnityEngine;

/// <summary>
/// One row of the arena AI list (ArenaAiItemList). A tap sends the row's AI to the owner window
/// (ArenaModeAiModal.OnSelectAiBattle). It shows the AI's stage name and rating.
/// </summary>
public class ArenaAIListItem : MonoBehaviour
{
	public GameObject _objectStageName;
	public GameObject _objectRating;

	GameObject _eventTriggerObject;
	ArenaAiItemData _itemData;

	void SetEventTrigger(GameObject _senderObject)
	{
		_eventTriggerObject = _senderObject;
	}

	void SetArenaAiItemData(ArenaAiItemData _data)
	{
		_itemData = _data;
		_objectStageName.SendMessage("SetText", _data.GetAIBasic()._stageName);
		_objectRating.SendMessage("SetText", LocalTextData.GetLocalText(1888).Replace("@", _data.GetAIBasic()._aiStageRating.ToString()));
	}

	public void OnClickSelect()
	{
		_eventTriggerObject.SendMessage("OnSelectAiBattle", _itemData);
	}
}
