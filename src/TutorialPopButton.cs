/*
 * Drives a button that opens the tutorial modal for one tutorial group, lighting an effect sprite
 * while any tutorial in that group is still reported false by the user data. On enable, or when a
 * number arrives by message, SetTutorial requires a newbie state of 5, a positive group and the
 * check flag before SetButton looks the group up. A click activates the modal found through
 * FindObjectManager, then sends it this button and the group index.
 */
using UnityEngine;

public class TutorialPopButton : MonoBehaviour 
{
	public GameObject _objectEffSprite;
	public TutorialNumber _groupNum;
	public bool _enableGroupNumCheck = true;
	
    private GameObject _objectTutorialModal;
    private TutorialGroupBasicList _groupBasicList;

	#region System

	private void OnEnable ()
	{
		SetTutorial();
	}

	#endregion

	// Setter
	
	private void SetTutorialNumber( int _tutorialNum)
	{
		_groupNum = (TutorialNumber)_tutorialNum;
		SetTutorial();
	}

	private void SetTutorial()
	{
		if(UserDataManager.UserData.GetNewbieState() == 5 && (int)(_groupNum) > 0 && _enableGroupNumCheck == true)
        {
            GameUtil.Log("TutorialButton SetGroupNumber :" + (int)(_groupNum));
            SetGroupNumber((int)(_groupNum));
        }
	}
	
	private void SetGroupNumber( int _num)
	{
		_groupNum = (TutorialNumber)_num;
		SetButton();
	}
	
	private GameObject GetTutorialModal()
	{
		// The modal is searched for only once and then cached.
		if(_objectTutorialModal == null && FindObjectManager.instance != null)
		{
			_objectTutorialModal = FindObjectManager.instance.GetObject("TutorialWindow - Modal");
		}
		return _objectTutorialModal;
	}

	
	private void SetButton()
	{
		_groupBasicList = TutorialData.GetTutorialGroupBasicListByGroupIndex((int)_groupNum);
		
		if(_groupBasicList == null)
		{
			GameUtil.Log("TutorialSetup Error _groupList is null :" + _groupNum);
			gameObject.SetActive(false);
			return;
		}
        
		// A negative tutorial index on the first entry hides the whole button.
		if(_groupBasicList._groupList[0]._tutorialIndex < 0)
		{
			gameObject.SetActive(false);
			return;		
		}
		bool _btutorial = false;
		
		// The loop stops at the first index the user data reports false. For example, indices
		// reporting true then false give _btutorial true at i = 1.
		for(int i = 0, max = _groupBasicList._groupList.Count; i < max; ++i)
		{
			if(UserDataManager.UserData._isTutorial(_groupBasicList._groupList[i]._tutorialIndex) == false)
			{
				_btutorial = true;
				break;
			}
		}
		
		if(_objectEffSprite != null)
		{
			_objectEffSprite.SetActive(_btutorial);
		}
		
	}

	public void OnClickTutorialButton()
	{
		if(GetTutorialModal() == null)
		{
			return;
		}
		
		GetTutorialModal().SetActive(true);
		GetTutorialModal().SendMessage("SetReciveObject", gameObject);
		GetTutorialModal().SendMessage("SetGroupIndex", (int)(_groupNum));
	}

}
