/*
 * Shows one row of a tutorial list, with a check box, a title and an arrow, filled from a tutorial
 * group entry or hidden when the row is empty. The setters and fill methods are private and called
 * nowhere here, so they can only be reached by message. A click sends the stored group index to
 * the receiver object's SelectTutorial.
 */
using UnityEngine;

public class TutorialGridListItem : MonoBehaviour
{
	public UISprite _spriteCheckBox;
	public UILabel _labelTitle;
	public GameObject _objectArrow;
	
	// Event Reciver object - itemlist modal
	private GameObject _eventTriggerObject;
	
	private TutorialGroupBasic _basic;
	
	// List Index
	private int _groupIndex;

    private void SetEventTrigger ( GameObject _object )
	{
		_eventTriggerObject = _object;	
	}

	private void SetGroupIndex ( int _Index )
	{
		_groupIndex = _Index;
	}

	// Clicks
	public void OnClickListItem()
	{
		// This needs SetEventTrigger to have run first, because with no receiver stored
		// _eventTriggerObject is null.
		_eventTriggerObject.SendMessage("SelectTutorial", _groupIndex);
	}

	// Creates
	private void CreateInvenBasic(TutorialGroupBasic _data)
	{
		
		_basic = _data;

		// All three parts are switched on here, so a row that NoneInvenBasic hid earlier is shown
		// again.
		_spriteCheckBox.gameObject.SetActive(true);
		_labelTitle.gameObject.SetActive(true);
        _objectArrow.SetActive(true);

		// When the user data reports this tutorial index as true, the row gets the
		// "tutorial_issue2" sprite and the lighter title colour (140, 107, 0). Otherwise it gets
		// "tutorial_issue" and the darker colour (66, 42, 0).
		if(UserDataManager.UserData._isTutorial(_data._tutorialIndex))
		{
			_spriteCheckBox.spriteName = "tutorial_issue2";
			_labelTitle.color = new Color32( 140, 107, 0 , 255);
		}
		else
		{
			_spriteCheckBox.spriteName = "tutorial_issue";
			_labelTitle.color = new Color32( 66, 42, 0 , 255);
		}
		_labelTitle.text = _basic._tutorialName;
	}

	// None
	private void NoneInvenBasic()
	{
		_labelTitle.gameObject.SetActive(false);
		_spriteCheckBox.gameObject.SetActive(false);
        _objectArrow.SetActive(false);
	}
}
