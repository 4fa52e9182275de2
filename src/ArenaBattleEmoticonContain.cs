/*
 * Builds the arena emoticon picker and shows sent emoticons over the blue or red side. Awake
 * creates one grid item per configured emoticon and wires each item back to this object. A click
 * then arrives here as OnEmoticonSendRequest, which starts the cooldown, hands the index to the
 * battle manager and shows the emoticon locally. Shown emoticons come from a pool in
 * _emoticonPrefabList, matched by GameObject name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaBattleEmoticonContain : MonoBehaviour
{
	public GameObject _objectEmoticonSelectWindow;
	public GameObject _objectEmoticonButton;
	public Transform _transformIconParent;
	public Transform _transformBlueEmoticon;
	public Transform _transformRedEmoticon;

	public float _itemDistanceX = 80.0f;

	/// <summary>
	/// Pool of spawned emoticon instances. An entry is reused only while it is inactive in the
	/// hierarchy, so something outside this class must deactivate it after it is shown.
	/// </summary>
	private List<GameObject> _emoticonPrefabList = new List<GameObject>();

	private void Awake()
	{
		if (BattlePlayManager.IsArena())
		{
			List<ArenaEmoticonBasic> itemList = ArenaBattleInfoData.EmoticonData._itemList;
			int itemCount = itemList.Count;

			// Centres the row on x = 0. With 3 items and a spacing of 80, posX is -80 and the
			// items sit at -80, 0 and 80.
			float posX = -(_itemDistanceX * 0.5f * (itemCount - 1));

			for (int i = 0; i < itemCount; ++i)
			{
				GameObject itemObject = GameObject.Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaBattleEmoticonGridItem", typeof(GameObject)) as GameObject
															   , Vector3.zero
															   , Quaternion.identity) as GameObject;
				// The click target is set before the data, so the item's OnClickEmoticonSend
				// reaches OnEmoticonSendRequest on this object.
				itemObject.SendMessage("SetEventTrigger", this.gameObject);
				itemObject.SendMessage("SetData", itemList[i]);
				Transform tr = itemObject.transform;
				tr.parent = _transformIconParent;
				tr.localScale = Vector3.one;
				tr.localPosition = new Vector3(posX + _itemDistanceX * i, 0.0f, 0.0f);

				// Sent to components on this same GameObject, not to the item.
				gameObject.SendMessage("AddIgnoreObject", itemObject);
			}
		}
	}

	private void OpenEmoticonSelectWindow()
	{
		_objectEmoticonSelectWindow.SetActive(true);
	}

	private void OnGlobalTouchClose()
	{
		_objectEmoticonSelectWindow.SetActive(false);
	}

	/// <summary>
	/// Without a battle manager nothing is sent or shown, and the window stays open.
	/// </summary>
	private void OnEmoticonSendRequest(ArenaEmoticonBasic _basic)
	{
		if (ArenaBattleManager.instance == null)
		{
			return;
		}

		ArenaBattleManager.instance.EmoticonCoolTime = ArenaBattleInfoData.EmoticonData.GetEmoticonCoolTime();
		_objectEmoticonButton.SendMessage("SetCoolTime");

		ArenaBattleManager.instance.SendEmoticon(_basic._index);

        
		// 나에게 표시하기.
		ShowEmoticon(new ArenaBattleEmoticonData(_basic._index, BattlePlayManager.GetOwnerTeam()));

		_objectEmoticonSelectWindow.SetActive(false);
	}

	private void ShowEmoticon(ArenaBattleEmoticonData _emoticonData)
	{
		ArenaEmoticonBasic arenaEmoticonBasic = ArenaBattleInfoData.EmoticonData.GetEmoticonBasic(_emoticonData._emoticonIndex);
		if (arenaEmoticonBasic == null)
		{
			return;
		}

		GameObject objectEmoticonPrefab = GetEmoticonPrefab(arenaEmoticonBasic._prefabName);
		if (objectEmoticonPrefab == null)
		{
			return;
		}

		// Activating the instance first also marks it as in use, so GetEmoticonPrefab will not
		// hand it out again until it is deactivated.
		objectEmoticonPrefab.SetActive(true);

		Transform tr = objectEmoticonPrefab.transform;
		// Any team other than TEAM_BLUE goes under the red anchor.
		if (_emoticonData._teamType == TeamType.TEAM_BLUE)
		{
			tr.parent = _transformBlueEmoticon;
			tr.localScale = Vector3.one;
			tr.localPosition = Vector3.zero;
		}
		else
		{
			tr.parent = _transformRedEmoticon;
			tr.localScale = Vector3.one;
			tr.localPosition = Vector3.zero;
		}

		objectEmoticonPrefab.SendMessage("PlayAnimation");
	}

	private GameObject GetEmoticonPrefab(string _prefabName)
	{
		// An empty name or "none" means the emoticon has no visual, and ShowEmoticon then shows
		// nothing.
		if (string.IsNullOrEmpty(_prefabName) || _prefabName.CompareTo("none") == 0)
		{
			return null;
		}

		GameObject result = null;

		// 재사용이 가능한 녀석을 찾아 반환합니다.
		for (int i = 0, count = _emoticonPrefabList.Count; i < count; ++i)
		{
			if (_emoticonPrefabList[i].activeInHierarchy)
			{
				continue;
			}

			if (_prefabName.CompareTo(_emoticonPrefabList[i].name) == 0)
			{
				return _emoticonPrefabList[i];
			}
		}

		// 없으면 생성해서 반환합니다.
		result = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _prefabName);
		// Naming the instance after the prefab is what lets the reuse loop above match it later.
		result.name = _prefabName;
		_emoticonPrefabList.Add(result);

		return result;
	}
}
