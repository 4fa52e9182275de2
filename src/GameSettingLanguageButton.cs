/*
 * Stores the target given by SetEventTrigger, then asks it through SelectButtonType to open the
 * language picker.
 */
using UnityEngine;

public class GameSettingLanguageButton : MonoBehaviour
{
	private GameObject		_eventTriggerObject;
	private GameSettingType _type	= GameSettingType.GST_SELECT_LANGUAGE;
	void SetEventTrigger(GameObject _object)
	{
		_eventTriggerObject = _object;
	}

	void SetGameSettingButton()
	{
	}

	public void OnClickLanguageButton()
	{
		if(_eventTriggerObject != null)
		{
			_eventTriggerObject.SendMessage("SelectButtonType", _type);
		}
	}
}
