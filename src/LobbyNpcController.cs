using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/** @ingroup DGUI_CLASS
 * @class LobbyNpcController
 * @brief NPC ì¶ë ¥ 
 * @~korean
 * ë¡ë¹ NPC ì¶ë ¥
 */
public class LobbyNpcController : MonoBehaviour {

	/** Default NPC @~*/
	public string _defaultNpc;
	
	/** In Duration Time @~*/
	public float _inDuration;
	
	/** Out Duration Time @~*/
	public float _outDuration;
	
	/** In ìì ì¢í @~*/
	public Vector3 _npcEnterPos;
	
	/** Out ìì ì¢í @~*/
	public Vector3 _npcOutPos;
	
	/// <summary>
	/// Passed to NpcPrefabsManager.ReturnNpcPrefab when the current NPC is released.
	/// </summary>
	public bool _isNpcPrefabReturn;

	/** NPC Prefab ê° @~*/
	private GameObject _curNpcObject;
	
	/** ì ì¬ì© ì¤ì¸ NPC @~*/
	private string _curshowNpc;

	/// <summary>
	/// On re-enable a leftover NPC is shown fully opaque at rest, since the entry coroutine was
	/// stopped on disable.
	/// </summary>
	private void OnEnable() {
		if(_curNpcObject != null && _curNpcObject.activeInHierarchy) {
			_curNpcObject.SendMessage("SetColor", 1.0f);
			_curNpcObject.transform.localPosition = Vector3.zero;
		}
	}
	
	private void OnDisable() {
		// Cleared so the next ShowNpc call with the default NPC is not skipped.
		_curshowNpc = string.Empty;
		StopAllCoroutines();
	}
	
	/** NPC ì¶ë ¥ @~korean
	 * @brief NPC ì¶ë ¥ @~
	 * @param _npcName	NPC ì´ë¦ @~korean 	 */
	private void ShowNpc(string _npcName) {
		// Showing the default NPC again is skipped; any other NPC, including the same one, is
		// rebuilt.
		if(_curshowNpc == _defaultNpc && _npcName == _defaultNpc) {
			return;
		}
		
		StopAllCoroutines();
		if(_curNpcObject != null) {
			NpcPrefabsManager.Instance.ReturnNpcPrefab(_curNpcObject, _isNpcPrefabReturn);
		}
		
		_curNpcObject = NpcPrefabsManager.Instance.GetNpcPrefab(_npcName, transform, _npcEnterPos, Quaternion.identity);

		if(_curNpcObject != null) {
			// The NPC fade uses SetColor messages, so a FadeEffectRecursive is added if the prefab
			// lacks one.
			if(_curNpcObject.GetComponent<FadeEffectRecursive>() == null) {
				_curNpcObject.AddComponent<FadeEffectRecursive>();
			}
			_curNpcObject.SetActive(true);
			_curNpcObject.SendMessage("SetColor", 0.0f);
			_curshowNpc = _npcName;
		
			StartCoroutine("InObject");
			if(_curshowNpc == _defaultNpc) {
				StopTalkNpc();
			}
			else {
				// A non-default NPC stops talking one second after its entry ends.
				StartCoroutine("StopTalkNpcAfterDelay", _inDuration + 1);
			}
		}
	}

	private IEnumerator InObject() {
		Transform _t = _curNpcObject.transform;
		float _time = 0.0f;
		float _x = 0;
		float _startX = _curNpcObject.transform.localPosition.x;
		while (true) {
			_time += Time.deltaTime;
			if (_time > _inDuration) {
				break;
			}
			// Eases x from the spawn offset to 0 while alpha rises from 0 to 1 over _inDuration.
			_x = AnimationEaseMath.easeOutBack(_startX, 0.0f, (_time / _inDuration));
			_t.localPosition = new Vector3(_x, _t.localPosition.y, _t.localPosition.z);
			_curNpcObject.SendMessage("SetColor", (_time / _inDuration));
			yield return null;
		}
		// Final values are set after the loop because the last frame can end short of 1.
		_curNpcObject.SendMessage("SetColor", 1.0f);
		_t.localPosition = new Vector3(0, _t.localPosition.y, _t.localPosition.z);
	}
	
	private IEnumerator StopTalkNpcAfterDelay(float _delay) {
		yield return new WaitForSeconds(_delay);
		StopTalkNpc();
	}
	
	/**	NPC í¸ì© ì¤ì ê° @~korean
	 *	@brief	NPC í¸ì© ì¤ì ê° @~
	 */
	private void StopTalkNpc() {
		if(_curNpcObject != null && _curNpcObject.activeSelf) {
			_curNpcObject.SendMessage("AnimationStop");
		}
	}
	
	/**	Default NPC ì¶ë ¥ @~korean
	 *	@brief	Default NPC ì¶ë ¥ @~
	 */
	private void ShowDefaultNpc() {
		if (_curshowNpc == _defaultNpc) {
			return;
		}
		
		if (!string.IsNullOrEmpty(_defaultNpc)) {
			ShowNpc(_defaultNpc);
		}
	}
}
