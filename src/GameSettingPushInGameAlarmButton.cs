/*
 * Draws an on/off toggle for the notification settings. SetButton is reached through SendMessage
 * from the row and list scripts, and it sets localized text, a two-color text gradient and a
 * background sprite on the referenced objects.
 */
using UnityEngine;

public class GameSettingPushInGameAlarmButton : MonoBehaviour {
	
	public GameObject _objectButtonText;
	public GameObject _objectButtonBackground;
	public string _buttonActiveSpriteName;
	public string _buttonUnActiveSpriteName;
	public Color _offColorTop;
	public Color _offColorBot;
	public Color _onColorTop;
	public Color _onColorBot;

	/// <summary>
	/// True selects text id 1062, the on colors and the active sprite; false selects id 1063 and
	/// the off colors and sprite.
	/// </summary>
	private void SetButton(bool _is)
	{
		if(_is)
		{
			_objectButtonText.SendMessage("SetText", LocalTextData.GetLocalText(1062));
			_objectButtonText.SendMessage("SetTextTopGradation", _onColorTop);
			_objectButtonText.SendMessage("SetTextBottomGradation", _onColorBot);
			_objectButtonBackground.SendMessage("ChangeSpriteByName", _buttonActiveSpriteName);
		}
		else
		{
			_objectButtonText.SendMessage("SetText", LocalTextData.GetLocalText(1063));
			_objectButtonText.SendMessage("SetTextTopGradation", _offColorTop);
			_objectButtonText.SendMessage("SetTextBottomGradation", _offColorBot);
			_objectButtonBackground.SendMessage("ChangeSpriteByName", _buttonUnActiveSpriteName);
		}
	}
}
