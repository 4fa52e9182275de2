/*
 * One numbered talk button inside a talk entry row. It shows its number and an enabled or dimmed
 * look, and a click forwards its index to the parent item through OnClickStoryTalkButton.
 */
using UnityEngine;


public class StoryTalkBookItemButton : MonoBehaviour
{
	public GameObject _objectParent = null;			// 부모 Item
	public GameObject _objectClip = null;
	public BoxCollider _collider = null;
	public UIWidget _label = null;
	public UILabel _labelText = null;
	public UISprite _spriteBackGround = null;
	public UISprite _spriteChatIcon = null;


	int _uniqueIndex = 0;


	void SetButtonEnable(bool _state)
	{
		if(_state)
		{
			_collider.enabled = true;
			// In the enabled look the label alpha is 225 and the sprites are fully opaque. The
			// disabled look uses 110 for all three and turns off the collider, so clicks stop.
			_label.color = new Color32(255, 255, 255, 225);
			_spriteBackGround.color = new Color32(255, 255, 255, 255);
			_spriteChatIcon.color = new Color32(255, 255, 255, 255);
		}
		else
		{
			_collider.enabled = false;
			_label.color = new Color32(255, 255, 255, 110);
			_spriteBackGround.color = new Color32(255, 255, 255, 110);
			_spriteChatIcon.color = new Color32(255, 255, 255, 110);
		}
	}

	void SetUniqueIndex(int _uIndex)
	{
		_uniqueIndex = _uIndex;

		//번호 표기
		_labelText.text = string.Format("{0} {1}", LocalTextData.GetLocalText(1309), (_uIndex + 1).ToString());
	}

	void SetClip (bool active)
    {
        _objectClip.SetActive(active);
    }

	#region +++++ Button Click Event ....
	public void OnClick()
	{
		// The parent is activated before it receives the button index.
		_objectParent.SetActive(true);
		_objectParent.SendMessage("OnClickStoryTalkButton", _uniqueIndex);
	}
	#endregion
}
