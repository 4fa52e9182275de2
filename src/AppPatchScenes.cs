/*
 * Shows the patch screen in one of two modes, chosen by the manager through SendMessage: a plain
 * loading panel, or a download panel with a progress gauge and a carousel of tip objects. The
 * manager pushes the size string, the text and the progress in here, and when patching completes
 * this object loads scene 4. In download mode, AutoNextStep runs continuously and moves to another
 * tip every ten seconds or when the Prev or Next collider is touched.
 */
using UnityEngine;
using System.Collections;
using AssetBundles;

public class AppPatchScenes : MonoBehaviour {
    // Inspector
    public GameObject[] _panal;                         // 패치창 / 로딩창
    public GameObject _objectLoadingCircle;             // 로딩 서클

    public Transform _transformGauge;

    public UILabel _connectLabel;
    public UILabel _storyText;
    public UILabel _downLoadState;

    public UISprite _gauge;
    public int _currentNowStep;                         // 현재 로딩 번호
    public int _currentNextStep;                        // 가야하는 로딩 번호
    public float _maxGaugeValue;                        // 게이지 최대 값

    // 로딩창 이미지 프리펩
    public GameObject[] _appPatchPrefabs;

    /// <summary>
    /// Holds the size text from the manager, shown in parentheses before the connect and progress
    /// labels; it stays empty until the first gauge update.
    /// </summary>
    private string _downListCount				= string.Empty;

    private string _basicText;                         // 로딩 텍스트(다운로드 / 로딩중)

    public GameObject[] _offObject;

    public Transform _prefabsParent;

    /// <summary>
    /// True in plain loading mode, where the progress label is blanked and only the gauge width
    /// moves.
    /// </summary>
    private bool _notPatchEvent                 = false;
	private GameObject[] _objectAppPatchTipList;        // 로딩창에 나오는 오브젝트 팁들

	/// <summary>
    /// 초기화
    /// </summary>
    void Awake() {
        _connectLabel.text = AppPatchTextData.GetLocalText((int)AppPatchTextDataList.ATT_BUNDLE_CONNECT);
    }

    void OnDestroy() {
        StopAllCoroutines();
    }

	#region Patch
	
	void SetAppPatchMode(bool _isNotPatch) {
        _notPatchEvent	= _isNotPatch;

        // Loading mode uses panel 0 with no gauge and hides _offObject; download mode below shows
        // them all and starts the tip carousel.
        if (_notPatchEvent) {
			_panal[0].SetActive(true);
			_panal[1].SetActive(false);

            _transformGauge.gameObject.SetActive(false);

            _connectLabel.text	= AppPatchTextData.GetLocalText((int)AppPatchTextDataList.ATT_BUNDLELOADING);
            _basicText			= AppPatchTextData.GetLocalText((int)AppPatchTextDataList.ATT_BUNDLELOADING);

            for (int i = 0, iMax = _offObject.Length; i < iMax; ++i) {
                _offObject[i].SetActive(false);
            }
        }
        else {
            for (int i = 0, iMax = _offObject.Length; i < iMax; ++i) {
                _offObject[i].SetActive(true);
            }

            _panal[0].SetActive(false);
            _panal[1].SetActive(true);
            _transformGauge.gameObject.SetActive(true);

            // Moves the gauge under the download panel so it is shown and hidden with that panel.
            _transformGauge.parent  = _panal[1].transform;

            LoadPrefabs();

            // Both steps reset so the carousel starts at tip 0 with no pending change.
            _currentNowStep = _currentNextStep = 0;

            _basicText  = AppPatchTextData.GetLocalText((int)AppPatchTextDataList.ATT_BUNDLE_DOWN);

            // Guards against an empty tip prefab list, where there is no tip 0 to show.
            if (_objectAppPatchTipList.Length != 0) {
                _objectAppPatchTipList[_currentNowStep].SetActive(true);
            }

            SetGauge(0.0f);
            StartCoroutine("AutoNextStep");
        }
    }

    /// <summary>
    /// Instantiates one hidden copy of each tip prefab under _prefabsParent at zero local position
    /// and unit scale, in a new array on each call.
    /// </summary>
    void LoadPrefabs() {
        int i			= 0;
        int iMax		= _appPatchPrefabs.Length;

        _objectAppPatchTipList	= new GameObject[iMax];

        for (i = 0 ; i < iMax ; ++i) {
            if (_objectAppPatchTipList[i] != null) {
                continue;
            }

            GameObject _patchObject = Instantiate(_appPatchPrefabs[i]);

            Transform	_transform	= _patchObject.transform;
            _transform.parent		= _prefabsParent;
            _transform.localPosition= Vector3.zero;
            _transform.localScale	= Vector3.one;

            _objectAppPatchTipList[i]	= _patchObject;

            _patchObject.SetActive(false);
        }
    }

    void SetGauge(float _progress) {
        if (_notPatchEvent) {
            _downLoadState.text		= string.Empty;
        }
        else {
            // For example, size text 20.00 / 50.00 and progress 0.4 give (20.00 / 50.00) followed
            // by the basic text and 40%.
            _downLoadState.text		= string.Format("({0}) {1}{2}%", _downListCount, _basicText, ((int)(_progress * 100)).ToString());
        }

        // The width starts at 24 and grows with progress; for example, _maxGaugeValue 400 and
        // progress 0.5 give 224.
        _gauge.width				= 24 + ((int)(_maxGaugeValue * _progress));
    }

    void SetBasicText(string _text) {
        _basicText  = _text;
    }

    void SetConnectText(string _text) {
        _connectLabel.text = string.Format("({0}) {1}", _downListCount, _text);
    }

    void IsActiveLoadingCircle(bool _isActive) {
        // Turning the circle on or off also blanks the connect label.
        _connectLabel.text = string.Empty;
        _objectLoadingCircle.SetActive(_isActive);
    }

    void SetDownLoadStateCount(string _count) {
        _downListCount  = _count;
    }
    #endregion Patch

    #region Button_Event
    /// <summary>
    /// Ignored while a change is pending; past the last tip it wraps to 0, so with 5 tips step 4
    /// goes to 0.
    /// </summary>
    void NextButtonClick() {
        if (_currentNowStep != _currentNextStep) {
            return;
        }

        if (_currentNextStep >= (_objectAppPatchTipList.Length - 1)) {
            _currentNextStep    = 0;
        }
        else {
            _currentNextStep++;
        }
    }

    void PrevButtonClick() {
        if (_currentNowStep != _currentNextStep) {
            return;
        }

        // From tip 0 it wraps to the last tip, so with 5 tips step 0 goes to 4.
        if (_currentNextStep <= 0) {
            _currentNextStep	= (_objectAppPatchTipList.Length - 1);
        }
        else {
            _currentNextStep--;
        }
    }
	#endregion Button_Event

	/// <summary>
	/// Waits until the next step differs from the current one, either after 10 seconds or from a
	/// touch on the Prev or Next collider, then swaps the visible tip and restarts itself.
	/// </summary>
	IEnumerator AutoNextStep() {
        bool _touchPress    = false;
        float _currentSeconds = 0.0f;
        Vector3 _touchPosition  = Vector3.zero;

        while (_currentNowStep == _currentNextStep) {
            _currentSeconds += Time.deltaTime;

            if (_currentSeconds >= 10.0f) {
                NextButtonClick();
                break;
            }

            _touchPress = false;

            if (Input.touchCount >= 1) {
                Touch _touch    = Input.GetTouch(0);
                _touchPress     = _touch.phase == TouchPhase.Began;
                _touchPosition  = _touch.position;
            }

			RaycastHit _hit;
            // Casts a ray along +z from the touch point converted by the main camera; only touches
            // in their Began phase count.
            if (_touchPress && Physics.Raycast(Camera.main.ScreenToWorldPoint(_touchPosition), Vector3.forward, out _hit)) {
                if (_hit.collider != null) {
                    if (_hit.collider.name == "PrevButtonClick") {
                        PrevButtonClick();
                        GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundManager.instance._touch);
                    }
                    else if (_hit.collider.name == "NextButtonClick") {
                        NextButtonClick();
                        GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundManager.instance._touch);
                    }
                }
            }

			yield return null;
		}

		// Shows the new tip before hiding the old one, then restarts the coroutine so the
		// ten-second timer begins again.
		_objectAppPatchTipList[_currentNextStep].SetActive(true);
        _objectAppPatchTipList[_currentNowStep].SetActive(false);
        _currentNowStep	= _currentNextStep;

		StartCoroutine("AutoNextStep");
	}

    void OnCompletePatch() {
        LoadingManager.LoadLevelDirect(4, string.Empty);
    }
}
