/*
 * Shows one team set: its name, effect text, a set icon and up to three member portraits. Awake
 * builds the icon and portraits once. SetCharDeckSetBasic stores the set, fills the labels, hides
 * every portrait and calls SetParty, which re-enables one portrait per listed member and marks
 * which members are owned. A portrait click comes back as OnSelectTrigger with that member's list
 * position, which is forwarded to the object registered through SetEventTrigger.
 */
using UnityEngine;
using System;

public class TeamSetItem : MonoBehaviour
{
	public UILabel			_labelName;
	public UILabel			_labelSetEffect;

	private CharDeckSetBasic	_charDeckSetBasic		= null;
	/// <summary>
	/// Read only in Awake, when the set icon is placed.
	/// </summary>
	public Vector3				_iconPosition			= new Vector3(-425.0f, 0.0f, 0.0f);

	private GameObject			_objectSetIcon = null;
	private GameObject			_objectEventTrigger		= null;

	private System.Collections.Generic.List<GameObject>	_itemList = new System.Collections.Generic.List<GameObject>();

	/// <summary>
	/// The portrait count is fixed in Awake, so members beyond this many get no portrait.
	/// </summary>
	private int					_maxCharIcon			= 3;
	private float				_startXPos				= 250.0f;

	void Awake()
	{
		_objectSetIcon = (GameObject)Instantiate(
			Resources.Load("Prefabs/Icon/DeckSetIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

		Transform tfSetIcon = _objectSetIcon.transform;

		tfSetIcon.parent				= this.transform;
		tfSetIcon.localScale			= Vector3.one;
		tfSetIcon.localPosition		= _iconPosition;

		_objectSetIcon.SendMessage("OnColliderEnabled", false);

		Transform tfBase = this.transform;
		GameObject obj;
		Transform tf;

		for(int i=0; i<_maxCharIcon; i++)
		{
			obj = (GameObject) Instantiate(
				Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

			tf						= obj.transform;
			tf.parent				= tfBase;
			// Portraits sit 92 apart starting at _startXPos, so they land at 250, 342 and 434.
			tf.localPosition		= new Vector3(_startXPos + (i * 92.0f), 0.0f, 0.0f);
			tf.localScale			= new Vector3(0.9f, 0.9f, 0.0f);

			// Each portrait reports its index back through OnSelectTrigger, which uses it to index
			// _charCodeList; SetParty replaces this list position with its member's position.
			obj.SendMessage("SetUniqueIndex", (uint)_itemList.Count);
			obj.SendMessage("SetEventTrigger", this.gameObject);

			obj.SetActive(false);
			_itemList.Add(obj);
		}
	}

	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger	= _object;
	}

	void SetCharDeckSetBasic(CharDeckSetBasic _basic)
	{
		// _basic must be non-null, because _name and later _charCodeList are read without checks.
		_charDeckSetBasic	= _basic;

		_labelName.text		= _charDeckSetBasic._name;

		SetStatValue();

		_objectSetIcon.SendMessage("SetCharDeckSetBasic", _charDeckSetBasic);

		// Hiding every portrait first lets SetParty take the first inactive one, so a shorter new
		// set leaves no stale portraits behind.
		for(int i=0; i<_itemList.Count; i++)
		{
			_itemList[i].SetActive(false);
		}

		SetParty();
	}

	void SetParty()
	{
		if(_charDeckSetBasic._charCodeList.Count == 0)
		{
			return;
		}

		int charInvenCount	= 0;

		int nCount		= _charDeckSetBasic._charCodeList.Count;
		int byteCode	= 0;
		int uniqueId	= 0;
		CharBasic charBasic	= null;

		for(int i=0; i<nCount; i++)
		{
			byteCode			= _charDeckSetBasic._charCodeList[i];
			// For example, code 12345 gives 1234. Codes below 10 give 0 and are skipped, so that
			// list position gets no portrait.
			uniqueId			= byteCode / 10;

			if(uniqueId == 0)
			{
				continue;
			}

			// Takes the first inactive portrait. Once all are active the inner loop finds none and
			// the member is not shown.
			for(int j=0; j<_itemList.Count; j++)
			{
				if(_itemList[j].activeSelf == false)
				{
					_itemList[j].SetActive(true);
					// The portrait is tagged with its member's _charCodeList position, which
					// OnSelectTrigger reads.
					_itemList[j].SendMessage("SetUniqueIndex", (uint)i);

					charBasic			= CharInfoData.GetCharBasicByCode(byteCode);

					if(charBasic != null)
					{
						_itemList[j].SendMessage("SetStar", charBasic);
						_itemList[j].SendMessage("DisableLevel");
						_itemList[j].SendMessage("SetCharPath", charBasic.GetCharDesignBasic(0)._uiIconImageName);
						_itemList[j].SendMessage("SetCharType", charBasic._type);
					}

					// Ownership is checked by the divided id, not the full code, and each owned
					// member adds to the count that the set icon uses.
					if(CharInvenManager.GetCharInvenByUniqueCode(uniqueId) != null)
					{
						charInvenCount++;
						_itemList[j].SendMessage("SetDisable", false);
					}
					else
					{
						_itemList[j].SendMessage("SetDisable", true);
					}
					break;
				}
			}
		}

		bool	disable = true;

		// The set icon is enabled only when more than one listed member is owned: two owned
		// enables it, while one owned leaves it disabled.
		if(charInvenCount > 1) 
		{
			disable = false;
		}

		// The set icon is tagged with the set's own code rather than a list position.
		_objectSetIcon.SendMessage("SetUniqueIndex", (uint)_charDeckSetBasic._code);
		_objectSetIcon.SendMessage("SetDisable", disable);
	}

	void SetStatValue()
	{
		if(_charDeckSetBasic == null)
		{
			_labelSetEffect.text	= string.Empty;
			return;
		}

		_labelSetEffect.text	= _charDeckSetBasic._infoText;
	}

	/// <summary>
	/// The index is the _charCodeList position that SetParty tagged the portrait with.
	/// </summary>
	void OnSelectTrigger(uint _uniqueIndex)
	{
		if(_objectEventTrigger == null)
		{
			return;
		}

		if(_charDeckSetBasic == null)
		{
			return;
		}

		// Rejects positions past the list; the parameter is a uint, so it cannot be negative.
		if(_uniqueIndex >= _charDeckSetBasic._charCodeList.Count)
		{
			return;
		}

		// Forwards the full character code from the list, not the id divided by 10.
		_objectEventTrigger.SendMessage("SelectCharacterViewByCode", _charDeckSetBasic._charCodeList[(int)_uniqueIndex]);
	}
}
