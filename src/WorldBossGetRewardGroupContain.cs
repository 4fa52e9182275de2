/*
 * Shows the player's group and rank from the previous world boss, with a single reward icon. Awake
 * instantiates a hidden icon prefab under the icon position for each product type index that has a
 * name in _stringIconName. SetData stores the reward and fills the rank, group text and group
 * icon. It then hides any shown icon and turns on the one for the reward's type.
 */
using UnityEngine;

public class WorldBossGetRewardGroupContain : MonoBehaviour 
{
	public GameObject _objectGroupIcon;
	public GameObject _objectGroupNumber;
	public GameObject _objectRank;

	public Transform _transformIconPos;

	private RandomGoodsBasic _rewardGoodsBasic;

	/// <summary>
	/// Indexed by product type value. Slots with no prefab name stay null.
	/// </summary>
	private GameObject[] _objectIconList = new GameObject[(int)ProductType.PT_MAX];
	/// <summary>
	/// Prefab names under Prefabs/Icon, listed by product type index. An empty entry means that
	/// type gets no icon object.
	/// </summary>
	private string[] _stringIconName =
	{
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
		string.Empty,
	};

	private void Awake()
	{
		for (int i = 0; i < (int)ProductType.PT_MAX; ++i)
		{
			if (string.IsNullOrEmpty(_stringIconName[i]) == true)
			{
				continue;
			}

			_objectIconList[i] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[i], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

			Transform tr = _objectIconList[i].transform;
			tr.parent = _transformIconPos;
			tr.localScale = Vector3.one;
			tr.localPosition = Vector3.zero;

			_objectIconList[i].SetActive(false);
		}
	}

	private void SetData(RandomGoodsBasic _rewardBasic)
	{
		_rewardGoodsBasic = _rewardBasic;

		SetRank();
		SetReward();
	}

	private void SetRank()
	{
		int prevGroup = WorldBossManager.RewardInfo._prevGroup;

		WorldBossGroupRewardBasic groupRewardBasic = WorldBossData.GetWorldBossGroupRewardBasic(prevGroup);
		// With no group reward record, the rank, group number and group icon keep their previous
		// values.
		if (groupRewardBasic == null)
		{
			return;
		}

		// Shows the rank number followed by a localised text, separated by a space.
		_objectRank.SendMessage("SetText", string.Format("{0} {1}", WorldBossManager.RewardInfo._prevRank, LocalTextData.GetLocalText(85)));
		_objectGroupNumber.SendMessage("SetText", WorldBossData.GetWorldBossGroupText(prevGroup));
		_objectGroupIcon.SendMessage("ChangeSpriteByPath", groupRewardBasic._groupIconPath);
	}

	private void SetReward()
	{
		for (int i = 0; i < (int)ProductType.PT_MAX; ++i)
		{
			if (_objectIconList[i] == null)
			{
				continue;
			}

			// Inactive icons are skipped, so the net effect is that every icon is hidden before
			// the new one is shown.
			if (_objectIconList[i].activeInHierarchy == false)
			{
				continue;
			}

			_objectIconList[i].SetActive(false);
		}

		SetIcon(_rewardGoodsBasic._type, _rewardGoodsBasic._code, _rewardGoodsBasic._count);
	}

	private void SetIcon(int _type, int _code, int _count)
	{
		// Item rewards look up their resource record and use the icon at their own type index. All
		// listed currency-like types share the PT_MONEY icon slot and pass their real type to
		// CurrencyIconData. Any other type, or an item with no resource record, shows no icon.
		switch (_type)
		{
			case (int)ProductType.PT_ITEM:
			{
				ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_code);
				if (resourcesBasic != null)
				{
					_objectIconList[_type].SetActive(true);
					_objectIconList[_type].SendMessage("SetResourcesInvenBasic", resourcesBasic);
					_objectIconList[_type].SendMessage("SetItemCount", _count);
				}
			}
			break;

			case (int)ProductType.PT_MONEY:
			case (int)ProductType.PT_ACHIEVE_POINT:
			case (int)ProductType.PT_VIP_POINT:
			case (int)ProductType.PT_WORK_MEMBER_ABILITY:
			case (int)ProductType.PT_GACHA_COIN:
			case (int)ProductType.PT_TICKET_FRIENDSHIP_ADV_SKILL:
			case (int)ProductType.PT_TICKET_ABILITY_ADV_SKILL:
			case (int)ProductType.PT_ABILITY_POINT:
			case (int)ProductType.PT_REMOVE_POS_EQUIP_ITEM:
			case (int)ProductType.PT_ADVENTURE_TICKET:
			case (int)ProductType.PT_ADVENTURE_EXP:
			{
				_objectIconList[(int)ProductType.PT_MONEY].SetActive(true);
				_objectIconList[(int)ProductType.PT_MONEY].SendMessage("SetCurrencyIcon", new CurrencyIconData(_type, _count));
				_objectIconList[(int)ProductType.PT_MONEY].SendMessage("SetItemCount", _count);
			}
			break;
		}
	}
}
