/*
 * On Awake, builds a help list of mileage tiers once. Each slot gets a name and a count, and a
 * clickable item icon is placed for each tier that has a random box entry. Clicking an icon opens
 * a card viewer for it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MileageHelpWindow : MonoBehaviour {
	public Transform[] _transformIconList;
	public UILabel[] _labelMileageCountList;

	void Awake ()
	{
		List<MileageBasic> _mileageBasicList = MileageData.GetMileageList ();
		for(int i=0, iMax = _mileageBasicList.Count; i < iMax; ++i)
		{
			// Tiers beyond the slot arrays are skipped. Icon slots and count slots are checked
			// separately, so the two arrays may differ in length.
			if(i < _transformIconList.Length)
			{
				_transformIconList[i].SendMessage("SetText", _mileageBasicList[i]._name);

				RandomBoxBasic _randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_mileageBasicList[i]._itemCode);

				if(_randomBoxBasic != null)
				{
					GameObject _item = Instantiate (Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
					Transform _itemTransform = _item.transform;
					_itemTransform.parent = _transformIconList[i];
					_itemTransform.localScale = Vector3.one;
					_itemTransform.localPosition = new Vector3(0.0f, 42.0f, 0.0f);
					_item.SetActive(true);
					_item.SendMessage("SetRandomBoxBasic", _randomBoxBasic);
					// Makes the icon report clicks to this object; they arrive in OnSelectTrigger
					// with the unique index set on the next line.
					_item.SendMessage("SetEventTrigger", gameObject);
					_item.SendMessage("SetUniqueIndex", (uint)_randomBoxBasic._index);
				}
			}

			if(i < _labelMileageCountList.Length)
			{
				_labelMileageCountList[i].text = _mileageBasicList[i]._mileageCount.ToString();
			}
		}
	}

	void OnEnable ()
	{
		BackButtonManager.OpenWindow(gameObject);
	}

	void OnDisable ()
	{
		BackButtonManager.CloseWindow(gameObject);
	}

	void OnSelectTrigger (uint _index)
	{
		if(FindObjectManager.instance != null)
		{
			// The viewer opens only when the manager instance exists.
			FindObjectManager.instance.SetViewer(new ViewerCardInfo (5, (int)_index, 1, 0u, 0u, null, null, "OnCompleteClose", false, 0 ));
		}
	}

	public void OnClose ()
	{
		gameObject.SetActive(false);
	}
}
