/*
 * Briefing popup shown when the duel deck is empty: on enable it registers with the back-button
 * manager, fills the NPC name and line from the territorial basic data, spawns the NPC model once,
 * and plays a fade. Its move button forwards OnMoveDuel to whatever object was handed over through
 * SetEventTrigger, which TerritorialMenuButtonLink sets to itself.
 */
using UnityEngine;

public class TerritorialNewbieWindow : MonoBehaviour 
{
	public GameObject _objectNpc;
	public GameObject _objectNpcName;
	public GameObject _objectNpcTalk;

	public GameObject _objectFadeEffect;

	GameObject _objectNpcPrefab;

	GameObject _objectEventTrigger;

	public float _fadeSec = 0.3f;
	
	/*********버튼 함수 영역********************************************/	
	
	/// <summary>
	/// Npc 대사 창 버튼 : 듀얼 매칭 씬으로 이동
	/// </summary>
	
	public void OnClickMoveDuel()
	{
		// Only forwards when a trigger was set and is still active, so the message is never sent
		// to a hidden or missing object.
		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OnMoveDuel");
		}
	}
	
	/// <summary>
	/// 버튼 : 창 끄기
	/// </summary>
	
	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}

	/***********************************************/
	void OnEnable()
	{
		// Paired with CloseWindow in OnDisable so the back-button manager's registration follows
		// this window's visibility.
		BackButtonManager.OpenWindow (gameObject);

		_objectNpcName.SendMessage("SetText", TerritorialData.GetBasicList()._briefingNpcName);
		_objectNpcTalk.SendMessage("SetText", TerritorialData.GetBasicList()._briefingNpcTalk);

		SetNpc();
		_objectFadeEffect.SendMessage("ActiveProcess", _fadeSec);
	}

	void OnDisable()
	{
		BackButtonManager.CloseWindow (gameObject);
	}

	void SetEventTrigger(GameObject _objectTrigger)
	{
		_objectEventTrigger = _objectTrigger;
	}
	
	void SetNpc()
	{
		// The NPC model is spawned only once under _objectNpc and kept for later openings.
		if(_objectNpcPrefab == null)
		{
			_objectNpcPrefab = NpcPrefabsManager.Instance.GetNpcPrefab
				(
					TerritorialData.GetBasicList()._briefingNpcPrefab,
					_objectNpc.transform,
					Vector3.zero,
					Quaternion.identity
					);

			_objectNpcPrefab.SetActive(true);
		}
	}

	/// <summary>
	/// Routes OnClose to the same hide as the close button.
	/// </summary>
	void OnClose()
	{
		OnClickClose();
	}
}
