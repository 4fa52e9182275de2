/*
 * Runs the castle mode window. On enable it fades in and plays the mode music. Half a second later
 * it either starts the briefing, when the briefing code saved for this user differs from the
 * current one, or builds the stage UI for the last focused stage. Finishing the briefing opens a
 * story talk whose callback is SetUI, and saves the code so the briefing is not shown again. SetUI
 * may chain top-user data requests across all stages and refresh the top-user panel when the chain
 * ends. StartMoveOut and StartMoveIn slide the two side panels out and back in, and StartMoveIn
 * switches them to the newly chosen stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DevilCastleWindow : MonoBehaviour {

	public GameObject _objectMainInfo;
	public GameObject _objectLargeTalkWindow;

	public GameObject _objectTopUserInfo;
	public GameObject _objectRewardInfo;
	public GameObject _objectItemList;

	public GameObject _objectBriefBlock;

	public Vector3 _vLeftInPos;
	public Vector3 _vLeftOutPos;

	public Vector3 _vRightInPos;
	public Vector3 _vRightOutPos;

	public float _moveSec = 0.4f;

	/// <summary>
	/// First stage of the next top-data request; OnCompleteTopDataRequest advances it by the
	/// per-request step.
	/// </summary>
	int _requestStage = 1;
	/// <summary>
	/// 1-based stage shown in the side panels; StartMoveIn receives a 0-based item index and
	/// converts it.
	/// </summary>
	int _curItemIndex = 1;

	void OnEnable()
	{
		BlackScene.instance.SetFadeOut(null, 1f);
		// Started by name, so StopAllCoroutines in OnDisable halts it if the window closes during
		// the waits.
		StartCoroutine("EnableEvent");

		GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeDevilCastle);
	}

	IEnumerator EnableEvent()
	{
		yield return new WaitForSeconds(0.5f);

		if (CheckBriefing())
		{
			// In the briefing path the list opens at the last available stage and the info panels
			// stay hidden behind the brief block.
			int _lastAvailStage = DevilCastleData.GetLastStageNum();
			_objectItemList.SendMessage("Initialize", _lastAvailStage);

			_objectMainInfo.SetActive(false);
			_objectRewardInfo.SetActive(false);
			_objectTopUserInfo.SetActive(false);
			_objectBriefBlock.SetActive(true);

			yield return new WaitForSeconds(0.5f);

			_objectItemList.SendMessage("OnBriefingMove");
		}
		else
		{
			_objectBriefBlock.SetActive(false);

			_objectItemList.SendMessage("Initialize", DevilCastleManager.LastFocusStage);
			SetUI();
		}
	}

	bool CheckBriefing()
	{
		// The key includes the user index, so each account on the device tracks its own briefing.
		// A missing key reads as 0. A changed briefing code shows the briefing again even after an
		// older one was seen.
		int _value = PlayerPrefs.GetInt("_devilcastle_brief_" + UserDataManager.UserData.GetUserIndex());

		return _value != DevilCastleData.GetBriefingCode();
	}

	void SetUI()
	{
		// A refresh chain starts at stage 1 only when IsUpdateSync reports true; otherwise the
		// panels use the data already held.
		if (DevilCastleManager.IsUpdateSync())
		{
			_requestStage = 1;

			int _sendRequestStage = _requestStage;

			WebServerModule.instance.Request(
				new DevilCastleTopDataRequest(_sendRequestStage, OnCompleteTopDataRequest));
		}

		// Keeping this in step with the focused stage lets StartMoveIn skip reloading when the
		// same stage is chosen again.
		_curItemIndex = DevilCastleManager.LastFocusStage;

		_objectMainInfo.SetActive(true);

		_objectTopUserInfo.SetActive(true);
		_objectTopUserInfo.SendMessage("SetData", DevilCastleManager.LastFocusStage);

		_objectRewardInfo.SetActive(true);
		_objectRewardInfo.SendMessage("SetData", DevilCastleManager.LastFocusStage);

		_objectItemList.SendMessage("OnCheckScroll");
	}

	void OnCompleteBriefing()
	{
		GameUtil.Log("OnCompleteBriefing");

		int _code = DevilCastleData.GetBriefingCode();

		StoryDataBasic _storyDataBasic = StoryData.GetStoryDataBasicByCode(_code);

		// Without story data the brief block stays up and nothing is saved, so the briefing is
		// attempted again on the next enable.
		if (_storyDataBasic == null)
		{
			return;
		}

		_objectLargeTalkWindow.SetActive(true);
		// The talk window is given this GameObject and "SetUI" as its callback, so the stage UI is
		// built when the talk ends.
		_objectLargeTalkWindow.SendMessage("SetTalkValue",
			new LargeTalkValue(
				_storyDataBasic.GetStartTalkList(),
				gameObject, "SetUI",
				true, false));

		_objectBriefBlock.SetActive(false);

		// The current code is stored per user and flushed right away, so the next CheckBriefing
		// returns false.
		PlayerPrefs.SetInt("_devilcastle_brief_" + UserDataManager.UserData.GetUserIndex(), DevilCastleData.GetBriefingCode());
		PlayerPrefs.Save();
	}

	void OnCompleteTopDataRequest()
	{
		// Advances by the step per request. With a step of 5 and 12 stages, requests start at 1, 6
		// and 11; after 11 returns, _requestStage is 16, which ends the chain.
		_requestStage += DevilCastleData.GetTopUserDataRequestCount();

		if (_requestStage <= DevilCastleData.GetLastStageNum())
		{
			WebServerModule.instance.Request(
				new DevilCastleTopDataRequest(_requestStage, OnCompleteTopDataRequest));
		}
		else
		{
			// After the last request the top-user panel is reloaded for the focused stage and the
			// manager persists its data.
			_objectTopUserInfo.SendMessage("SetData", DevilCastleManager.LastFocusStage);
            DevilCastleManager.SavePlayerPrefs();
		}
	}

	void StartMoveOut()
	{
		// Stopping the opposite slide keeps two coroutines from writing the same positions; the
		// new slide starts from wherever the panels are now.
		StopCoroutine("ProcessMoveIn");
		StartCoroutine("ProcessMoveOut");
	}

	void StartMoveIn(int _itemIndex)
	{
		StopCoroutine("ProcessMoveOut");
		StartCoroutine("ProcessMoveIn");

		// The item index is 0-based, so index 2 means stage 3; the panels reload only when the
		// stage actually changes.
		if (_curItemIndex != _itemIndex + 1)
		{
			_curItemIndex = _itemIndex + 1;

			_objectTopUserInfo.SendMessage("SetData", _curItemIndex);
			_objectRewardInfo.SendMessage("SetData", _curItemIndex);
		}
	}

	IEnumerator ProcessMoveOut()
	{
		float _processTime = 0.0f;

		Vector3 _topUserInfoPos = _objectTopUserInfo.transform.localPosition;
		Vector3 _rewardInfoPos = _objectRewardInfo.transform.localPosition;

		while (true)
		{
			_processTime += Time.deltaTime;

			if (_processTime >= _moveSec)
			{
				_objectTopUserInfo.transform.localPosition = _vLeftOutPos;
				_objectRewardInfo.transform.localPosition = _vRightOutPos;

				break;
			}

			// Ease-in: the offset factor 1 - cos(t/_moveSec * π/2) rises from 0 to 1, slowly at
			// first. At half of _moveSec it is about 0.29, and the final frame snaps to the exact
			// target.
			_objectTopUserInfo.transform.localPosition = _topUserInfoPos -
				(_topUserInfoPos - _vLeftOutPos) * (1 - Mathf.Cos(_processTime / _moveSec * (Mathf.PI / 2)));
			_objectRewardInfo.transform.localPosition = _rewardInfoPos -
				(_rewardInfoPos - _vRightOutPos) * (1 - Mathf.Cos(_processTime / _moveSec * (Mathf.PI / 2)));

			yield return null;
		}
	}

	IEnumerator ProcessMoveIn()
	{
		float _processTime = 0.0f;

		Vector3 _topUserInfoPos = _objectTopUserInfo.transform.localPosition;
		Vector3 _rewardInfoPos = _objectRewardInfo.transform.localPosition;

		while (true)
		{
			_processTime += Time.deltaTime;

			if (_processTime >= _moveSec)
			{
				_objectTopUserInfo.transform.localPosition = _vLeftInPos;
				_objectRewardInfo.transform.localPosition = _vRightInPos;

				break;
			}

			// Same cosine ease as ProcessMoveOut, toward the in positions.
			_objectTopUserInfo.transform.localPosition = _topUserInfoPos -
				(_topUserInfoPos - _vLeftInPos) * (1 - Mathf.Cos(_processTime / _moveSec * (Mathf.PI / 2)));
			_objectRewardInfo.transform.localPosition = _rewardInfoPos -
				(_rewardInfoPos - _vRightInPos) * (1 - Mathf.Cos(_processTime / _moveSec * (Mathf.PI / 2)));

			yield return null;
		}
	}

	void OnDisable()
	{
		// When IsNotChangeLevel reports true, coroutines, panel positions and music are left as
		// they are.
		if (LoadingManager.IsNotChangeLevel())
		{
			return;
		}

		StopAllCoroutines();

		// Panels are snapped to their in positions so the next enable starts with them on screen.
		_objectTopUserInfo.transform.localPosition = _vLeftInPos;
		_objectRewardInfo.transform.localPosition = _vRightInPos;


		if (!LoadingManager.IsNotChangeLevel())
		{
			GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);
		}
	}

	void FixedUpdate()
	{
		if (Input.touchCount > 0)
		{
			// IsTouchUI is true only while the first touch is moving, and it is cleared whenever
			// no finger is down.
			DevilCastleManager.IsTouchUI = (Input.GetTouch(0).phase == TouchPhase.Moved);
		}
		else
		{
			DevilCastleManager.IsTouchUI = false;
		}
	}
}
