using UnityEngine;

/// <summary>
/// A rune grade up target's material slot, as the character and soul item slots are: shows the rune of the inventory
/// index its row gives it (0 leaves it empty) on a rune icon, and a tap on that icon sends its row OnUnSelectStuff with
/// the index, which takes the material back.
/// </summary>
public class EquipGrowStuffIcon : MonoBehaviour
{
	public GameObject _objectFocus;

	private GameObject _objectEquipIcon;
	private GameObject _objectEventTrigger;

	void Awake()
	{
		_objectEquipIcon = Instantiate(Resources.Load("Prefabs/Icon/EquipIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		_objectEquipIcon.transform.parent = transform;
		_objectEquipIcon.transform.localPosition = Vector3.zero;
		_objectEquipIcon.SendMessage("SetEventTrigger", gameObject);
		_objectEquipIcon.SetActive(false);
	}

	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	void SetFocus(bool _active)
	{
		_objectFocus.SetActive(_active);
	}

	void SetInvenIndex(uint _index)
	{
		EquipInvenBasic _equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex(_index);
		_objectEquipIcon.SetActive(_equipInvenBasic != null);
		if (_equipInvenBasic != null)
		{
			_objectEquipIcon.SendMessage("SetUniqueIndex", _index);
			_objectEquipIcon.SendMessage("SetEquipmentBasic", _equipInvenBasic.GetBasic());
		}
	}

	void OnSelectTrigger(uint _uniqueIndex)
	{
		_objectEventTrigger.SendMessage("OnUnSelectStuff", _uniqueIndex);
	}
}
