/*
 * Hosts the character reward list popup. SetData shows and initializes the item list, a row's
 * claim button reaches OnGetReward, and the server reply's callback refreshes each related view
 * that is currently active. Hiding the window also hides its item list.
 */
using UnityEngine;

public class DictionaryCharRewardWindow : MonoBehaviour
{
	public GameObject	_objectItemList;
	public GameObject	_objectCharSetContain;
	public GameObject	_objectDictionaryCharItemList;

	private	CharDictionaryBasic		_dictionaryBasic;

	public	void	OnClickClose()
	{
		gameObject.SetActive(false);
	}

	private	void	OnDisable()
	{
		_objectItemList.SetActive(false);
	}

	private void	SetData(CharDictionaryBasic _dictionaryBasic)
	{
		this._dictionaryBasic = _dictionaryBasic;

		_objectItemList.SetActive(true);
		_objectItemList.SendMessage("Initialize", _dictionaryBasic);
	}

	private void	OnGetReward()
	{
		// Sends the claim with the character's unique code; the list refresh waits for
		// OnCompleteGetReward.
		WebServerModule.instance.Request(new RewardCharCollectionRequest(_dictionaryBasic._charBasic.GetUniqueCode(), OnCompleteGetReward));
	}

	private	void	OnCompleteGetReward()
	{
		// Each view is refreshed only when active in the hierarchy, because inactive ones are
		// refreshed when next set up.
		if (_objectItemList.activeInHierarchy == true)
			_objectItemList.SendMessage("UpdateGridItem");

		if (_objectCharSetContain.activeInHierarchy == true)
			_objectCharSetContain.SendMessage("SetIssueIconList");

		if (_objectDictionaryCharItemList.activeInHierarchy == true)
			_objectDictionaryCharItemList.SendMessage("UpdateGridItem");
	}
}
