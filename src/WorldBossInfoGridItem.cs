/*
 * One row of the boss info list. SetData loads the boss at an array index and shows its type icon,
 * type name and character name; it calls SetEmpty instead when the boss or its type is missing.
 * SetFocus highlights the row only when its boss code matches the given code. OnClickInfo forwards
 * the row's boss to the trigger object set by SetEventTrigger.
 */
using UnityEngine;

public class WorldBossInfoGridItem : MonoBehaviour 
{
	public GameObject _objectFocus = null;
	public GameObject _objectBossName = null;
	public GameObject _objectBossTypeIcon = null;
	public GameObject _objectBossTypeName = null;

	private GameObject _objectEventTrigger = null;

	private WorldBossBasic _worldBossBasic = null;
	private WorldBossTypeBasic _worldBossTypeBasic = null;

	public void OnClickInfo()
	{
		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true) {
			if(_worldBossBasic != null) {
				_objectEventTrigger.SendMessage("OnClickInfo", _worldBossBasic);
			}
		}
	}

	private void SetEventTrigger(GameObject _objectTrigger)
	{
		_objectEventTrigger = _objectTrigger;
	}

	private void SetData(int _arrayIndex)
	{
		_worldBossBasic = WorldBossData.GetWorldBossBasicByArray(_arrayIndex);

		if(_worldBossBasic == null) {
			SetEmpty();
			return;
		}

		_worldBossTypeBasic = WorldBossData.GetWorldBossTypeBasic(_worldBossBasic._bossType);
		if(_worldBossTypeBasic == null) {
			SetEmpty();
			return;
		}

		_objectBossTypeIcon.SetActive(true);
		_objectBossTypeIcon.SendMessage("ChangeSpriteByPath", _worldBossTypeBasic._bossTypeIconPath);
		_objectBossTypeName.SendMessage("SetText", _worldBossTypeBasic._bossTypeText);

		CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_worldBossBasic._bossCharCode);
		// A missing character leaves the name object in whatever active state it already had.
		if(_charBasic != null) {
			_objectBossName.SetActive(true);
			_objectBossName.SendMessage("SetText", _charBasic._name);
		}
	}

	/// <summary>
	/// Hides the focus, the name and the type icon; the type name text keeps its previous value.
	/// </summary>
	private void SetEmpty()
	{
		_objectFocus.SetActive(false);
		_objectBossName.SetActive(false);
		_objectBossTypeIcon.SetActive(false);
	}

	private void SetFocus(int _bossCode)
	{
		_objectFocus.SetActive(_worldBossBasic != null && _worldBossBasic._bossCode == _bossCode);
	}
}
