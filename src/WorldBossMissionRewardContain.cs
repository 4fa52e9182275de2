/*
 * Shows the world boss mission-complete and finish rewards from the reward table, each as an icon
 * under its slot transform plus a text label. SelectWindow triggers CreateRewardIcon, which
 * instantiates the icon prefabs from Resources and keeps them in fields for later selections.
 * GetRewardIcon, GetRewardText and SetRewardIconItem switch over the same ElementType cases:
 * resource rewards use the item icon, the listed currency types share the currency icon, and any
 * other type gets no icon, an empty text and no icon data.
 */
using UnityEngine;

public class WorldBossMissionRewardContain : MonoBehaviour
{
	public Transform _transformMissionReward = null;
	public Transform _transformFinishReward = null;
	public GameObject _objectMissionRewardText = null;
	public GameObject _objectFinishRewardText = null;

	private GameObject _objectMissionReward = null;
	private GameObject _objectFinishReward = null;
	/// <summary>
	/// Icon prefab names under Prefabs/Icon, looked up by index; GetRewardIcon reads only indices 6
	/// and 7.
	/// </summary>
	private string[] _stringIconName = new string[]
	{
		string.Empty,	// illegal..
		"CharIcon",		// character..
		"EquipIcon",	// equip..
		string.Empty,	// illegal..
		string.Empty,	// illegal..
		string.Empty,	// illegal..
		"ItemIcon",		// item..
		"CurrencyIcon",	// currency..,
		string.Empty,	// product shop..
		string.Empty,	// skip..
		string.Empty,	// skip..
		string.Empty,	// skip..
		string.Empty,	// skip..
		string.Empty,	// skip..
		string.Empty,	// skip..
		string.Empty,	// skip..
		string.Empty,	// skip..
		string.Empty,	// skip..
		string.Empty,	// skip..
		string.Empty,	// skip..
		string.Empty	// skip..
	};

	private void SelectWindow()
	{
		CreateRewardIcon();
	}

	private void UnSelectWindow()
	{
	}

	private void CreateRewardIcon()
	{
		// Once both icons exist, later selections refresh nothing. While either slot is empty,
		// both labels and icon data are set again.
		if(_objectMissionReward != null && _objectFinishReward != null)
			return;

		WorldBossRewardBasicList worldBossRewardBasicList = WorldBossData.GetWorldBossRewardBasicList();
		if(worldBossRewardBasicList == null)
			return;

		Transform iconTransform = null;
		if(_objectMissionReward == null)
		{
			_objectMissionReward = GetRewardIcon(worldBossRewardBasicList._completeRewardType);
			if(_objectMissionReward != null)
			{
				iconTransform = _objectMissionReward.transform;
				// Assigning the parent keeps the world transform, so local position and scale are
				// reset to place the icon at the slot's origin at unit scale.
				iconTransform.parent = _transformMissionReward;
				iconTransform.localPosition = Vector3.zero;
				iconTransform.localScale = Vector3.one;
			}
		}
		// Runs even when no icon was made; any type without an icon also falls outside
		// SetRewardIconItem's cases, so the null icon is never messaged.
		SetRewardIconItem(_objectMissionReward, worldBossRewardBasicList._completeRewardType, worldBossRewardBasicList._completeRewardCode, worldBossRewardBasicList._completeRewardCount);
		_objectMissionRewardText.SendMessage("SetText", GetRewardText(worldBossRewardBasicList._completeRewardType, worldBossRewardBasicList._completeRewardCode, worldBossRewardBasicList._completeRewardCount));

		if(_objectFinishReward == null)
		{
			_objectFinishReward = GetRewardIcon(worldBossRewardBasicList._finishRewardType);
			if(_objectFinishReward != null)
			{
				iconTransform = _objectFinishReward.transform;
				iconTransform.parent = _transformFinishReward;
				iconTransform.localPosition = Vector3.zero;
				iconTransform.localScale = Vector3.one;
			}
		}
		SetRewardIconItem(_objectFinishReward, worldBossRewardBasicList._finishRewardType, worldBossRewardBasicList._finishRewardCode, worldBossRewardBasicList._finishRewardCount);
		_objectFinishRewardText.SendMessage("SetText", GetRewardText(worldBossRewardBasicList._finishRewardType, worldBossRewardBasicList._finishRewardCode, worldBossRewardBasicList._finishRewardCount));
	}

	private GameObject GetRewardIcon(int _type)
	{
		// The int is cut to its low byte before the enum cast, so 262 becomes 6; the other two
		// switches do the same, so all three agree on the type.
		ElementType elementType = (ElementType)(byte)_type;
		switch(elementType)
		{
		case ElementType.ET_RESOURCES:
			return Object.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[6], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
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
			return Object.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[7], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		}

		// Other reward types get no icon, and the caller skips parenting when none was
		// made.
		return null;
	}

	private string GetRewardText(int _type, int _code, int _count)
	{
		ElementType elementType = (ElementType)(byte)_type;
		switch(elementType)
		{
		case ElementType.ET_RESOURCES:
			ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_code);
			if(resourcesBasic != null)
			{
				// Name, a space, the count and local text 38, e.g. a count of 5 gives the name, "
				// 5" and that text. A missing resource row breaks out and returns an empty string.
				return string.Format("{0} {1}{2}", resourcesBasic._nameNoneBB, _count, LocalTextData.GetLocalText(38));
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
			// The currency name is looked up by the raw type value, not by the reward code.
			return string.Format("{0} {1}{2}", LocalTextData.GetCurrencyNameNoneBB(_type), _count, LocalTextData.GetLocalText(38));
		}

		return string.Empty;
	}

	private void SetRewardIconItem(GameObject _objectIcon, int _type, int _code, int _count)
	{
		ElementType elementType = (ElementType)(byte)_type;
		switch(elementType)
		{
		case ElementType.ET_RESOURCES:
			ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_code);
			if(resourcesBasic != null)
			{
				// Resource icons get the whole table row, while currency icons below get the type
				// and count in a CurrencyIconData.
				_objectIcon.SendMessage("SetResourcesInvenBasic", resourcesBasic);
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
			_objectIcon.SendMessage("SetCurrencyIcon", new CurrencyIconData(_type, _count));
			break;
		}
	}
}
