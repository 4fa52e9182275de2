using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
	@brief	새로운 튜토리얼 시스템
*/
public class NewbieTutorialManager : MonoBehaviour
{
	/// <summary>
	/// 스크랩트에 적혀있는 문자.
	/// 이 문구가 적혀있다면 표시한 프리팹을 삭제 시키는 역할을 함.
	/// </summary>
	public string _stringDestroy = "Destroy";
	

	public UISprite _spriteNpcIcon;
	public UILabel _labelNpcName;
	public UILabel _labelScriptText;
	private Transform _tranformLabel;
	public GameObject _objectHelpPopUp;
	public GameObject _objectFoucs;				// 포커스 툴
	public Transform _objectPrefasPrent;			// 포커스에 들어갈 프리팹이 적용될 곳.

	private int _currentStep;
	private int _appsflyerTackTutorialIndex = 1001;

	private FocusState _state;


	/// <summary>
	/// 해당 튜토리얼에 들어갈 리스트.
	/// json에 있는 Focus list에 index와 동일 함. 즉 튜토리얼이 0번짜리 라면 이 리스트도 0번에 있음.
	/// </summary>
	private List<TutorialBasic>		_tutorialBasic;

	/// <summary>
	/// 포커스에 들어가는 리스트.
	/// </summary>
	private GameObject				_objectPrefabs;

	private Vector3	_targetPos;
	private Vector3 _startPos;

	private GameObject _objectTutorialWindow;

	private int _currentTutorialIndex;

	void Awake()
	{
		_tranformLabel	= _labelScriptText.transform;
		_targetPos		= _tranformLabel.localPosition;
		// The label fades in from 5 units below its resting position; TextProcess slides it up to
		// _targetPos.
		_startPos		= new Vector3(_targetPos.x, _targetPos.y - 5f, _targetPos.z);

		// Hands this object to the focus tool so it can send step events back here.
		_objectFoucs.gameObject.SendMessage("SetEventTrigger", this.gameObject);
	}

	void OnEnable()
	{
		BackButtonManager.OpenWindow(gameObject);
	}

	void OnDisable()
	{
		// Skipped while no level change is under way, so the current guide prefab and running
		// coroutines survive that disable.
		if (LoadingManager.IsNotChangeLevel())
			return;

		StopAllCoroutines();

		if (_objectPrefabs != null)
		{
			Destroy(_objectPrefabs);
			_objectPrefabs = null;
		}

		BackButtonManager.CloseWindow(gameObject);
	}

	void OnApplicationPause(bool pause)
	{
		if (AppMonitor.instance.GetCurrentLevel() == (int)ScreenLevel.SL_CAMPAIGN)
		{
			if (pause)
			{
				// Pausing during the campaign moves the step past the end, so the next button
				// press closes the guide instead of resuming it.
				_currentStep = _tutorialBasic.Count;
			}
		}
	}

	void OnClose()
	{
		OnNextStepButton();
	}

	/// <summary>
	/// 현재 갖고 있는 튜토리얼 윈도우를 지정해줌.
	/// 캠페인 스테이지버튼처럼 특정 윈도우의 요청을 받아 튜토리얼을 실행하고 튜토리얼의 종료시점에 해당 윈도우를 액티브 시키기 위함.
	/// </summary>
	private void SetTutorialWindow(GameObject _object)
	{
		_objectTutorialWindow = _object;
	}

	private void SetUpTutorial(int _tutorialIndex)
	{
		// Marks the guide as seen as soon as it starts, so leaving early still counts it as shown.
		if (!UserDataManager.UserData._isTutorial(_tutorialIndex))
			UserDataManager.UserData.AddTutorial(_tutorialIndex);

		_state = FocusState.FS_TEXTSKIP;

		_tutorialBasic = TutorialData.GetTutorialBasicListByTutorialIndex(_tutorialIndex);
		if (_tutorialBasic == null)
		{
			// An index with no data hides the window at once instead of showing an empty guide.
			gameObject.SetActive(false);
			GameUtil.Log("SetUpTutorial - None Index : " + _tutorialIndex);
		}
		else
		{
			_currentTutorialIndex = _tutorialIndex;
			NextTutorialStepData(0);
		}
	}

	private void NextTutorialStepData(int _step)
	{
		if (_objectFoucs != null)
		{
			if (_objectFoucs.activeInHierarchy)
			{
				// Sets the focus to (700, 0) before the new step is shown; TextProcess then moves
				// it to the step's own focus position.
				_objectFoucs.SendMessage("OutputSetFocus", new Vector2(700f, 0f) );
			}
		}

		_state = FocusState.FS_TEXTSKIP;

		_currentStep = _step;

		// Fires the tracking event only on the first step of guide 1001, and only while the newbie
		// attendance reward count is 1.
		if (UserDataManager.UserData.NewbieAttendanceRewardCount == 1 && _currentTutorialIndex == _appsflyerTackTutorialIndex && _currentStep == 0 )
		    AppsflyerTrackingManager.OnTrackEvent("af_120_battle_campaign_guid" + (_currentStep + 1));

		// Running past the last step closes the guide, which is how both the next button and a
		// replay finish.
		if (_currentStep >= _tutorialBasic.Count)
		{
			OnMsgOk();
		}
		else
		{
			SetTextBoxPosition(_tutorialBasic[_currentStep]._vecFocusPostion);

			// 화자를 설정한다.
			_spriteNpcIcon.gameObject.SendMessage("ChangeSpriteByPath", _tutorialBasic[_currentStep]._npcIcon);
			// "$" in speaker names and lines is replaced by the player's ID.
			_labelNpcName.text = _tutorialBasic[_currentStep]._npcName.Replace("$", UserDataManager.UserData.GetID());

			// 텍스트를 설정하고 애니메이션 처리 함.
			StopCoroutine("TextProcess");
			// Stops any fade still running from the previous step before starting the new one.
			StartCoroutine("TextProcess", _tutorialBasic[_currentStep]._helpScriptText.Replace("$", UserDataManager.UserData.GetID()));

			string _fileName = _tutorialBasic[_currentStep]._prefabsName;
			// An empty name or "none" removes the current overlay; the destroy keyword also
			// removes it but returns straight away.
			if (!string.IsNullOrEmpty(_fileName) && _fileName != "none")
			{
				// destroy라고 되있으면 표시한 무언가를 제거 하는 역할을 함.
				if (_fileName == _stringDestroy)
				{
					Destroy(_objectPrefabs);
					_objectPrefabs = null;
					return;
				}


				// Only one guide overlay exists at a time, so the old one is removed before
				// loading the next.
				if (_objectPrefabs != null)
				{
					Destroy(_objectPrefabs);
					_objectPrefabs = null;
				}

				Transform _tranform = null;
				_objectPrefabs = Instantiate(Resources.Load("Prefabs/Guide/" + _fileName, typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				_tranform = _objectPrefabs.transform;
				_tranform.parent = _objectPrefasPrent;
				_tranform.localScale = Vector3.one;
				_tranform.localPosition = Vector3.zero;
				_objectPrefabs.SetActive(true);
				// Runs after parenting and positioning so it works on the final local transform.
				GameUtil.ReverseZPosByTranform(_tranform);
			}
			else
			{
				if (_objectPrefabs != null)
				{
					Destroy(_objectPrefabs);
					_objectPrefabs = null;
				}
			}
		}
	}

	// 텍스트 출력 진행 상황에 다라 유지 혹은 텍스트 스킵.

	public void OnNextStepButton()
	{
		// The first press finishes the fade at once; only a press after the text is fully shown
		// moves to the next step.
		switch (_state)
		{
		case FocusState.FS_TEXTSKIP:
			AllTextOutput();
			break;
		case FocusState.FS_NEXTSTEP:
			NextTutorialStepData(_currentStep + 1);
			break;
		}
	}

	public void OnCloseTutorialStep()
	{
		OnMsgOk();
	}

	/// <summary>
	/// 모든 처리 과정이 끝나고 창을 닫음.
	/// </summary>
	private void OnMsgOk()
	{
		// 다른 윈도우의 요청으로 들어온 튜토리얼 이라면 해당 윈도우를 활성화 시킴.
		if (_objectTutorialWindow != null)
		{
			_objectTutorialWindow.SetActive(true);
			_objectTutorialWindow = null;
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 모든 처리 과정이 끝나지 않고 창을 닫음.
	/// </summary>
	void OnMsgX()
	{
		OnClickRePlay();
	}

	public void OnClickRePlay()
	{
		NextTutorialStepData(0);
	}

	/// <summary>
	/// 다씀 버튼.
	/// 텍스트 출력 중 다씀 버튼을 누르면 모든 텍스트를 출력하게 설정.
	/// </summary>
	private void AllTextOutput()
	{
		// Stopping every coroutine also ends TextProcess, so it cannot later overwrite the alpha
		// or position set here.
		StopAllCoroutines();

		_state = FocusState.FS_NEXTSTEP;

		// The state is still set to next step, so the following press closes the guide once the
		// steps run out.
		if (_currentStep >= _tutorialBasic.Count)
			return;

		_objectFoucs.SendMessage("OutputSetFocus", _tutorialBasic[_currentStep]._vecFocusPostion);
		_labelScriptText.text = _tutorialBasic[_currentStep]._helpScriptText.Replace("$", UserDataManager.UserData.GetID());
		_labelScriptText.alpha = 1f;
		_tranformLabel.localPosition = _targetPos;
	}

	/// <summary>
	/// 주어진 텍스트를 타이핑 친 것 처럼 출력시킴.
	/// </summary>
	private IEnumerator TextProcess(string _text)
	{
		float _delaySec		= 0.2f;
		float _currentSec	= 0f;
		// Uses real time, so the fade still runs when time scale is 0.
		float _startSec		= Time.realtimeSinceStartup;

		_objectFoucs.SendMessage("OutputSetFocus", _tutorialBasic[_currentStep]._vecFocusPostion);
		_labelScriptText.text = _text;
		_labelScriptText.alpha = 0f;
		_tranformLabel.localPosition = _startPos;

		while (true)
		{
			_currentSec += Time.realtimeSinceStartup - _startSec;			// 입력시간.
			_startSec = Time.realtimeSinceStartup;							// 현재 시간을 갱신 함.

			if (_currentSec >= _delaySec)									// 현재 가능 텍스트의 출력 시간이 지연 시간 보다 크다면.
			{
				_labelScriptText.alpha = 1f;
				_tranformLabel.localPosition = _targetPos;
				break;
			}

			// Example: after 0.1 s of the 0.2 s delay the rate is 0.5, giving alpha 0.5 with the
			// label 2.5 units below its target.
			float _rate = _currentSec / _delaySec;
			_labelScriptText.alpha = _rate;
			_tranformLabel.localPosition = _startPos - ((_startPos - _targetPos) * _rate);
			yield return null;
		}

		_state = FocusState.FS_NEXTSTEP;
	}

	private void SetTextBoxPosition(Vector2 _pos)
	{
		// The text box goes to the opposite half of the screen from the focus, at y = 245 for a
		// focus at or below 0 and at -245 otherwise.
		if (_pos.y <= 0)
		{
			_objectHelpPopUp.transform.localPosition = new Vector3(0, 245f, 0);
		}
		else
		{
			_objectHelpPopUp.transform.localPosition = new Vector3(0, -245f, 0);
		}
	}
}
