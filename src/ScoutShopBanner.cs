using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Rotating banner with page dots; two banner objects take turns, index 0 always showing the
/// current image and index 1 only used while sliding in the next one.
/// </summary>
public class ScoutShopBanner : MonoBehaviour
{
	// 인스펙터에서 오브젝트 배열을 설정 2칸의 배열을 사용
	public GameObject[] _objectBanner;
	public float _bannerSize;

	public GameObject _objectBannerSort;
	public GameObject[] _objectBannerArrayPoint;

	public string _normalPointPath;
	public string _arrayPointPath;

	public float _moveSec = 0.5f;

	List<BannerObjectData> _bannerObjectData = new List<BannerObjectData>();
	List<string> _bannerPathList;

	int _targetIndex;
	int _currentIndex;
	int _changeIndex;

	float _currentAutoSeconds;

	// 터치관련 변수
	bool _touchDown;
	bool _touchSlice;
	bool _touchUp;
	int _touchCount;
	Vector3 _touchLastPosition;
	float _distance = 50.5f;

	void Awake()
	{
		// 인스펙터에 설정된 배너 오브젝트마다 데이터를 추가해 둔다.
		for(int i = 0, max = _objectBanner.Length; i < max; ++i)
		{
			// Later code indexes entries 0 and 1 directly, so at least two banner objects must be
			// assigned.
			_bannerObjectData.Add(new BannerObjectData(_objectBanner[i]));
		}
		// 배너 초기화
		SetBannerTabIndex(0);
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void SetBannerTabIndex( int _index )
	{
		// Restarting clears the rotation, move and touch coroutines of the previous tab so they
		// never run twice.
		StopAllCoroutines();

		// 데이터 초기화
		_bannerPathList = ShopGoodsData.GetScoutGoodsBanner(_index);
		// null 배너 리스트에 1개 이상의 이미지가 들어있다.
		// 들어있는 이미지는 None일수도 있다.
		if(null == _bannerPathList)
		{
			GameUtil.Log("Invaild GetScoutGoodsBanner Index : " + _index);
			// The dots are left untouched here, since they read the list that is null.
			return;
		}

		_currentIndex = _changeIndex = 0;

		// 보유하고 있는 이미지가 없는 경우
		if(_bannerPathList.Count <= 0)
		{
			for(int i = 0, max = _bannerObjectData.Count; i < max; ++i)
			{
				_bannerObjectData[i].SetActive(false);
			}
		}
		else
		{
			_bannerObjectData[0].SetActive(true);
			_bannerObjectData[1].SetActive(false);

			_bannerObjectData[0].SetSpritePath(_bannerPathList[_currentIndex]);
			SetSpriteBannerDataByFillAndPos(0,1.0f,Vector3.zero);

			// 배너 자동 스와이프 변경 업데이트를 시작
			StartCoroutine("StartBannerUpdateProcess", ShopGoodsData.GetScoutBannerRotationTime());
			// 배너 변경 및 움직임 프로세스 시작
			StartCoroutine("StartBannerMoveProcess");

			// 터치 체크 프로세스 시작
			StartCoroutine("TouchCheck");
		}

		// 현재 진행되는 배너의 위치를 파악해서 포인트로 건내준다.
		SetCurrentBannerArray();
	}

	/// <summary>
	/// NGUI keeps the pressed object as selectedObject, so this is true while the touch started on
	/// this banner.
	/// </summary>
	bool IsDragCheck()
	{
		// 선택된 오브젝트가 현재 오브젝트라면 Drag중이다.
		return ( UICamera.selectedObject == gameObject ) ? true : false;
	}

	IEnumerator StartBannerUpdateProcess( float _sec )
	{
		while(true)
		{
			// 시간 체크
			_currentAutoSeconds += Time.deltaTime;
			if(_sec <= _currentAutoSeconds)
			{
				_currentAutoSeconds = 0.0f;
				// _changeIndex에 값을 변화를 시켜준다.
				_changeIndex = _currentIndex + 1;
			}
			yield return null;
		}
	}

	IEnumerator StartBannerMoveProcess()
	{
		while(true)
		{
			if(_changeIndex != _currentIndex)
			{
				// A lower requested index slides right; the wrap below runs after this test, so
				// going from the last banner to 0 still slides forward.
				bool _reverse = false;
				// 정방향으로 돌았는지 역방향으로 돌았는지 구한다
				if(_changeIndex < _currentIndex)
				{
					_reverse = true;
				}
				// 인덱스가 범위를 벗어나면 반대쪽 끝으로 돌려준다.
				if(_changeIndex < 0)
				{
					// 처음보다 앞이면 마지막 인덱스로
					_changeIndex = _bannerPathList.Count-1;
				}
				else if(_changeIndex >= _bannerPathList.Count)
				{
					// 마지막보다 뒤면 처음 인덱스로
					_changeIndex = 0;
				}
				// With a single banner the wrap brings the index back to the current one and no
				// slide happens.
				_targetIndex = _changeIndex;
				if(_currentIndex != _targetIndex )
				{
					// 순서대로 2개의 배열을 사용해서 처리하는 값을 보내준다
					yield return StartCoroutine("StartNextBannerChangeProcess", _reverse);

					// 다음 배너로 현재 배너로 바뀌기 때문에 체인지 해준다.
					_currentIndex = _targetIndex;
					SetCurrentBannerArray();
				}
			}
			yield return null;
		}
	}

	IEnumerator StartNextBannerChangeProcess( bool _reverse )
	{
		// sub 배너의 x축 값
		float _subPosX = _bannerSize * (!_reverse ? 1 : -1);

		// 배열 index 0 배너 정보
		_bannerObjectData[0].SetActive(true);
		_bannerObjectData[0].SetSpritePath(_bannerPathList[_currentIndex]);
		// 배너 설정
		_bannerObjectData[0].SetInvert( !_reverse );
		SetSpriteBannerDataByFillAndPos(0,1.0f,Vector3.zero);

		// 배열 index 1 배너 정보
		_bannerObjectData[1].SetActive(true);
		_bannerObjectData[1].SetSpritePath(_bannerPathList[_targetIndex]);
		// 배너 설정
		_bannerObjectData[1].SetInvert( _reverse );
		SetSpriteBannerDataByFillAndPos(1,0.0f, new Vector3(_subPosX,0.0f,0.0f) );

		// 배너를 변경 해준다. 현재 정보가 들어있는 배너 index 0을 변경해주도록 한다.
		// 새로 보여줄 배너는 index 1
		float _currentTime = 0.0f;

		// 항상 index 0이 메인 배너
		Vector3 _mainStartPos = Vector3.zero;
		// The outgoing banner leaves by one width on the opposite side.
		Vector3 _mainTargetPos = new Vector3(_bannerSize * (!_reverse ? -1 : 1),0.0f,0.0f);
		while(true)
		{
			_currentTime += Time.deltaTime;

			// 배너의 속도에 따른 변경 되는 프로세스
			if(_currentTime > _moveSec)
			{
				SetSpriteBannerDataByFillAndPos(0,0.0f, _mainTargetPos);
				SetSpriteBannerDataByFillAndPos(1,1.0f, _mainStartPos);
				break;
			}
			// 움직이는 프로세스
			else
			{
				// Runs from 0 up to 1; with _moveSec 0.5 and 0.1 s elapsed it is 0.2, so the old
				// banner is 80% filled at -0.2 width and the new one 20% at 0.8 width.
				float _percent = _currentTime / _moveSec;
				// 시작 위치에서 얼만큼 움직인 위치를 계산해냄
				Vector3 _currentMovePosition = _mainStartPos - (_mainStartPos-_mainTargetPos)*_percent;

				SetSpriteBannerDataByFillAndPos(0,1.0f - _percent, _currentMovePosition);

				// The incoming banner stays exactly one width behind the outgoing one.
				_currentMovePosition.x += _subPosX;   
				SetSpriteBannerDataByFillAndPos(1,_percent,_currentMovePosition);
			}
			yield return null;
		}
		// 최초 배너 정보 설정
		_bannerObjectData[0].SetSpritePath(_bannerPathList[_targetIndex]);
		SetSpriteBannerDataByFillAndPos(0,1.0f,Vector3.zero);

		// 그리고 index 1의 배너정보를 감춰준다.
		_bannerObjectData[1].SetActive(false);
	}

	// BannerObjectData에서 배너 정보를 설정하는 함수
	void SetSpriteBannerDataByFillAndPos( int _objectArray, float _fillAmount, Vector3 _pos )
	{
		// Image Component 의 FillAmount 설정
		_bannerObjectData[_objectArray].SetFillAmount(_fillAmount);
		// 오브젝트 로컬 좌표 설정
		_bannerObjectData[_objectArray].SetPosition(_pos);
	}

	// 배너 포인트를 변경해주는 프로세스
	void SetCurrentBannerArray()
	{
		for(int i=0, max=_objectBannerArrayPoint.Length; i < max; ++i)
		{
			// Dots beyond the number of banners are hidden; the highlighted dot follows
			// _currentIndex.
			if(i < _bannerPathList.Count)
			{
				_objectBannerArrayPoint[i].SetActive(true);

				if(i == _currentIndex)
				{
					_objectBannerArrayPoint[i].SendMessage("ChangeSpriteByPath", _arrayPointPath);
				}
				else
				{
					_objectBannerArrayPoint[i].SendMessage("ChangeSpriteByPath", _normalPointPath);
				}
			}
			else
			{
				_objectBannerArrayPoint[i].SetActive(false);
			}
		}

		_objectBannerSort.SendMessage("Sort");
	}

	IEnumerator TouchCheck()
	{
		Vector3 _touchPosition = Vector3.zero;
		float _touchDistance = 0.0f;

		_touchDown = false;
		_touchSlice = false;
		_touchUp = false;

		while(true)
		{
			if(Input.touchCount > 0)
			{
				// 터치했을때
				_touchDown = ( Input.GetTouch(0).phase == TouchPhase.Began ) ? true : false;
				// 터치가 이동중일때,
				_touchSlice = ( Input.GetTouch(0).phase == TouchPhase.Moved ) ? true : false;
				// 터치를 끝낼때
				_touchUp = ( Input.GetTouch(0).phase == TouchPhase.Ended ) ? true : false;
				// 터치 위치
				_touchPosition = Input.GetTouch(0).position;

				// 2개 이상의 터치가 이루어지면 현재 거리값을 1개의 터치 값으로 강제 이동시켜준다.
				// 그렇지 않을경우 점프를 할 수 있기 때문.
				if(_touchCount != Input.touchCount)
				{
					// When the finger count changes, the reference point resets so the distance
					// does not jump.
					_touchLastPosition = _touchPosition;
				}
			}

			// 터치의 카운트
			_touchCount = Input.touchCount;

			if(IsDragCheck())
			{
				// Drag 중이면 시간을 소비하지 않도록 한다.
				_currentAutoSeconds = 0.0f;

				// 터치 했을 때 계속 이동해준다.
				if(_touchDown)
				{
					_touchLastPosition = _touchPosition;
				}
				// 슬라이드 중이라면 슬라이드 중일때 Down의 터치 포지션 부터 이동 길이를 구해주도록 한다.
				if(_touchSlice)
				{
					if(_touchLastPosition.x < _touchPosition.x)
					{
						// Only the horizontal direction decides the sign; the amount is the full
						// 2D step length.
						_touchDistance += Vector3.Distance(_touchLastPosition,_touchPosition);
					}
					else if(_touchLastPosition.x > _touchPosition.x)
					{
						_touchDistance -= Vector3.Distance(_touchLastPosition,_touchPosition);
					}
					_touchLastPosition = _touchPosition;
				}

				if(_touchUp)
				{
					//  여기서 조회한 값으로 왼쪽, 오른쪽 배너가 이동해야하는 프로세스를 연결해준다.
					if(_touchDistance > _distance)
					{
						// 오른쪽으로 넘김,  -1
						// _changeIndex에 값을 변화를 시켜준다.
						_changeIndex = _currentIndex - 1;
					}
					else if(_touchDistance < -_distance)
					{
						// 왼쪽으로 넘김, +1
						// _changeIndex에 값을 변화를 시켜준다.
						_changeIndex = _currentIndex + 1;
					}
					// 값 초기화
					_touchDistance = 0.0f;
					_touchLastPosition = Vector3.zero;
					// Releasing selection ends the drag test for the following frames.
					UICamera.selectedObject = null;
				}
			}
			else
			{
				// 버튼 입력시 초기화를 해주도록 한다.
				_touchDown = false;
				_touchSlice = false;

				// Tracks the finger while not dragging so a drag starting later begins from a
				// current position.
				_touchLastPosition = _touchPosition;
				_touchDistance = 0.0f;
			}
			yield return null;
		}
	}
}
