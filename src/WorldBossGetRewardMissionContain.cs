/*
 * Shows the mission reward icon, or an empty marker, on the reward screen. Awake builds one hidden
 * icon per named product type, in the same way as the group container. SetData stores the reward,
 * hides the empty marker and shows the icon for the reward's type. SetEmpty hides every icon and
 * shows the marker. OnDisable clears the marker so it does not carry over to the next opening.
 */
using UnityEngine;

public class WorldBossGetRewardMissionContain : MonoBehaviour 
{
	public GameObject _objectEmpty;
	public Transform _transformIconPos;

	private RandomGoodsBasic _rewardGoodsBasic;

	private GameObject[] _objectIconList = new GameObject[(int)ProductType.PT_MAX];
	/// <summary>
	/// Prefab names listed by product type index. Only non-empty entries get an icon object.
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

	private void OnDisable()
	{
		_objectEmpty.SetActive(false);
	}

	private void SetData(RandomGoodsBasic _rewardBasic)
	{
		_rewardGoodsBasic = _rewardBasic;
		// The marker is hidden here as well, because an earlier SetEmpty may have left it on.
		_objectEmpty.SetActive(false);
		SetReward();
	}

	private void SetEmpty()
	{
		InActiveRewardIcon();
		_objectEmpty.SetActive(true);
	}

	private void InActiveRewardIcon()
	{
		for (int i = 0; i < (int)ProductType.PT_MAX; ++i)
		{
			if (_objectIconList[i] == null)
			{
				continue;
			}

			if (_objectIconList[i].activeInHierarchy == false)
			{
				continue;
			}

			_objectIconList[i].SetActive(false);
		}
	}

	private void SetReward()
	{
		InActiveRewardIcon();

		// Icons are hidden before the new one is shown, so switching between reward types leaves
		// at most one icon visible.
		SetIcon(_rewardGoodsBasic._type, _rewardGoodsBasic._code, _rewardGoodsBasic._count);
	}

	private void SetIcon(int _type, int _code, int _count)
	{
		// PT_ITEM uses its own slot after a resource lookup. The other listed types all share the
		// PT_MONEY slot, whose currency data carries the real type and count. Unlisted types show
		// nothing, and the empty marker is not shown for them either.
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
