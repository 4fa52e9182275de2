/*
 * Shows a world boss reward summary: the previous score as text, an empty-list message, and one
 * icon per reward laid out in a centered row. SetData stores the list, fills the score from
 * WorldBossManager.RewardInfo and then calls SetReward. For each entry, SetReward asks
 * GetRewardIcon for a newly instantiated prefab chosen by element type, then SetRewardIconItem
 * fills that icon through SendMessage. Entries whose type has no prefab are skipped but still take
 * a slot in the row.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossGetRewardTotalContain : MonoBehaviour 
{
	public GameObject _objectScore = null;
	public GameObject _objectEmptyMessage = null;
	public Transform _transformRewardIconParent = null;

	private List<RandomGoodsBasic> _rewardList = null;
	public float _distance = 55f;

	/// <summary>
	/// Prefab names looked up by position; only entries 6 and 7 are read, both by GetRewardIcon.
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
										string.Empty,
		};

	/// <summary>
	/// Private and not called in this class; Unity's SendMessage can reach it by name. The list
	/// must be non-null because Count is read directly; an empty list shows the empty message and
	/// creates no icons.
	/// </summary>
	private void SetData(List<RandomGoodsBasic> _rewardList)
	{
		this._rewardList = _rewardList;

		int _prevScore = WorldBossManager.RewardInfo._prevPoint;
		_objectScore.SendMessage("SetText", _prevScore.ToString());

		_objectEmptyMessage.SetActive(_rewardList.Count == 0);
		SetReward();
	}

	private void SetReward() 
	{
		int i;
		for(i = 0; i < _rewardList.Count; ++i) {

			GameObject _objectRewardIcon = GetRewardIcon(_rewardList[i]._type);
			if(_objectRewardIcon == null)
				continue;
			Transform _transformRewardIcon = _objectRewardIcon.transform;
			_transformRewardIcon.parent = _transformRewardIconParent;
			_transformRewardIcon.localScale = Vector3.one;
			// Centers the row on x = 0 with a step of 2 * _distance. With 3 rewards and _distance
			// 55: i = 0 gives 55 * (1 - 3) = -110, i = 1 gives 0, i = 2 gives 110. A skipped entry
			// leaves its slot blank because i still counts it.
			_transformRewardIcon.localPosition = new Vector3(_distance * (1 - _rewardList.Count) + _distance * 2f * i, 0f, 0f);
			_objectRewardIcon.SetActive(true);
			SetRewardIconItem(_objectRewardIcon, _rewardList[i]);
		}
	}

	/// <summary>
	/// ET_RESOURCES gets the item icon and the listed currency types share the currency icon; any
	/// other type returns null, which SetReward skips.
	/// </summary>
	private GameObject GetRewardIcon(int _type)
	{
		ElementType elementType = (ElementType)_type;

		switch(elementType) {
		case ElementType.ET_RESOURCES:
			return Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[6], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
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
		case ElementType.ET_MONSTER_HORN:
			return Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[7], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		default:
			return null;
		}
	}

	private void SetRewardIconItem(GameObject _objectIcon, RandomGoodsBasic _basic)
	{
		ElementType elementType = (ElementType)_basic._type;
		switch(elementType) {
		case ElementType.ET_RESOURCES:
			ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_basic._code);
			if(_resourcesBasic != null) {
				_objectIcon.SendMessage("SetResourcesInvenBasic", _resourcesBasic);
				_objectIcon.SendMessage("SetItemCount", _basic._count);
			}
			break;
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
		case ElementType.ET_MONSTER_HORN:

			_objectIcon.SendMessage("SetCurrencyIcon", 
									new CurrencyIconData(_basic._type, _basic._count));
			_objectIcon.SendMessage("SetItemCount", _basic._count);
			break;
		}
	}
}
