/*
 * Shows a week-boost announcement with a banner, mission text, an explanation, and optionally an
 * NPC loaded from a bundle. It ignores close requests until _waitSeconds have passed since it was
 * filled. SetPopupData clears _wait and restarts ProccessDontTouchTime, which sets _wait after the
 * delay. Only then does OnClose fade the NPC and the popup out. The loaded NPC is kept in
 * _objectNpcPrefab and replaced the next time the popup is filled.
 */
using UnityEngine;
using System.Collections;

public class WeekMissionPopup : MonoBehaviour 
{
	public GameObject _objectBackGround;
	public GameObject _objectChar;
	public GameObject _objectMission;
	public GameObject _objectTitle;

	GameObject	_objectNpcPrefab = null;

	public bool	_wait = false;
	public float _waitSeconds = 1.0f;
	//----------------------------------------------------------
	private void SetPopupData(WeekBoostDataBasic _weekBoostDataBasic)
	{
		_wait = false;
		_objectBackGround.SendMessage("ChangeSpriteByPath", _weekBoostDataBasic._dailybannerImagePath);
		// The "@" in local text 6829 is replaced by the entry's title.
		_objectMission.SendMessage("SetText", LocalTextData.GetLocalText(6829).Replace("@", _weekBoostDataBasic._titleText));
		_objectTitle.SendMessage("SetText", _weekBoostDataBasic._explainText);

		// With "none", the previously loaded NPC is kept, and it is still reactivated below.
		if(_weekBoostDataBasic._dailyNPCPrefab != "none")
		{
			//이전 캐릭터 삭제
			if(_objectNpcPrefab != null) { DestroyObject(_objectNpcPrefab); }
			// A failed load leaves the field null, so no NPC is shown even though the old one was
			// already destroyed.
			_objectNpcPrefab = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _weekBoostDataBasic._dailyNPCPrefab);
			if(_objectNpcPrefab != null)
			{
				_objectNpcPrefab.AddComponent<FadeEffectRecursive>();
				Transform transform							= _objectNpcPrefab.transform;
				transform.parent							= _objectChar.transform;
				transform.localScale						= Vector3.one;
				transform.localPosition						= Vector3.zero;
				_objectChar.SetActive(true);
			}
		}

		if(_objectNpcPrefab != null)
		{
			_objectNpcPrefab.SetActive(true);
			_objectNpcPrefab.SendMessage("SetFadeTime",0.3f);
		}
		
		StopCoroutine("ProccessDontTouchTime");
		// The coroutine is stopped by name first, so refilling restarts the full delay and an
		// older timer cannot set _wait early.
		StartCoroutine("ProccessDontTouchTime");
		MainQuestHelper.instance.AddDynamicActiveObject(gameObject);
	}

	//----------------------------------------------------------
	public void OnClose()
	{
		// A close request made before the delay ends is ignored entirely, with no fade.
		if(_wait)
		{
			if(_objectNpcPrefab != null)
			{
				_objectNpcPrefab.SetActive(true);
				_objectNpcPrefab.SendMessage("InActiveProcessByRealTime");
			}
			gameObject.SendMessage("StartFadeOut");
		}		
	}

	//----------------------------------------------------------
	IEnumerator ProccessDontTouchTime()
	{
		yield return new WaitForSeconds(_waitSeconds);
		_wait = true;
	}
}
