using UnityEngine;
/// <summary>
/// Row in the cheer reward list showing the gold and gem payout for one count of correct cheers;
/// fed through SendMessage("SetData") by ArenaTournamentCheerRewardList.
/// </summary>
public class ArenaTournamentCheerRewardGridItem : MonoBehaviour
{
	public GameObject	_objectTitle;
	public Transform	_transformGoldIcon;		//골드 아이콘 위치 객체
	public Vector3		_goldIconScale;			//골드 아이콘 크기
	public Transform	_transformJewelryIcon;	//보석 아이콘 위치 객체
	public Vector3		_jewelryIconScale;		//보석 아이콘 크기
	public GameObject	_objectRewardInfo;
	
	private const uint		_goldIconIndex		= 0;	//골드 아이콘 고유인덱스
	private const uint		_jewelryIconIndex	= 1;	//보석 아이콘 고유인덱스
	private int				_rewardGoldCount;			//지급 해야하는 골드량
	private int				_rewardJewelryCount;		//지급 해야하는 보석량
	private GameObject		_objectGoldIcon;			//골드 아이콘
	private GameObject		_objectJewelryIcon;			//보석 아이콘
//========================= Start =========================//
	private void Awake()
	{
		//골드
		_objectGoldIcon = Instantiate(Resources.Load("Prefabs/Icon/CurrencyIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		Transform goldTransform = _objectGoldIcon.transform;
		goldTransform.parent = _transformGoldIcon;
		goldTransform.localScale = _goldIconScale;
		goldTransform.localPosition = Vector3.zero;
		// The unique index comes back in OnSelectTrigger, so it is how a click on this icon is
		// told apart from one on the gem icon.
		_objectGoldIcon.SendMessage("SetUniqueIndex", GameUtil.ParseUInt(_goldIconIndex));
		
		//보석
		_objectJewelryIcon = Instantiate(Resources.Load("Prefabs/Icon/CurrencyIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		Transform jewelryTransform = _objectJewelryIcon.transform;
		jewelryTransform.parent = _transformJewelryIcon;
		jewelryTransform.localScale = _jewelryIconScale;
		jewelryTransform.localPosition = Vector3.zero;
		_objectJewelryIcon.SendMessage("SetUniqueIndex", GameUtil.ParseUInt(_jewelryIconIndex));
	}
	
	//데이터 설정
	private void SetData(ArenaTournamentCheerBasic _cheerBasic)
	{
		// A missing cheer entry leaves the row showing whatever it held before, since pooled rows
		// are reused.
		if(_cheerBasic == null)
			return;

		//응원 이룰때 보상 획득
		_objectTitle.SendMessage("SetText", LocalTextData.GetLocalText(1911).Replace("@", _cheerBasic._rightNumber.ToString()) );
		
		// This list is dereferenced below without a null check, so SetData assumes the cheer
		// tables are already loaded.
		ArenaTournamentCheerBasicList cheerBasicList = ArenaTournamentData.GetArenaTournamentCheerBasicList();
		
		if(_objectGoldIcon != null)
		{
			//응원 성공한 유저의 총수 * 유저가 지급 해야하는 골드량 * 수치
			_rewardGoldCount = (int)(ArenaTournamentManager.CurrentCheerCompleteUserCount * cheerBasicList._userPerGold * _cheerBasic._rateVariable);
			// Guarantees a floor: with 0 successful users the row still shows _goldMinGet.
			_rewardGoldCount = Mathf.Max(_rewardGoldCount, _cheerBasic._goldMinGet); //최소값 설정
			//아이콘 데이터 설정
			_objectGoldIcon.SendMessage("SetCurrencyIcon", new CurrencyIconData(7, _rewardGoldCount) );
			//지급 골드량 텍스트 표시(콤마 찍어주는 함수)
			_objectGoldIcon.SendMessage("SetItemCount",_rewardGoldCount);
		    // Makes this row the receiver of the icon's OnSelectTrigger callback.
		    _objectGoldIcon.SendMessage("SetEventTrigger", gameObject);
		}
		
		if(_objectJewelryIcon != null)
		{
			//응원 성공한 유저의 총수 * 유저가 지급 해야하는 보석량 * 수치
			_rewardJewelryCount = (int)(ArenaTournamentManager.CurrentCheerCompleteUserCount * cheerBasicList._userPerDia * _cheerBasic._rateVariable);
			// Same floor rule as gold, using the gem minimum.
			_rewardJewelryCount = Mathf.Max(_rewardJewelryCount, _cheerBasic._diaMinGet);
			//아이콘 데이터 설정
			_objectJewelryIcon.SendMessage("SetCurrencyIcon", new CurrencyIconData(8, _rewardJewelryCount) );
			//지급 보석량 텍스트 표시(콤마 찍어주는 함수)
			_objectJewelryIcon.SendMessage("SetItemCount",_rewardJewelryCount);
			_objectJewelryIcon.SendMessage("SetEventTrigger", gameObject);
		}
		
		_objectRewardInfo.SendMessage("SetText", LocalTextData.GetLocalText(1912).Replace("@", _cheerBasic._rightNumber.ToString()) );
	}
	
	//혹시모를 상세정보 출력
	private void OnSelectTrigger(uint _uindex)
	{
		// Only the two icon indices set in Awake are accepted; anything else is ignored.
		if(_uindex < _goldIconIndex || _uindex > _jewelryIconIndex)
			return;
		if(FindObjectManager.instance!=null)
		{
			ViewerCardInfo viewerCardInfo = null;
			if(_uindex == _goldIconIndex)
				viewerCardInfo = new ViewerCardInfo(7, 0, _rewardGoldCount, 0, 0, null, null, "OnCompleteClose", false);
			else
			if(_uindex == _jewelryIconIndex)
				viewerCardInfo = new ViewerCardInfo(8, 0, _rewardJewelryCount, 0, 0, null, null, "OnCompleteClose", false);
			if(viewerCardInfo!=null)
			{
				FindObjectManager.instance.SetViewer(viewerCardInfo);
			}
		}
	}
}
