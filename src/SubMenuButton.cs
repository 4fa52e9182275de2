using UnityEngine;
using System.Collections;

/// <summary>
/// 서브 메뉴 버튼 스크립트
/// </summary>
public class SubMenuButton : MonoBehaviour {

	#region Public Variable 

	public Transform _transParent;							/// <summary> 하부 퀵버튼 GameObject Pivot 객체 </summary>
	public GameObject _objectQuickMenu;						/// <summary> 하부 퀵버튼 GameObject </summary>
	public string _stringArrowUp;							/// <summary> 상단을 가리키는 화살표 스프라이트 이름 </summary>
	public string _stringArrowDown;							/// <summary> 하단을 가리키는 화살표 스프라이트 이름 </summary>

	public Vector3 _disablePos;
	public Vector3 _activePos;
	public float _movingSec;

	#endregion

	#region Private Variable

	private bool _onQuickMenu = false;						/// <summary> 하부 퀵메뉴가 On/Off 상태를 나타내는 변수 </summary>
	private bool _isAction = false;

	#endregion

	
	private void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine("Process");
	}

	private void OnDisable()
	{
		// While a level change is under way, the menu keeps its open or closed state and position
		// across a disable; only the slide's lock is cleared, as the disable stops the slide.
		if (LoadingManager.IsNotChangeLevel()) {
			_isAction = false;
			return;
		}

		/// <summary> 1. 게임 오브젝트의 _objectQuickMenu 버튼을 비활성화 </summary>
		_isAction = false;
		// _isAction is cleared here because stopping the slide coroutine mid-way would otherwise
		// leave clicks blocked.
		_objectQuickMenu.SetActive(false);

		/// <summary> 2. _transParent의 초기 위치로 리셋 </summary>
		_transParent.localPosition = _disablePos;

		/// <summary> 하부 퀵버튼의 상태정보 체크 코루틴 종료 </summary>
		StopAllCoroutines();
	}

	/// <summary>
	/// 하부 퀵버튼 메뉴의 On/Off 상태 체크
	/// </summary>
	IEnumerator Process()
	{
		/// <summary> 무한 루프 </summary>
		while (true) 
		{
			// Polling activeSelf each frame keeps the arrow sprite matched to the menu, even when
			// another script toggles the menu.
			CheckQuickMenu();
			yield return null;
		}
	}

	private void CheckQuickMenu()
	{
		/// <summary> 실제 게임 오브젝트의 퀵버튼 활성화 여부와 상태정보를 가지고있는 변수 비교 </summary>
		/// <summary> 만약 _onQuickMenu와 _objectQuickMenu.activeSelf가 일치하지 않다면 </summary>
		if(_onQuickMenu != _objectQuickMenu.activeSelf)
		{
			/// <summary> _onQuickMenu 상태정보 변경 </summary>
			_onQuickMenu = _objectQuickMenu.activeSelf;
			
			/// <summary> 만약 _onQuickMenu가 활성상태 였다면 </summary>
			if(_onQuickMenu) 
			{
				/// <summary> 퀵버튼 상단을 가리키는 화살표로 변경 </summary>
				gameObject.SendMessage("ChangeSpriteByName", _stringArrowUp);
			}
			/// <summary> 만약 _onQuickMenu가 비활성 상태 였다면 </summary>
			else
			{
				/// <summary> 퀵버튼 하단을 가리키는 화살표로 변경 </summary>
				gameObject.SendMessage("ChangeSpriteByName", _stringArrowDown);
			}
		}
	}

	IEnumerator OnOpenQuickMenu()
	{
		// The menu is shown before sliding so it is visible while it moves out.
		_objectQuickMenu.SetActive(true);

		float _currentTime = 0.0f;
		while (true) {
			_currentTime += Time.deltaTime;
			// The last frame snaps exactly to _activePos, so overshoot from a large deltaTime
			// never leaves it past the end.
			if(_currentTime > _movingSec)
			{
				_transParent.localPosition = _activePos;
				break;
			}

			// Linear rate from 0 to 1; with _movingSec 0.5 and 0.25 s elapsed, the pivot is
			// halfway between the two positions.
			float _rate = _currentTime / _movingSec;
			_transParent.localPosition = _disablePos + (_activePos - _disablePos) * _rate;
			yield return null;
		}
		_isAction = false;
		// Checked at once so the arrow changes on the finishing frame instead of waiting for the
		// next poll.
		CheckQuickMenu();
	}

	IEnumerator OnCloseQuickMenu()
	{
		float _currentTime = 0.0f;
		while (true) {
			_currentTime += Time.deltaTime;
			if(_currentTime > _movingSec)
			{
				_transParent.localPosition = _disablePos;
				break;
			}
			
			float _rate = _currentTime / _movingSec;
			_transParent.localPosition= _activePos - (_activePos - _disablePos) * _rate;
			yield return null;
		}
		// Hidden only after the slide ends, so the menu stays visible while it moves back.
		_objectQuickMenu.SetActive(false);
		_isAction = false;
		CheckQuickMenu();
	}
	
	
	/// <summary>
	/// 서브 메뉴 버튼 클릭 함수
	/// </summary>
	public void OnButtonClick()
	{
		// Ignores clicks while a slide is running, so open and close coroutines never overlap.
		if (_isAction) {
			return;
		}
		/// <summary> 만약 하부 퀵메뉴가 활성 상태였다면 </summary>
		if (_objectQuickMenu.activeSelf) {
			_isAction = true;
			StartCoroutine("OnCloseQuickMenu");
		}
		/// <summary> 만약 하부 퀵메뉴가 비활성 상태였다면 </summary>
		else 
		{
			_isAction = true;
			StartCoroutine("OnOpenQuickMenu");
		}
	}
}
