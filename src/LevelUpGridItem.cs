/*
 * Fills one slot of a character grid. Awake creates a hidden CharIcon child once. SetInvenIndex
 * then either shows the empty placeholder for index 0, or looks up that inventory character and
 * fills the icon through SendMessage calls. SetEventTrigger should come first, because
 * CreateButton passes along whatever trigger is stored at that moment.
 */
using UnityEngine;

public class LevelUpGridItem : MonoBehaviour 
{
	public GameObject _objectNull;

	private GameObject _objectCharIcon;
	private GameObject _objectEventTrigger;

	private CharInvenBasic _charInvenBasic;

	void Awake() 
	{
		// The icon is loaded from Resources and parented with unit scale at the local origin, so
		// it sits on the slot itself.
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

		Transform _trans = _objectCharIcon.transform;
		_trans.parent = transform;
		_trans.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_trans.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		_objectCharIcon.SetActive(false);
	}

	void OnDestroy()
	{
		StopAllCoroutines();
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void OnEnable()
	{
		StopAllCoroutines();
	}

	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	void SetInvenIndex(uint _index)
	{
		if(_index == 0)
		{
			_charInvenBasic = null;
			
			_objectNull.SetActive(true);
			_objectCharIcon.SetActive(false);
		}
		else 
		{
			_objectNull.SetActive(false);
			_objectCharIcon.SetActive(true);
			
			_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);
			
			// Only a character that is found refills the icon.
			if(_charInvenBasic == null)
				GameUtil.Log("LevelUpGridItem - SetInvenIndex Inven = null");
			else
				CreateButton();
		}
	}

	void CreateButton()
	{	// 캐릭터 인덱스 유무로 판별하기.
		if(_charInvenBasic != null)
		{
			CharBasic _basic = _charInvenBasic.GetCharBasic();

			if(_basic == null)	// 베이직이 null
			{
				GameUtil.Log("LevelUpGridItem - CreateButton Char 1 = null");
			}
			else			
			{
				_objectCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
				_objectCharIcon.SendMessage("SetEventTrigger", _objectEventTrigger);
				_objectCharIcon.SendMessage("SetStar", _basic);
				_objectCharIcon.SendMessage( "SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
				_objectCharIcon.SendMessage( "SetCharType", _basic._type);
				_objectCharIcon.SendMessage( "SetCharInvenBasic", _charInvenBasic);
				// The level display also receives the character's max level from its growth info.
				_objectCharIcon.SendMessage( "SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), _basic._growthInfo._maxLevel));
			}
		}
	}
}
