/*
 * Drives the startup asset-bundle patch. It loads the bundle manifest and splits the bundles into
 * cached ones and ones needing download. It loads the cached ones, totals the download size with
 * HEAD requests, asks the user to confirm, then downloads the rest and hands control to the scene
 * object. The steps are chained coroutines, PatchCheck, BundleLoad, CheckDownLoadBundleSize and,
 * after confirmation, PatchXMLDownLoad, which share the manifest, the download list and the size
 * total through fields. UI updates go by SendMessage to the scene, warning and message-box
 * objects, and _msgBoxType records which action OnMsgOk should take.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using AssetBundles;


public class AppPatchManager : MonoBehaviour {
    /// <summary>
    /// Filled lazily by Instance and cleared in OnDestroy, so a later lookup finds a new object
    /// instead of a destroyed one.
    /// </summary>
    static AppPatchManager _instance;

    public GameObject _objectApppatchScenes;                                    // ui 이미지 데이터
    public GameObject _objectMsgBox;                                            // 메세지 박스
    public GameObject _objectDataWarning;

    private string _basicPath		= "http://203.0.113.90:5315/AssetBundles/";
	private AssetBundleManifest _manifest;
  	/// <summary>
  	/// Bundles whose manifest hash was not in the cache; BundleLoad skips these names and
  	/// PatchXMLDownLoad downloads only these.
  	/// </summary>
  	private List<PatchDownloadInfo> _patchDownLoadInfoList	= new List<PatchDownloadInfo>();

    private StringBuilder _sbContentLength  = new StringBuilder();
    /// <summary>
    /// One line per bundle (name padded to 15 characters, hash and cache outcome), handed to the
    /// crash reporter once all bundles are checked.
    /// </summary>
    private StringBuilder _sbHashList		= new StringBuilder();

    /// <summary>
    /// Chooses what OnMsgOk does: APMT_PATCH starts the download, and any other value loads scene
    /// 1.
    /// </summary>
    private AppPatchMsgType _msgBoxType;
    /// <summary>
    /// _maxCount is the number of bundles to download, _currentCount how many finished, and
    /// _totalProgress their ratio in the range 0 to 1.
    /// </summary>
    private float _maxCount, _currentCount, _totalProgress;
    /// <summary>
    /// Holds bytes while CheckDownLoadBundleSize sums the headers, then megabytes after the
    /// division by 1,000,000.
    /// </summary>
    private float _totalContentLength;

    /// <summary>
    /// Looks up the scene object named AppPatchManager on first use and returns null if there is
    /// none.
    /// </summary>
    public static AppPatchManager Instance {
        get {
            if(_instance == null) {
                GameObject _obj = GameObject.Find("AppPatchManager");

                if (_obj != null) {
                    _instance = _obj.GetComponent<AppPatchManager>();
                }
            }

            return _instance;
        }
    }

    /// <summary>
	/// 초기화
	/// </summary>
	void Awake() {
        // Replaces the field's default URL before PatchCheck hands it to AssetBundleManager.
        _basicPath  = AppLocaleData.GetBundleURL();

        // Keeps the screen on so the device does not sleep during a long download.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		SetConnectText(AppPatchTextData.GetLocalText((int)AppPatchTextDataList.ATT_BUNDLE_CONNECT));
        StartCoroutine("PatchCheck");
	}

    /// <summary>
    /// 소멸
    /// </summary>
    void OnDestroy() {
        StopAllCoroutines();
        _instance = null;
    }

    IEnumerator PatchCheck() {
        Caching.expirationDelay = 604800;               // 캐시 시간 - 1주 (604800)
        Caching.maximumAvailableDiskSpace = 1073741824; // "1gb"

        // The cache calls below need the cache system ready, so this waits one frame at a time.
        while (!Caching.ready) {
            yield return null;
        }

        AssetBundleManager.SetSourceAssetBundleURL(_basicPath);
		AssetBundleLoadManifestOperation request = AssetBundleManager.Initialize();

        // With no manifest request, nothing is compared or downloaded and patching goes straight
        // to completion.
        if (request != null) {
            yield return StartCoroutine(request);
				
			_manifest = request.GetAsset<AssetBundleManifest>();

            // Without a manifest there is nothing to compare, so the error box is shown;
            // _msgBoxType set to failed makes its OK load scene 1.
            if (_manifest == null) {
                _msgBoxType = AppPatchMsgType.APMT_DOWNLOAD_FAILED;
                SetMessageBox(new MessageBoxData(AppPatchTextData.GetLocalText((int)AppPatchTextDataList.ATT_BUNDLE_ERROR), gameObject, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                yield break;
            }

            string[] bundleListName	= _manifest.GetAllAssetBundles();
            Hash128 hash;

            _sbHashList.Length = 0;

            var basesDownLoadURL = AssetBundleManager.BaseDownloadingURL;

            for (int i = 0;i < bundleListName.Length;++i) {
                hash = _manifest.GetAssetBundleHash(bundleListName[i]);

                _sbHashList.Append(bundleListName[i].PadRight(15)).Append(" : ").Append(hash);

                // 갖고 있는 번들과 최신 번들이 다르거나 캐쉬된것이 없으면		
				if (!Caching.IsVersionCached(basesDownLoadURL + bundleListName[i], hash)) {
					GameUtil.Log("AppPatchManager _xmlDataList Not Caching need DownLoad :" + bundleListName[i]);
					
                    PatchDownloadInfo _patchInfo    = new PatchDownloadInfo(bundleListName[i]);
					_patchDownLoadInfoList.Add(_patchInfo);

                    _sbHashList.Append("\t::: DownLoad ");
				}
				else {
					// The bundle is already cached with this hash, so MarkAsUsed refreshes its
					// timestamp, keeping the one-week expiration from evicting it; a failure is
					// only logged.
					if (!Caching.MarkAsUsed(basesDownLoadURL + bundleListName[i], hash)) {
						GameUtil.Log("MarkAsUsed Failed : " + basesDownLoadURL + bundleListName[i]);

                        _sbHashList.Append("\t::: Marking Fail ");
					}
                    else {
                        _sbHashList.Append("\t::: Marking ");
                    }
				}

                _sbHashList.Append("\n");
                // Spreads the cache checks over frames, one bundle per frame.
                yield return null;
			}
            
            if (CrashReporterManager.instance) {
                CrashReporterManager.instance.SetBundleHashList(_sbHashList.ToString());
            }

			// Started rather than yielded, so PatchCheck ends here and BundleLoad carries on
			// alone.
			StartCoroutine("BundleLoad");
        }
		else {
			OnCompletePatch();
		}
    }

    /// <summary>
    /// Loads every bundle that was already cached, with the scene in plain loading mode, then moves
    /// on to sizing the downloads.
    /// </summary>
    IEnumerator BundleLoad() {
        SetAppPatchLoadMode(true);

        ThreadPriority _defaultThreadPriority   = Application.backgroundLoadingPriority;
        // Background loading runs at low priority for the loop; the saved value is restored
        // afterwards.
        Application.backgroundLoadingPriority   = ThreadPriority.Low;

        int i;
        string[] _bundleList = _manifest.GetAllAssetBundles();

        for (i = 0; i < _bundleList.Length; ++i) {
            PatchDownloadInfo _downLoadInfo = GetDownLoadInfo(_bundleList[i]);

			if (_downLoadInfo != null) {
				continue;
			}

			// The asset name passed is the bundle name itself; the operation is only awaited, and
			// its asset is not used.
			AssetBundleLoadAssetOperation _operation	= AssetBundleManager.LoadAssetAsync(_bundleList[i], _bundleList[i], false, typeof(object));
			while (!_operation.IsDone()) {
				yield return null;
			}
        }

        Application.backgroundLoadingPriority       = _defaultThreadPriority;
        StartCoroutine("CheckDownLoadBundleSize");
    }

    /// <summary>
    /// Finishes at once when nothing needs downloading; otherwise sends one HEAD request per bundle
    /// and sums Content-Length so the user can see the size before agreeing.
    /// </summary>
    IEnumerator CheckDownLoadBundleSize() {
		if (_patchDownLoadInfoList.Count == 0) {
			OnCompletePatch();
		}
		else {
			_totalContentLength = 0.0f;

			for (int i = 0; i < _patchDownLoadInfoList.Count; ++i) {
                PatchDownloadInfo _info     = _patchDownLoadInfoList[i];
                string url                  = AssetBundleManager.BaseDownloadingURL + _info._bundleName;
                UnityEngine.Networking.UnityWebRequest _uReq                = UnityEngine.Networking.UnityWebRequest.Head(url);
                _uReq.redirectLimit         = 2;

                yield return _uReq.SendWebRequest();

                // A network error stops the sizing; without a message-box host, OnMsgOk runs right
                // away instead.
                if (_uReq.isNetworkError) {
                    if (FindObjectManager.instance) {
                        _msgBoxType = AppPatchMsgType.APMT_DOWNLOAD_FAILED;
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData("Patch Manager Request Error\n" + _uReq.error, 
                                                                                    gameObject, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                    else {
                        OnMsgOk();
                    }

                    yield break;
                }

                string _value = _uReq.GetResponseHeader("Content-Length");

				// A missing header adds nothing, so the total counts only bundles whose size the
				// server reported.
				if (!string.IsNullOrEmpty(_value)) {
					_totalContentLength += float.Parse(_value);
				}

                _uReq.Dispose();
            }

			// For example, three bundles of 2,000,000 bytes give 6.0, shown as 6.00.
			_totalContentLength /= 1000000.0f;

            // The download does not start here; it waits for OK in the warning window.
            OnDownLoadMsg();
        }
    }

    #region DownLoad
	/// <summary>
	/// Downloads the listed bundles in manifest order, updating the gauge before and after each one
	/// and timing each through PatchDownloadInfo Start and Finish.
	/// </summary>
	IEnumerator PatchXMLDownLoad() {
		_maxCount			= _patchDownLoadInfoList.Count;
		_currentCount		= 0;

        SetAppPatchLoadMode(false);

        GameUtil.Log("AppPatchManager StartPatch");

		System.DateTime _dateStart			= System.DateTime.Now;
		long _syncTick						= _dateStart.Ticks;

        ThreadPriority _defaultThreadPriority	= Application.backgroundLoadingPriority;
        Application.backgroundLoadingPriority	= ThreadPriority.Low;

        int i					= 0;
		int _totalOperationLoopCount					= 0;

        string[] _bundleList    = _manifest.GetAllAssetBundles();

        for (i = 0; i < _bundleList.Length; i++) {
            PatchDownloadInfo _downLoadInfo = GetDownLoadInfo(_bundleList[i]);
			if (_downLoadInfo == null) {
				continue;
			}

			SetGauge();

			// This is the position in the full manifest list, not the number of downloads so far,
			// so a milestone fires only when the bundle at that position needs downloading.
			int _bundleCount    = (i + 1);

			CheckTracking(_bundleCount);

			_downLoadInfo.Start();

			AssetBundleLoadAssetOperation _operation	= AssetBundleManager.LoadAssetAsync(_bundleList[i], _bundleList[i], false, typeof(object));
			if (_operation == null) {
				Debug.LogError("DwonLoadAndCache Operation Failed : " + _bundleList[i]);
				yield break;
			}

			while (!_operation.IsDone()) {
                _totalOperationLoopCount++;
				yield return null;
			}

			// Clean
			_downLoadInfo.Finish();

			_currentCount++;
			SetGauge();
        }

        Application.backgroundLoadingPriority   = _defaultThreadPriority;

        GameUtil.Log("AppPatchManager EndPatch Total Loop Count : " + _totalOperationLoopCount);

        // Errors are read from AssetBundleManager only after the loop, so every bundle is
        // attempted before the failure box appears.
        if (AssetBundleManager.IsDownLoadError()) {
            OnFailDownLoad();
        }
        else {
            GameUtil.Log("FinishDownLoad");
            OnCompletePatch();
        }

		// Ticks are 100 ns, so multiplying by 0.0000001 gives seconds; for example, 25,000,000
		// ticks print 2.500.
		GameUtil.Log("AppPatch PatchXMLDownLoad Finish Time : " + ((System.DateTime.Now.Ticks - _syncTick) * 0.0000001f).ToString("N3"));
    }

	/// <summary>
	/// Linear search by bundle name; null means the bundle was cached and needs no download.
	/// </summary>
	PatchDownloadInfo GetDownLoadInfo(string _name) {
		for (int i = 0;i < _patchDownLoadInfoList.Count;++i) {
			if (_patchDownLoadInfoList[i]._bundleName == _name) {
				return _patchDownLoadInfoList[i];
			}
		}

		return null;
	}

    /// <summary>
    /// Sends the number of downloaded bundles and their summed seconds; it runs on both completion
    /// and failure and does nothing when the list is empty.
    /// </summary>
    void CheckDownLoadSec() {
        if (_patchDownLoadInfoList.Count == 0) {
            return;
        }

		int _count = 0;
		float _totalTime = 0.0f;

		for (int i = 0, max = _patchDownLoadInfoList.Count ; i < max ; ++i) {
			_count++;
			_totalTime	+= _patchDownLoadInfoList[i].GetTotalSec();
		}

		if (_count > 0) {
        	PlatformManager.SendBundleCountByELK(_count.ToString(), _totalTime.ToString("N2"));
		}
    }

	/// <summary>
	/// Sends tracking events only at counts 1, 10 and 20; other counts send nothing.
	/// </summary>
	void CheckTracking(int _count) {
		if (_count == 1) {
			AppsflyerTrackingManager.OnTrackEvent("af_020_resource_dounload1");
		}
		else if (_count == 10) {
			AppsflyerTrackingManager.OnTrackEvent("af_030_resource_dounload10");
		}
		else if (_count == 20) {
			AppsflyerTrackingManager.OnTrackEvent("af_040_resource_dounload20");
		}
	}

    #endregion DownLoad

    #region UI

    /// <summary>
    /// Unlike the other UI helpers, this sends the completion message even when the scene object is
    /// inactive, as long as it exists.
    /// </summary>
    void OnCompletePatch() {
        CheckDownLoadSec();

        if (_objectApppatchScenes != null) {
            _objectApppatchScenes.SendMessage("OnCompletePatch");
        }
    }

    void SetAppPatchLoadMode(bool _isBool) {
        if (_objectApppatchScenes != null && _objectApppatchScenes.activeInHierarchy) {
            _objectApppatchScenes.SendMessage("SetAppPatchMode", _isBool);
        }
    }

    void SetBasicText(string _text) {
        if (_objectApppatchScenes != null && _objectApppatchScenes.activeInHierarchy) {
            _objectApppatchScenes.SendMessage("SetBasicText", _text);
        }
    }

    void SetDownLoadStateCount(string _text) {
        if (_objectApppatchScenes != null && _objectApppatchScenes.activeInHierarchy) {
            _objectApppatchScenes.SendMessage("SetDownLoadStateCount", _text);
        }
    }

    void SetConnectText(string _text) {
        if (_objectApppatchScenes != null && _objectApppatchScenes.activeInHierarchy) {
            _objectApppatchScenes.SendMessage("SetConnectText", _text);
        }
    }

    /// <summary>
    /// Progress is finished bundles plus the fraction _value of the current one, over the total;
    /// for example, _currentCount 2, _value 0 and _maxCount 5 give 0.4.
    /// </summary>
    public void SetGauge(float _value = 0.0f) {
        if (_currentCount == 0 && _value == 0) {
            // Reports zero at the start, before any bundle is counted.
            _totalProgress = 0.0f;
        }
        else {
            _totalProgress = ((_currentCount + _value) / _maxCount);
        }

        if (_objectApppatchScenes != null) {
            if (_objectApppatchScenes.activeInHierarchy) {
                _objectApppatchScenes.SendMessage("SetGauge", _totalProgress);
            }

            _sbContentLength.Length = 0;
            _sbContentLength.Append(AppPatchTextData.GetLocalText((int)AppPatchTextDataList.ATT_BUNDLE_SIZE));
            // The localized size text holds an @ placeholder, filled once with the downloaded
            // share and once with the total; for example, 0.4 of 50 MB reads 20.00 / 50.00.
            _sbContentLength.Replace("@", (_totalContentLength * _totalProgress).ToString("N2"));
            _sbContentLength.Append(" / ");
            _sbContentLength.Append(AppPatchTextData.GetLocalText((int)AppPatchTextDataList.ATT_BUNDLE_SIZE));
            _sbContentLength.Replace("@", _totalContentLength.ToString("N2"));

            SetDownLoadStateCount(_sbContentLength.ToString());
        }
    }

    void OnDownLoadMsg() {       
        IsActiveLoadingCircle(false);
        // Setting APMT_PATCH here is what makes the warning window's OK start PatchXMLDownLoad.
        _msgBoxType = AppPatchMsgType.APMT_PATCH;
        _objectDataWarning.SetActive(true);
        _objectDataWarning.SendMessage("SetWarningWindow", _totalContentLength);
    }

    void OnFailDownLoad() {
        CheckDownLoadSec();
        _msgBoxType = AppPatchMsgType.APMT_DOWNLOAD_FAILED;
        SetMessageBox(new MessageBoxData(AppPatchTextData.GetLocalText((int)AppPatchTextDataList.ATT_BUNDLE_FAILD), gameObject, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
    }

    /// <summary>
    /// The message box is optional; without it, failures show nothing.
    /// </summary>
    void SetMessageBox(MessageBoxData _data) {
        if (_objectMsgBox == null) {
            return;
        }

        _objectMsgBox.SetActive(true);
        _objectMsgBox.SendMessage("SetMessageBox", _data);
    }

    void IsActiveLoadingCircle(bool _is) {
        if (_objectApppatchScenes != null && _objectApppatchScenes.activeInHierarchy) {
            _objectApppatchScenes.SendMessage("IsActiveLoadingCircle", _is);
        }
    }

    public void OnMsgOk() {
        // Closes the confirmation window, if open, before acting on _msgBoxType.
        if (_objectDataWarning.activeInHierarchy) {
            _objectDataWarning.SetActive(false);
        }


        if (_msgBoxType == AppPatchMsgType.APMT_PATCH) {
            StartCoroutine("PatchXMLDownLoad");
        }
        else {
            GameUtil.Log("AppPatchManager : Download Failed ");
            LoadingManager.LoadLevelDirect(1, string.Empty);
        }
    }

    #endregion UI
}
