/*
 * Fills one row of the group reward list for a zero-based group index, looking up the tables with
 * the one-based group number. The row shows the group number and icon, the reward text and icon,
 * the previous cut-line score, and a highlight when the row is the player's current group.
 * SetLastGroup replaces the score text and is sent by the list after SetData for the final row.
 */
using UnityEngine;

public class WorldBossGroupRewardGridItem : MonoBehaviour 
{
	public GameObject _objectGroupIcon = null;
	public GameObject _objectGroupNumber = null;
	public GameObject _objectRewardIcon = null;
	public GameObject _objectRewardInfo = null;
	public GameObject _objectTotalScore = null;
	public GameObject _objectMyGroupFocus = null;

	private void SetData(int _group)
	{
		WorldBossGroupRewardBasic _worldBossGroupRewardBasic 
			= WorldBossData.GetWorldBossGroupRewardBasic(_group + 1);
		if(_worldBossGroupRewardBasic == null) {
			return;
		}

		WorldBossRewardBasicList _worldBossRewardBasicList
			= WorldBossData.GetWorldBossRewardBasicList();
		if(_worldBossRewardBasicList == null) {
			return;
		}

		_objectGroupNumber.SendMessage("SetText", WorldBossData.GetWorldBossGroupText(_group + 1));
		_objectGroupIcon.SendMessage("ChangeSpriteByPath", _worldBossGroupRewardBasic._groupIconPath);
		_objectRewardInfo.SendMessage("SetText", _worldBossGroupRewardBasic._rewardText);
		_objectRewardIcon.SendMessage("ChangeSpriteByPath", GetRewardIconPath(_worldBossRewardBasicList._groupRewardType, _worldBossRewardBasicList._groupRewardCode));

		int _cutLinePoint = WorldBossManager.GetPrevGroupCutLinePoint(_group + 1);

		// A positive cut line is formatted with "n0", which adds group separators and no decimals;
		// zero or less shows local text 2736.
		if(_cutLinePoint > 0) {
			_objectTotalScore.SendMessage("SetText", _cutLinePoint.ToString("n0"));
		} else {
			_objectTotalScore.SendMessage("SetText", LocalTextData.GetLocalText(2736));
		}

		// The last group also stands for every group beyond it. With 5 groups and current group 7,
		// row index 4 (group 5) is highlighted because 5 >= 5 and 7 >= 5; with current group 3,
		// only the row for group 3 is.
		int _lastGroup = _worldBossRewardBasicList._itemList.Count;
		bool _isMyGroup = false;
		if(_group + 1 == WorldBossManager.UserInfo.CurrentGroup) {
			_isMyGroup = true;
		} else if(_group + 1 >= _lastGroup) {
			_isMyGroup = WorldBossManager.UserInfo.CurrentGroup >= _lastGroup;
		}
		_objectMyGroupFocus.SetActive(_isMyGroup);
	}

	private void SetLastGroup()
	{
		_objectTotalScore.SendMessage("SetText", LocalTextData.GetLocalText(2735));
	}

	/// <summary>
	/// Resource rewards use the resource's small icon and the listed currency types ask
	/// ElementResourceData; any other type, or an unknown resource code, gives an empty path.
	/// </summary>
	private string GetRewardIconPath(int _type, int _code)
	{
		ElementType elementType = (ElementType)_type;

		switch(elementType) {
		case ElementType.ET_RESOURCES:
			ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_code);
			if(_resourcesBasic == null) {
				return string.Empty;
			}
			return _resourcesBasic._imageSmallIcon;
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_NEWSTAR_DUELSWORD:
			return ElementResourceData.GetElementResourceIconPath(_type, _code);
		}
		return string.Empty;
	}
}
