/*
 * Shows a sliding carousel of lobby event banners with two slot objects: slot 0 holds the visible
 * banner and slot 1 the incoming one during a slide. SetBanner loads the list from FestivalData
 * and starts three coroutines that share indices: the timer and touch handling write _changeIndex,
 * and the move loop wraps it, slides, then commits it to _currentIndex and refreshes the dots.
 * Tapping the current banner opens its festival window unless its event has ended.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/** @ingroup DGUI_CLASS
 * @class LobbyEventBanner
 * @brief Lobby EventBanner
 * @~korean
 * EventBanner
 */
public class LobbyEventBanner : MonoBehaviour {

	/** ë°°ë(ì¤ë¸ì í¸) @~*/
	public GameObject[] _objectBanner;

	/** ì¸ë±ì¤ ì  (ì¤ë¸ì í¸) @~*/
	public GameObject[] _objectBannerArrayPoint;
	
	/** ì¸ë±ì¤ ì  ì¬ì  (ì¤ë¸ì í¸) @~*/
	public GameObject _objectBannerSort;

	/** ì´ ë°°ë ì¤ì¬ì  @~*/
	public float _bannerSize;

	/** ë°°ë ë¦¬ì¤í¸ ì¸ë±ì¤ @~*/
	private int _targetIndex;
	/// <summary>
	/// Requested index, written by the timer or a swipe; it can be -1 or Count until the move loop
	/// wraps it.
	/// </summary>
	private int _changeIndex;
	private int _currentIndex;
	
	/** ë°°ë ë¦¬ì¤í¸ @~*/
	private List<FestivalDataBasic> _bannerList;
	
	/** ë°°ë ë¦¬ì¤í¸ ì ì¥ @~*/
	private List<BannerObjectData> _bannerObjectData = new List<BannerObjectData>();

	/** ìë ë¤ì ë°°ëë¡ ì¤ê² ë  ìê° @~*/
	private float _currentAutoSeconds;

	public float _moveSec = 0.5f;
	public string _enablePointPath = string.Empty;
	public string _disablePointPath = string.Empty;

	private bool _touchUp;
	private bool _touchDown;
	private bool _touchSlice;
	private int _touchCount;
	private Vector3 _touchLastPosition;

	/// <summary>
	/// Thresholds in screen pixels: a release after at most 15 of net horizontal travel is a tap,
	/// beyond 50.5 either way is a swipe, and anything in between does nothing.
	/// </summary>
	private float _clickCheckDistance = 15.0f;
	private float _distance = 50.5f;

	void OnDisable() {
		StopAllCoroutines();
	}
	
	/// <summary>
	/// With banners, slot 0 is reset to the first banner at full fill and centred, slot 1 is
	/// hidden, and the loops start; the dots are refreshed even for an empty list.
	/// </summary>
	private void SetBanner() {
		if(InitData()) {
			_bannerObjectData[0].SetActive(true);
			_bannerObjectData[1].SetActive(false);
			_bannerObjectData[0].SetSpritePath(_bannerList[_currentIndex]._lobbyBannerImagePath);
			SetSpriteBannerDataByFillAndPos(0, 1.0f, Vector3.zero);
		
			StartCoroutine("StartBannerUpdateProcess", FestivalData.GetBannerRotationTime());
			StartCoroutine("StartBannerMoveProcess");
			StartCoroutine("TouchCheck");
		}
		SetCurrentBannerArray();
	}
	
	private bool InitData() {
		StopAllCoroutines();
		_changeIndex = 0;
		_currentIndex = 0;
		
		if(_bannerObjectData.Count == 0) {
			InitBannerObject();
		}

		_bannerList = FestivalData.GetBannerList();
		if(_bannerList.Count == 0) {
			for(int i = 0; i < _bannerObjectData.Count; ++i) {
				_bannerObjectData[i].SetActive(false);
			}
			return false;
		}
		return true;
	}
	
	private void InitBannerObject() {
		for(int i = 0; i < _objectBanner.Length; ++i) {
			_bannerObjectData.Add(new BannerObjectData(_objectBanner[i]));
		}
	}

	private bool IsDragCheck() {
		return UICamera.selectedObject == gameObject;
	}

	/// <summary>
	/// Adds frame time to a shared counter and, once it reaches _sec, reloads the live list and
	/// requests the next banner; touch handling resets the same counter to hold off rotation.
	/// </summary>
	private IEnumerator StartBannerUpdateProcess(float _sec) {
		while(true) {
			_currentAutoSeconds += Time.deltaTime;
			if(_currentAutoSeconds >= _sec) {
				RefreshEvent();
				_currentAutoSeconds = 0.0f;
				_changeIndex = _currentIndex + 1;
			}
			yield return null;
		}
	}

	/**	Event ì ë³´ ê°±ì  @~korean
	 *	@brief	Event ì ë³´ ê°±ì  @~
	 */
	private void RefreshEvent() {
		_bannerList = FestivalData.GetLiveBannerList();
	}

	private IEnumerator StartBannerMoveProcess() {
		while(true) {
			if(_changeIndex != _currentIndex) {
				bool _reverse = false;
				// Direction is taken before wrapping, so the carousel keeps sliding the same way
				// across the ends. Example with 3 banners: current 2, requested 3 gives forward
				// with target 0; current 0, requested -1 gives reverse with target 2.
				if(_changeIndex < _currentIndex) {
					_reverse = true;
				}
				
				if(_changeIndex < 0) {
					_changeIndex = _bannerList.Count - 1;
				}
				else if(_changeIndex >= _bannerList.Count) {
					_changeIndex = 0;
				}
				_targetIndex = _changeIndex;

				if(_currentIndex != _targetIndex) {
				
					yield return StartCoroutine("StartNextBannerChangeProcess", _reverse);
					_currentIndex = _targetIndex;
					
					SetCurrentBannerArray();
				}
			}
			yield return null;
		}
	}

	private IEnumerator StartNextBannerChangeProcess(bool _reverse) {
		float _subPosX = _bannerSize * (!_reverse ? 1 : -1);

		if(_currentIndex >= _bannerList.Count) {
			_currentIndex = 0;
		}
		
		_bannerObjectData[0].SetActive(true);
		_bannerObjectData[0].SetSpritePath(_bannerList[_currentIndex]._lobbyBannerImagePath);
		_bannerObjectData[0].SetInvert(!_reverse);
		SetSpriteBannerDataByFillAndPos(0, 1.0f, Vector3.zero);

		_bannerObjectData[1].SetActive(true);
		_bannerObjectData[1].SetSpritePath(_bannerList[_targetIndex]._lobbyBannerImagePath);
		_bannerObjectData[1].SetInvert(_reverse);
		SetSpriteBannerDataByFillAndPos(1, 0.0f, new Vector3(_subPosX, 0, 0));

		float _currentTime = 0;
		Vector3 _mainStartPos = Vector3.zero;
		Vector3 _mainTargetPos = new Vector3(_bannerSize * (!_reverse ? -1 : 1), 0, 0);
		while(true) {
			_currentTime += Time.deltaTime;
			if(_moveSec < _currentTime) {
				SetSpriteBannerDataByFillAndPos(0, 0.0f, _mainTargetPos);
				SetSpriteBannerDataByFillAndPos(1, 1.0f, _mainStartPos);
				break;
			}

			// Linear interpolation. Example: _bannerSize 600, _moveSec 0.5, forward, 0.25 s
			// elapsed: value 0.5, slot 0 at x -300 with fill 0.5, slot 1 at -300 + 600 = 300 with
			// fill 0.5.
			float _value = _currentTime / _moveSec;
			Vector3 _position = _mainStartPos - (_mainStartPos - _mainTargetPos) * _value;
			
			SetSpriteBannerDataByFillAndPos(0, (1.0f - _value), _position);

			_position.x += _subPosX;
			SetSpriteBannerDataByFillAndPos(1, _value, _position);
			yield return null;
		}
		
		// Slot 0 takes the target sprite and returns to the centre, so slot 1 can be hidden with
		// no visible jump.
		_bannerObjectData[0].SetSpritePath(_bannerList[_targetIndex]._lobbyBannerImagePath);
		SetSpriteBannerDataByFillAndPos(0, 1.0f, Vector3.zero);
		_bannerObjectData[1].SetActive(false);
	}

	private void SetSpriteBannerDataByFillAndPos(int _objectArray, float _fillAmount, Vector3 _pos) {
		_bannerObjectData[_objectArray].SetFillAmount(_fillAmount);
		_bannerObjectData[_objectArray].SetPosition(_pos);
	}

	private void SetCurrentBannerArray() {
		for(int i = 0; i < _objectBannerArrayPoint.Length; ++i) {
			if(i < _bannerList.Count) {
				_objectBannerArrayPoint[i].SetActive(true);
				if(i == _currentIndex) {
					_objectBannerArrayPoint[i].SendMessage("ChangeSpriteByPath", _disablePointPath);
				}
				else {
					_objectBannerArrayPoint[i].SendMessage("ChangeSpriteByPath", _enablePointPath);
				}
			}
			else {
				_objectBannerArrayPoint[i].SetActive(false);
			}
		}
		_objectBannerSort.SendMessage("Sort");
	}

	/// <summary>
	/// Reads the first touch each frame and, while the banner is selected, sums signed drag
	/// distance: rightward movement adds, leftward subtracts. A release then decides between swipe,
	/// tap and nothing, and clears the state.
	/// </summary>
	private IEnumerator TouchCheck() {
		Vector3 _touchPosition = Vector3.zero;
		float _touchDistance = 0;
		
		_touchDown = false;
		_touchSlice = false;
		_touchUp = false;
		
		while(true) {
			if(Input.touchCount > 0) {
				_touchDown = Input.GetTouch(0).phase == TouchPhase.Began;
				_touchSlice = Input.GetTouch(0).phase == TouchPhase.Moved;
				_touchUp = Input.GetTouch(0).phase == TouchPhase.Ended;
				_touchPosition = (Vector3) Input.GetTouch(0).position;
				if(_touchCount != Input.touchCount) {
					_touchLastPosition = _touchPosition;
				}
			}

			_touchCount = Input.touchCount;
			
			// Without selection, the state is reset so a drag that began elsewhere never counts.
			if(!IsDragCheck()) {
				_touchDown = false;
				_touchSlice = false;
				_touchLastPosition = _touchPosition;
				_touchDistance = 0;
			}
			else {
				_currentAutoSeconds = 0.0f;
				if(_touchDown) {
					_touchLastPosition = _touchPosition;
				}
				
				if(_touchSlice) {
					if(_touchLastPosition.x < _touchPosition.x) {
						_touchDistance += Vector3.Distance(_touchLastPosition, _touchPosition);
					}
					else {
						if(_touchLastPosition.x > _touchPosition.x) {
							_touchDistance -= Vector3.Distance(_touchLastPosition, _touchPosition);
						}
					}
					_touchLastPosition = _touchPosition;
				}
				
				if(_touchUp) {
					// A right drag past the threshold goes to the previous banner and a left drag
					// to the next; the move loop wraps -1 and Count.
					if(_touchDistance > _distance) {
						_changeIndex = _currentIndex - 1;
					}
					else if(_touchDistance < -_distance) {
						_changeIndex = _currentIndex + 1;
					}
					else {
						_touchDistance = Mathf.Abs(_touchDistance);

						if(_touchDistance <= _clickCheckDistance) {
							if(_bannerList.Count <= _currentIndex) {
								yield return null;
							}
							
							else if(_bannerList[_currentIndex] != null) {
								FestivalDataBasic _festivalDataBasic = _bannerList[_currentIndex];
								bool _eventEnded = false;
							
								// Banners with a nonzero event type or code are checked with
								// EventDateManager; an ended event refreshes the list and advances
								// instead of opening a window, while banners with both zero open
								// directly.
								if(_festivalDataBasic._eventType != 0 || _festivalDataBasic._eventCode != 0) {
									if(!EventDateManager.IsEventCheckByTypeAndCode(_festivalDataBasic._eventType, (uint)_festivalDataBasic._eventCode)) {
										RefreshEvent();
										_currentAutoSeconds = 0.0f;
										_changeIndex = _currentIndex + 1;
										_eventEnded = true;

										yield return null;
									}
								}
								
								if(!_eventEnded) {
									FestivalManager.Instance.OpenWindow(new ExtendFestivalWindowOpenData(FestivalWindowOpenType.MAIN_LOBBY, _bannerList[_currentIndex]));
								}
							}
						}
					}
					_touchDistance = 0;
					_touchLastPosition = Vector3.zero;
					// Clearing the selection makes the next frame stop treating input as a banner
					// drag.
					UICamera.selectedObject = null;
				}
			}
			yield return null;
		}
	}
}
