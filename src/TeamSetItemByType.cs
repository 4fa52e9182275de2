/*
 * A team set row without a set icon. Awake builds three portraits centered on x 265.
 * SetCharDeckSetBasic hides six decoration objects and every portrait, then calls SetParty to fill
 * portraits from the member list. Portrait clicks come back through OnSelectTrigger and are
 * forwarded to the registered trigger object. Unlike TeamSetItem, it does not count owned members.
 */
using UnityEngine;
using System;

public class TeamSetItemByType : MonoBehaviour
{
	public GameObject		_objectNumber;
	public GameObject		_objectMultiply;
	public GameObject		_objectKingdom;
	public GameObject		_objectStar;
	public GameObject		_objectCharType;
	public GameObject		_objectHelp;
	public UILabel			_labelStarNum;

	private CharDeckSetBasic	_charDeckSetBasic	= null;

	private GameObject			_objectEventTrigger	= null;

	private int					_maxCharIcon		= 3;
	private System.Collections.Generic.List<GameObject>	_itemList = new System.Collections.Generic.List<GameObject>();

	void Awake()
	{
		// The offset is half the row width, 3 × 92 × 0.5 = 138, so startXPos is 127 and the
		// portraits sit at 127, 219 and 311.
		float startPosOffset	= (_maxCharIcon * 92) * 0.5f;
		float startXPos			= 265.0f - startPosOffset;

		Transform tfBase = this.transform;

		GameObject obj;
		Transform tf;

		for(int i=0; i<_maxCharIcon; i++)
		{
			obj = (GameObject) Instantiate(
				Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

			tf						= obj.transform;
			tf.parent				= tfBase;
			tf.localPosition		= new Vector3(startXPos + (i * 92.0f), 0.0f, 0.0f);
			tf.localScale			= new Vector3(0.9f, 0.9f, 0.0f);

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
		_charDeckSetBasic	= _basic;

		// These six objects are only ever hidden in this class; nothing shown here turns them back
		// on.
		_objectNumber.SetActive(false);
		_objectMultiply.SetActive(false);
		_objectKingdom.SetActive(false);
		_objectStar.SetActive(false);
		_objectCharType.SetActive(false);
		_objectHelp.SetActive(false);

		// Hiding every portrait lets SetParty reuse them from the first inactive one without
		// leftovers from a previous set.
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

		int nCount		= _charDeckSetBasic._charCodeList.Count;
		int byteCode	= 0;
		int uniqueId	= 0;
		CharBasic charBasic	= null;

		for(int i=0; i<nCount; i++)
		{
			byteCode			= _charDeckSetBasic._charCodeList[i];
			// Codes below 10 give an id of 0 and are skipped without taking a portrait.
			uniqueId			= byteCode / 10;

			if(uniqueId == 0)
			{
				continue;
			}

			// With all three portraits active, a later member finds no slot and is not shown.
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

					// An owned member's portrait is enabled and an unowned one's is disabled.
					if(CharInvenManager.GetCharInvenByUniqueCode(uniqueId) != null)
					{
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

		// Forwards the full character code stored at that list position.
		_objectEventTrigger.SendMessage("SelectCharacterViewByCode", _charDeckSetBasic._charCodeList[(int)_uniqueIndex]);
	}
}
