/*
 * Shows one reward slot: an icon chosen by reward type, a character portrait for soul items, a
 * star highlight effect and a failed marker. Icon and highlight objects are created from prefabs
 * the first time a type or star level needs them, then kept for reuse, so a slot holds at most one
 * icon per type. Icons get this object as their event target, and OnSelectTrigger opens a viewer
 * for the reward last passed to SetIcon.
 */
using UnityEngine;

public class PartyRaidRewardItemIcon : MonoBehaviour
{
	public Transform _transformIconPos;

	public GameObject _objectCharIcon;

	public GameObject _objectFailedIcon;

	/// <summary>
	/// Prefab names under Prefabs/Icon, indexed by reward type 0 to 20; an empty entry means that
	/// type has no icon.
	/// </summary>
	private string[] _stringIconName = new string[21]
	{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"CurrencyIcon",
		string.Empty,
		"ItemIcon",
		"CurrencyIcon",
		"CurrencyIcon",
		"CurrencyIcon",
		"CurrencyIcon",
		"CurrencyIcon",
		"CurrencyIcon",
		"CurrencyIcon",
		"CurrencyIcon",
		string.Empty,
		string.Empty,
		"CurrencyIcon",
		"CurrencyIcon",
		"SoulItemIcon",
		string.Empty
	};

	private RandomGoodsBasic _randomGoodsBasic;

	/// <summary>
	/// Cache of created icons with one slot per reward type, filled as needed by GetItemIcon.
	/// </summary>
	private GameObject[] _objectIconList = new GameObject[21];

	private GameObject _objectHighLightFourStar;

	private GameObject _objectHighLightFiveStar;

	public string _fourStarFocursPrefab = "Prefabs/Effect/PartyRaidRewardItemFourStar_eff";

	public string _fiveStarFocursPrefab = "Prefabs/Effect/PartyRaidRewardItemFiveStar_eff";

	public float _itemIconEnableEffectSeconds = 0.2f;

	/// <summary>
	/// Only the highlights are hidden on disable; icons stay as they are.
	/// </summary>
	private void OnDisable()
	{
		if (_objectHighLightFourStar != null)
		{
			_objectHighLightFourStar.SetActive(value: false);
		}
		if (_objectHighLightFiveStar != null)
		{
			_objectHighLightFiveStar.SetActive(value: false);
		}
	}

	private void SetIcon(RandomGoodsBasic _rewardBasic)
	{
		_randomGoodsBasic = _rewardBasic;
		SetHighlight(0);
		SetFailedIcon(_isFailed: false);
		// GetItemIcon returns null for types with no prefab name, so only rewards of the types
		// handled below have an icon object here.
		GameObject itemIcon = GetItemIcon(_rewardBasic._type);
		_objectCharIcon.SetActive(value: false);
		if (itemIcon == null)
		{
			return;
		}
		itemIcon.SetActive(value: true);
		switch (_rewardBasic._type)
		{
		case 6:
		{
			ResourcesBasic resourcesBasicByCode = ResourcesData.GetResourcesBasicByCode(_rewardBasic._code);
			if (resourcesBasicByCode != null)
			{
				itemIcon.SetActive(value: true);
				itemIcon.SendMessage("SetEventTrigger", base.gameObject);
				itemIcon.SendMessage("SetUniqueIndex", (uint)_rewardBasic._code);
				itemIcon.SendMessage("SetResourcesInvenBasic", resourcesBasicByCode);
				itemIcon.SendMessage("SetItemCount", _rewardBasic._count);
			}
			break;
		}
		// Currency types share one prefab and receive their type and count through
		// CurrencyIconData.
		case 4:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 17:
		case 18:
			itemIcon.SetActive(value: true);
			itemIcon.SendMessage("SetEventTrigger", base.gameObject);
			itemIcon.SendMessage("SetUniqueIndex", (uint)_rewardBasic._code);
			itemIcon.SendMessage("SetCurrencyIcon", new CurrencyIconData(_rewardBasic._type, _rewardBasic._count));
			itemIcon.SendMessage("SetItemCount", _rewardBasic._count);
			break;
		// Soul items also show the character's first design icon next to the reward and choose a
		// highlight from the character's group code.
		case 19:
		{
			SoulItemExtendsData soulItemExtendsData = new SoulItemExtendsData(_rewardBasic._code);
			if (soulItemExtendsData.GetBasic() != null)
			{
				itemIcon.SetActive(value: true);
				itemIcon.SendMessage("SetEventTrigger", base.gameObject);
				itemIcon.SendMessage("SetUniqueIndex", (uint)_rewardBasic._code);
				itemIcon.SendMessage("SetSoulItemExtendsData", soulItemExtendsData);
				itemIcon.SendMessage("SetBackGoundSacle", Vector3.one);
				CharBasic charBasicByUniqueCode = CharInfoData.GetCharBasicByUniqueCode(soulItemExtendsData.GetBasic()._charUniqueCode);
				_objectCharIcon.SetActive(value: true);
				_objectCharIcon.SendMessage("ChangeSpriteByPath", charBasicByUniqueCode.GetCharDesignBasic(0)._uiIconImageName);
				SetHighlight(charBasicByUniqueCode._groupCode);
			}
			break;
		}
		}
	}

	private void SetEmpty()
	{
		DisableItemIcon();
		SetHighlight(0);
		_objectFailedIcon.SetActive(value: false);
	}

	private void SetFailedIcon(bool _isFailed)
	{
		_objectFailedIcon.SetActive(_isFailed);
	}

	private void SetHighlight(int _groupCode)
	{
		// Codes below the configured threshold get no effect, and at or above it only 4 and 5 have
		// one; e.g. a threshold of 4 with code 5 shows the five-star effect.
		if (_groupCode < PartyRaidData.Data._rewardHighlightGroupCode)
		{
			return;
		}
		switch (_groupCode)
		{
		case 4:
			SetHigLightObject(ref _objectHighLightFourStar, _fourStarFocursPrefab);
			break;
		case 5:
			SetHigLightObject(ref _objectHighLightFiveStar, _fiveStarFocursPrefab);
			break;
		}
	}

	/// <summary>
	/// Creates the effect once under this slot and stores it through the ref so later calls reuse
	/// it, then shows it.
	/// </summary>
	private void SetHigLightObject(ref GameObject _objectHighLight, string _prefabPath)
	{
		if (_objectHighLight == null)
		{
			_objectHighLight = UnityEngine.Object.Instantiate((GameObject)Resources.Load(_prefabPath, typeof(GameObject)), Vector3.zero, Quaternion.identity);
			Transform highLightTransform = _objectHighLight.transform;
			highLightTransform.parent = base.transform;
			highLightTransform.localScale = Vector3.one;
			highLightTransform.localPosition = Vector3.zero;
		}
		_objectHighLight.SetActive(value: true);
	}

	/// <summary>
	/// Hides every cached icon, both highlights and the portrait, but keeps the objects for reuse.
	/// </summary>
	private void DisableItemIcon()
	{
		int i = 0;
		for (int iconCount = _objectIconList.Length; i < iconCount; i++)
		{
			if (_objectIconList[i] != null && _objectIconList[i].activeInHierarchy)
			{
				_objectIconList[i].SetActive(value: false);
			}
		}
		if (_objectHighLightFourStar != null)
		{
			_objectHighLightFourStar.SetActive(value: false);
		}
		if (_objectHighLightFiveStar != null)
		{
			_objectHighLightFiveStar.SetActive(value: false);
		}
		_objectCharIcon.SetActive(value: false);
	}

	private GameObject GetItemIcon(int _type)
	{
		// Types out of range or with no prefab name return null, which SetIcon treats as no icon.
		if (_type < 0 || _type >= 21)
		{
			return null;
		}
		if (string.IsNullOrEmpty(_stringIconName[_type]))
		{
			return null;
		}
		if (_objectIconList[_type] != null)
		{
			return _objectIconList[_type];
		}
		_objectIconList[_type] = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/Icon/" + _stringIconName[_type], typeof(GameObject)), Vector3.zero, Quaternion.identity);
		Transform iconTransform = _objectIconList[_type].transform;
		iconTransform.parent = _transformIconPos;
		iconTransform.localScale = Vector3.one;
		iconTransform.localPosition = Vector3.zero;
		return _objectIconList[_type];
	}

	private void OnSelectTrigger(uint _uniqueIndex)
	{
		if ((bool)FindObjectManager.instance)
		{
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(_randomGoodsBasic._type, _randomGoodsBasic._code, _randomGoodsBasic._count, 0u, 0u, null, null, "OnCompleteClose"));
		}
	}
}
