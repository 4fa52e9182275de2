/*
 * Runs a tutorial group modal that fades in when a group is picked and fades out when it is
 * closed. SetReciveObject and SetGroupIndex are private and reached by message. They store the
 * calling button and the group, and the group lookup then starts OpenAnimation. OnClickClose, or
 * OnClose from the back button, starts CloseAnimation, which deactivates the object at its end.
 * Each start stops both coroutines first, so only one fade runs at a time. SelectSetUpTutorial
 * hands a tutorial index to the newbie tutorial manager.
 */
using UnityEngine;
using System.Collections;

public class TutorialManagerModal : MonoBehaviour {

	private TutorialGroupBasicList _gruopBasicList;
	private int _selectGroupIndex;
	/// <summary>
	/// This is true from OnClickClose until a fade ends, and any repeated close call is ignored
	/// while it is set.
	/// </summary>
	private bool _bstate = false;

	private GameObject _objectButton;
	public GameObject _objectActive;
	
	public GameObject _objectPanel;
	public GameObject _objectGridPanel;

	public GameObject _newbieTutoManager;

	private Vector3 _outPos = new Vector3(-10000, 0, 0);

	#region  System
	private void OnEnable()
	{
		// The modal registers with BackButtonManager while enabled and unregisters when disabled.
		BackButtonManager.OpenWindow(gameObject);
	}

	private void OnDisable()
	{
		BackButtonManager.CloseWindow(gameObject);
	}
	#endregion
	#region Back Btn
	
	private void OnClose()
	{
		OnClickClose();
	}
	#endregion


	// Screen Same
	private void MoveScreenOut()
	{
		// The modal is parked off screen at x = -10000 and the grid is hidden, while the object
		// itself stays active.
		gameObject.transform.localPosition = _outPos;
		_objectGridPanel.SetActive(false);
	}
	private void MoveScreenIn()
	{
		gameObject.transform.localPosition = Vector3.zero;
		_objectGridPanel.SetActive(true);
	}
	
	#region Group Num
	// set GroupIndex
	private void SetGroupIndex(int _gindex)
	{
		_selectGroupIndex = _gindex;
		SelectGroup();
	}
	public int GetGroupIndex()
	{
		return _selectGroupIndex;
		
	}
	#endregion

	private void SetReciveObject(GameObject _button)
	{
		_objectButton = _button;
	}

	private void SelectGroup()
	{
		_gruopBasicList = TutorialData.GetTutorialGroupBasicListByGroupIndex(GetGroupIndex());
		
		// An unknown group is only logged, and no fade starts.
		if(_gruopBasicList == null)
		{
            GameUtil.Log("TutorialManagerModal  : _groupList is null : " + GetGroupIndex());
			return;	
		}
		// Coroutines are stopped and started by name, so these stop only coroutines that were also
		// started by string.
		StopCoroutine("OpenAnimation");
		StopCoroutine("CloseAnimation");
		StartCoroutine("OpenAnimation");
	}



	#region Close Action
	public void OnClickClose()
	{
		if(_bstate == true)
		{
			return;	
		}
		
		_bstate = true;
		
		StopCoroutine("OpenAnimation");
		StopCoroutine("CloseAnimation");
		StartCoroutine("CloseAnimation");
	}
	#endregion

	IEnumerator OpenAnimation()
	{
		yield return null;
		
		UIPanel _panel_1 = _objectPanel.GetComponent<UIPanel>();
		UIPanel _panel_2 = _objectGridPanel.GetComponent<UIPanel>();
		
		
		_panel_1.alpha = 0.0f;
		_panel_2.alpha = 0.0f;
		
		_objectPanel.SetActive(true);
		_objectGridPanel.SetActive(true);
		
		
		float _time = 0.0f;
		float _prevTime = Time.realtimeSinceStartup;
		float _alphaTime = 0.5f;
		
		float _sin = 0.0f;
		
		// The fade uses real time, so it runs even when Time.timeScale is 0. Alpha follows sin
		// over 0.5 s; for example, at 0.25 s alpha is sin(pi/4) ≈ 0.71.
		while(_time < _alphaTime)
		{
			_time += Time.realtimeSinceStartup - _prevTime;
			_prevTime = Time.realtimeSinceStartup;
			
			_sin = Mathf.Sin((_time / _alphaTime) * (Mathf.PI / 2));

			_panel_1.alpha = _sin;
			_panel_2.alpha = _sin;
			
			yield return null;
		}
		
		// The last step can pass pi/2, where sin falls below 1, so the main panel is snapped to
		// full alpha here.
		_panel_1.alpha = 1.0f;
		_bstate = false;
	}
	
	IEnumerator CloseAnimation()
	{
		
		yield return null;
		
		UIPanel _panel_1 = _objectPanel.GetComponent<UIPanel>();
		UIPanel _panel_2 = _objectGridPanel.GetComponent<UIPanel>();
		
		
		_panel_1.alpha = 1.0f;
		_panel_2.alpha = 1.0f;
		
		float _time = 0.0f;
		float _prevTime = Time.realtimeSinceStartup;
		float _alphaTime = 0.25f;
		
		float _cos = 0.0f;
		
		while(_time < _alphaTime)
		{
			_time += Time.realtimeSinceStartup - _prevTime;
			_prevTime = Time.realtimeSinceStartup;
			
			// The fade-out follows cos over 0.25 s, twice as fast as the fade-in; for example, at
			// 0.125 s alpha is cos(pi/4) ≈ 0.71.
			_cos = Mathf.Cos((_time / _alphaTime) * (Mathf.PI / 2));

			_panel_1.alpha = _cos;
			_panel_2.alpha = _cos;
			
			yield return null;
		}

		_panel_1.alpha = 0.0f;
		_objectPanel.SetActive(false);
		_objectGridPanel.SetActive(false);
		
		_bstate = false;
		
		// Deactivating the object also fires OnDisable, which unregisters the modal from the back
		// button.
		gameObject.SetActive(false);
	}

	private void SelectSetUpTutorial(int _tutorialIndex)
	{
		_newbieTutoManager.SetActive(true);
		_newbieTutoManager.SendMessage		("SetTutorialWindow", _objectActive);
        _newbieTutoManager.SendMessage		("SetUpTutorial", _tutorialIndex);
		
		// The stored button is told to refresh only while it is still active in the hierarchy.
		if( _objectButton != null && _objectButton.activeInHierarchy == true)
		{
			_objectButton.SendMessage("SetButton");	
		}
		
		_objectActive.SetActive(false);
	}
}
