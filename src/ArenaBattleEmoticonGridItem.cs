/*
 * Holds one emoticon cell in the picker. SetEventTrigger and SetData, invoked by name from the
 * container, store the click target and the emoticon data. A click forwards that data back to the
 * target as OnEmoticonSendRequest.
 */
using UnityEngine;

public class ArenaBattleEmoticonGridItem : MonoBehaviour
{
	private GameObject _objectEmoticonPrefab;
	private GameObject _objectEventTrigger;

	private ArenaEmoticonBasic _arenaEmoticonBasic;

	public void OnClickEmoticonSend()
	{
		if (_arenaEmoticonBasic == null)
		{
			return;
		}

		// Clicks are dropped while the target is inactive in the hierarchy.
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true)
		{
			_objectEventTrigger.SendMessage("OnEmoticonSendRequest", _arenaEmoticonBasic);
		}
	}

	private void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	private void SetData(ArenaEmoticonBasic _basic)
	{
		// The data is stored before the "none" check, so an emoticon without a preview can still
		// be sent.
		_arenaEmoticonBasic = _basic;

		if (string.IsNullOrEmpty(_basic._prefabName) || _basic._prefabName.CompareTo("none") == 0)
		{
			return;
		}

		_objectEmoticonPrefab = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _basic._prefabName);

		Transform tr = _objectEmoticonPrefab.transform;
		tr.parent = transform;
		tr.localScale = Vector3.one;
		tr.localPosition = Vector3.zero;
		tr.localRotation = Quaternion.identity;
	}
}
