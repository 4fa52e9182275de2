using System.Collections.Generic;
using System;
using UnityEngine;
/// <summary>
/// Window listing every group the player cheered for in a grid of at most four per row, plus the
/// champion cheer.
/// </summary>
public class ArenaTournamentCheerStatusWindow : MonoBehaviour
{
	public GameObject	_objectHelpTooltip;						//도움말
	public GameObject	_objectCheerCompleteRewardButton;		//응원결과 보상 버튼
	public Transform	_transformItemStartPos;					//ArenaTournamentGroupGridItem 생성되는 시작 위치
	public GameObject	_objectPrevCheerRewardInfo;				//이전 응원 결과 정보
	public GameObject	_objectChampionCheerName;				//챔피언 응원 유저이름
	public GameObject	_objectChampionFailedIcon;				//챔피언 응원 실패 아이콘 이미지
	public float		_distanceX;	//가로 간격
	public float		_distanceY;	//세로 간격
	
	private readonly int MAX_WIDTH_ITEM_COUNT = 4;	//가로 최대 갯수
	private List<GameObject>				_itemList = new List<GameObject>();	//생성된 토너먼트셀 그리드 아이템들
	private List<ArenaTournamentCheerInfo>	_sortCheerInfoList = new List<ArenaTournamentCheerInfo>();//정렬된 응원정보 임시 리스트
	
	//================================== Method. =============================//
	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}	
	
	//도움말
	public void OnClickHelpTooltip()
	{
		_objectHelpTooltip.SetActive(true);
	}	
	
//========================= Start =========================//
	private void Awake()
	{
		//생성
		int max = ArenaTournamentData.GetMaxCheerGroupCount();
		for(int i = 0 ; i < max; ++i )
		{
			GameObject gridItem = Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaTournamentGroupGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			gridItem.gameObject.transform.parent = _transformItemStartPos;
			gridItem.gameObject.transform.localScale = Vector3.one;
			// Four columns; e.g. item 5 goes to column 1, row 1.
			gridItem.gameObject.transform.localPosition = new Vector3(_distanceX * (i % MAX_WIDTH_ITEM_COUNT), _distanceY * (i / MAX_WIDTH_ITEM_COUNT),0);
			//버튼은 사용하지 않기 때문에 비활성화
			gridItem.SendMessage("SetCollider", false);
			_itemList.Add(gridItem);
		}
	}
	
	private void OnEnable()
	{
		BackButtonManager.OpenWindow(gameObject);
	}

	private void OnDisable()
	{
		BackButtonManager.CloseWindow(gameObject);
	}

	private void OnClose()
	{
		OnClickClose();
	}
	
	//데이터 설정
	private void SetData()
	{
		//최종 결과 정보 이전대회
		_objectPrevCheerRewardInfo.SendMessage("SetInfo");
		
		//응원정보를 받아옴
		Dictionary<int, ArenaTournamentCheerInfo> cheerInfoTable = ArenaTournamentManager.CheerInfoTable;
		int tableCount = 0;
		
		//챔피언 응원 토너먼트 셀
		uint championCheerTargetOwnerIndex = ArenaTournamentManager.ChampionCheerTargetOwnerIndex;
		ArenaTournamentCheerInfo championCheerInfo = null;
		
		_sortCheerInfoList.Clear();
		//리스트 생성
		Dictionary<int, ArenaTournamentCheerInfo>.Enumerator enumerator = cheerInfoTable.GetEnumerator();
		while(enumerator.MoveNext())
		{
			// Entries beyond the number of created grid items are dropped; the dictionary order
			// decides which, before sorting.
			if(_sortCheerInfoList.Count >= _itemList.Count)
				break;
			else
			{
				_sortCheerInfoList.Add(enumerator.Current.Value);
			}
		}
		
		//그룹 인덱스로 정렬 시킴
		_sortCheerInfoList.Sort((ArenaTournamentCheerInfo x, ArenaTournamentCheerInfo y)=>
		{
			return x.GroupIndex.CompareTo(y.GroupIndex);
		});

		for(int i = 0, max = _sortCheerInfoList.Count; i < max; ++i )
		{
			// Items are reused, so the round type must be set before SetGroupIndex, which reads
			// it.
			_itemList[tableCount].SendMessage("SetMatchRoundType", GameUtil.ParseInt((int)ArenaTournamentMatchRoundType.ATMRT_CELL) );
			_itemList[tableCount].SendMessage("SetGroupIndex",_sortCheerInfoList[i].GroupIndex);
			_itemList[tableCount++].SendMessage("SetBackground", false);
			if(championCheerTargetOwnerIndex == _sortCheerInfoList[i].TargetOwnerIndex)
				championCheerInfo = _sortCheerInfoList[i];
		}
		//응원 하지 않은 그리드아이템은 비활성화 시켜서 전체에 선택되지 않게 함
		for(int i = tableCount, max = _itemList.Count; i < max; ++i )
			_itemList[i].SendMessage("SetEmpty");
		
		//챔피언 응원팀 설정
		if(championCheerInfo != null)
		{
			_objectChampionCheerName.SendMessage("SetWidgetColor", true);
			_objectChampionCheerName.SendMessage("SetText", championCheerInfo.PlayerName);
			// For the champion cheer any advance status of 1 or more shows the failed icon, unlike
			// group cells which need 2.
			_objectChampionFailedIcon.SetActive(championCheerInfo.AdvanceStatus >= 1);
		}
		else
		{
			_objectChampionCheerName.SendMessage("SetWidgetColor", false);
			_objectChampionCheerName.SendMessage("SetText", LocalTextData.GetLocalText(1904));
			_objectChampionFailedIcon.SetActive(false);
		}
		//응원 보상 버튼 초기화
		_objectCheerCompleteRewardButton.SendMessage("SetButton");
	}
}
