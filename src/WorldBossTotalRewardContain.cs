/*
 * Fills the three point-reward slots of the world boss total-reward window and opens its grade
 * grid. SelectWindow shows the panel, sends Initialize to the grid, then calls SetReward.
 * SetReward reads the reward list, creates an icon prefab for each slot the first time, and
 * parents it under that slot's transform. On every call it then pushes the icon data and the
 * display name for each slot. The created icons are kept in _objectRewardIcons, so later calls
 * reuse them.
 */
using UnityEngine;

public class WorldBossTotalRewardContain : MonoBehaviour {
	
	public GameObject[] _objectRewardName;
	public Transform[] _transformRewardIcon;

	public GameObject _objectPanel;
	public GameObject _objectGrid;

	private GameObject[] _objectRewardIcons;

	/// <summary>
	/// Only indices 6 and 7 are read here, by GetRewardIcon, to build prefab paths under
	/// Prefabs/Icon/.
	/// </summary>
	private string[] _stringIconName = {
		string.Empty,
		"CharIcon",
		"EquipIcon",
		string.Empty,
		string.Empty,
		string.Empty,
		"ItemIcon",
		"CurrencyIcon",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	private void Awake() {
		// One cache entry per slot transform; SetReward indexes slots 0 to 2, so at least three
		// transforms and three name objects are needed.
		_objectRewardIcons = new GameObject[_transformRewardIcon.Length];
	}

	private void SelectWindow() {

		_objectPanel.SetActive(true);
		// SendMessage reaches any component on the grid with a method of that name, private ones
		// included.
		_objectGrid.SendMessage("Initialize");

		SetReward();
	}

	private void UnSelectWindow() {
		_objectPanel.SetActive(false);
	}

	private void SetReward() {

		WorldBossRewardBasicList data = WorldBossData.GetWorldBossRewardBasicList();
		if(data == null) {
			// Without reward data nothing is touched, so icons and names from an earlier call stay
			// on screen.
			return;
		}

		// A slot's icon is built only while its entry is null, so the prefab picked on first
		// creation stays for later calls.
		if(_objectRewardIcons[0] == null) {
			_objectRewardIcons[0] = GetRewardIcon(data._pointRewardType1);

			// GetRewardIcon returns null for types it does not map; such a slot gets no icon.
			if(_objectRewardIcons[0] != null) {
				Transform t = _objectRewardIcons[0].transform;
				// Reparenting keeps the world transform, so scale and position are reset
				// afterwards to sit at the slot's origin at unit scale.
				t.parent = _transformRewardIcon[0];
				t.localScale = Vector3.one;
				t.localPosition = Vector3.zero;
			}
		}

		if(_objectRewardIcons[1] == null) {

			_objectRewardIcons[1] = GetRewardIcon(data._pointRewardType2);
			
			if(_objectRewardIcons[1] != null) {
				Transform t = _objectRewardIcons[1].transform;
				t.parent = _transformRewardIcon[1];
				t.localScale = Vector3.one;
				t.localPosition = Vector3.zero;
			}
		}
		
		if(_objectRewardIcons[2] == null) {

			_objectRewardIcons[2] = GetRewardIcon(data._pointRewardType3);
			
			if(_objectRewardIcons[2] != null) {
				Transform t = _objectRewardIcons[2].transform;
				t.parent = _transformRewardIcon[2];
				t.localScale = Vector3.one;
				t.localPosition = Vector3.zero;
			}
		}

		// GetRewardIcon and SetRewardIconItem handle the same set of types, so a slot left null is
		// never messaged.
		SetRewardIconItem(_objectRewardIcons[0], data._pointRewardType1, data._pointRewardCode1);
		SetRewardIconItem(_objectRewardIcons[1], data._pointRewardType2, data._pointRewardCode2);
		SetRewardIconItem(_objectRewardIcons[2], data._pointRewardType3, data._pointRewardCode3);

		// Names are refreshed on every call; a type with no name mapping gets an empty string.
		_objectRewardName[0].SendMessage("SetText", GetRewardName(data._pointRewardType1, data._pointRewardCode1));
		_objectRewardName[1].SendMessage("SetText", GetRewardName(data._pointRewardType2, data._pointRewardCode2));
		_objectRewardName[2].SendMessage("SetText", GetRewardName(data._pointRewardType3, data._pointRewardCode3));
	}

	private string GetRewardName(int _type, int _code) {

		// The int is cut to a byte before the enum cast, so values above 255 wrap, e.g. 263
		// becomes 7.
		ElementType type = (ElementType)((byte)_type);

		switch(type) {

			case ElementType.ET_RESOURCES: {
				
				ResourcesBasic itemData = ResourcesData.GetResourcesBasicByCode(_code);
				if(itemData == null) {
					return string.Empty;
				}
				
				return itemData._nameNoneBB;
			}
			
			// These cases pass the raw type to the currency-name lookup; escort stone, energy,
			// medal and monster horn get an icon but fall to the empty-name default.
			case ElementType.ET_DUELSWORD:
			case ElementType.ET_GOLD:
			case ElementType.ET_JEWELRY:
			case ElementType.ET_MOVEMENT:
			case ElementType.ET_HONORPOINT:
			case ElementType.ET_ARENASWORD:
			case ElementType.ET_NEWSTAR_DUELSWORD: {
				return LocalTextData.GetCurrencyNameNoneBB(_type);
			}

			default: {
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// Resources get the index-6 prefab, the listed currencies the index-7 prefab, and any other
	/// type null.
	/// </summary>
	private GameObject GetRewardIcon(int _type) {

		switch((ElementType)((byte)_type)) {
			
			case ElementType.ET_RESOURCES: {
				return Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[6], typeof(GameObject)) as GameObject, 
				            Vector3.zero, Quaternion.identity) as GameObject;
			}
				
			case ElementType.ET_DUELSWORD:
			case ElementType.ET_GOLD:
			case ElementType.ET_JEWELRY:
			case ElementType.ET_ESCORTSTONE:
			case ElementType.ET_ENERGY:
			case ElementType.ET_MOVEMENT:
			case ElementType.ET_MEDAL:
			case ElementType.ET_HONORPOINT:
			case ElementType.ET_ARENASWORD:
			case ElementType.ET_NEWSTAR_DUELSWORD:
			case ElementType.ET_MONSTER_HORN: {
				return Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[7], typeof(GameObject)) as GameObject, 
				                   Vector3.zero, Quaternion.identity) as GameObject;
			}

			default: {
				return null;
			}
		}
	}

	private void SetRewardIconItem(GameObject _objectIcon, int _type, int _code) {
		
		// The same byte cast as GetRewardName, so the type chosen here matches the icon chosen in
		// GetRewardIcon.
		ElementType type = (ElementType)((byte)_type);
		
		switch(type) {
		
			case ElementType.ET_RESOURCES: {
				
				ResourcesBasic itemData = ResourcesData.GetResourcesBasicByCode(_code);
				// A resource code with no table entry leaves the icon without data.
				if(itemData != null) {
					_objectIcon.SendMessage("SetResourcesInvenBasic", itemData );
				}
				
			} break;
			
			case ElementType.ET_DUELSWORD:
			case ElementType.ET_GOLD:
			case ElementType.ET_JEWELRY:
			case ElementType.ET_ESCORTSTONE:
			case ElementType.ET_ENERGY:
			case ElementType.ET_MOVEMENT:
			case ElementType.ET_MEDAL:
			case ElementType.ET_HONORPOINT:
			case ElementType.ET_ARENASWORD:
			case ElementType.ET_NEWSTAR_DUELSWORD:
			case ElementType.ET_MONSTER_HORN: {
				// Currency icons get the raw type and a second argument of 0.
				_objectIcon.SendMessage("SetCurrencyIcon", new CurrencyIconData(_type, 0) );
			} break;
		}
	}
}
