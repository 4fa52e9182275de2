/*
 * Draws one special banner cell. SetData applies the info flags to the alarm objects, the banner
 * sprite and the button-scale effect. OnClickItem forwards the info to the event trigger that
 * SetEventTrigger stored. OnSelectItem dims the banner when it is live and belongs to a goods tab
 * other than the selected one.
 */
using UnityEngine;

public class ScoutShopSpecialBannerItem : MonoBehaviour 
{
	// 이벤트 묶음에 대한 클래스 정보
	public GameObject _objectBanner;
	// 알람 오브젝트들
	public GameObject _objectNewAlarm;
	public GameObject _objectPopularAlarm;
	public GameObject _objectDeadLineAlarm;
	public UIButtonScale _buttonScale;

	/// <summary>
	/// Receives SetPage on click; it stays null until SetEventTrigger is called.
	/// </summary>
	GameObject _objectEventTrigger;
	ScoutShopSpecialBannerInfo _scoutGoodsBannerInfo;

	// ============================================ 함수 ============================================

	void SetEventTrigger( GameObject _objectTrigger )
	{
		_objectEventTrigger = _objectTrigger;
	}

	void SetData( ScoutShopSpecialBannerInfo _info )
	{
		if(null == _info)
		{
			// A null info leaves the cell showing whatever it showed before.
			return;
		}

		_scoutGoodsBannerInfo = _info;

		_objectNewAlarm.SetActive(_info._isNew);
		_objectPopularAlarm.SetActive(_info._isPopular);
		_objectDeadLineAlarm.SetActive(_info._isDeadLine);

		_objectBanner.SendMessage("ChangeSpriteByPath",_info._scoutGoodsBannerBasic._listBannerSet );

		// 라이브 이벤트 진행 가능 여부
		_buttonScale.enabled = _info._isLiveEvent;
	}

	// ============================================ 메시지 ============================================

	public void OnClickItem()
	{
		// Relies on SetData having run first; the trigger must exist and be active in the
		// hierarchy.
		if(_scoutGoodsBannerInfo._isLiveEvent && null != _objectEventTrigger && _objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("SetPage",_scoutGoodsBannerInfo);
		}
	}

	void OnSelectItem(int _goodsTab)
	{
		if(null == _scoutGoodsBannerInfo || null == _scoutGoodsBannerInfo._scoutGoodsBannerBasic)
		{
			return;
		}

		// 활성화, 비활성화, 라이브가 아이템이 진행되는지 날짜로 인해 위젯의 활성화는 되어 있으나 터치 불가
		if(false == _scoutGoodsBannerInfo._isLiveEvent || _scoutGoodsBannerInfo._scoutGoodsBannerBasic._goodsTab == _goodsTab)
		{
			// Full color when the banner is not live or matches the selected tab; a live banner
			// for tab 2 with tab 3 selected is drawn at half brightness.
			_objectBanner.SendMessage("SetSpriteColor",new Color(1.0f,1.0f,1.0f,1.0f));
		}
		else
		{
			_objectBanner.SendMessage("SetSpriteColor",new Color(0.5f,0.5f,0.5f,1.0f));
		}
	}
}
