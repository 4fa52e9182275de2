/*
 * Special scout tab button: on creation it takes its icon, and a collabo badge when one is set,
 * from the scout shop goods data, and on click it opens the special window only when a scout shop
 * event exists. A click tells the shop window to ClearGoodsTab, shows this button's select line
 * and sends SetData to the special window; ClearButton hides the line again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 모병소 스페셜 탭버튼
/// </summary>
public class ScoutSpecialTabButton : MonoBehaviour
{
	//선택 라인
	public GameObject _objectSelectLine = null;

	//아이콘
	public GameObject _objectIcon = null;

	//부모창
	public GameObject _objectScoutShopWindow = null;

	//스페셜 탭창
	public GameObject _objectScoutSpecialWindow = null;

	//콜라보 아이콘
	public GameObject _objectCollabo = null;

	private void Awake()
	{	
		GoodsDataBasicList scoutGoodsData = ShopGoodsData.GetGoodsDataBasicList(ShopType.ST_SCOUT);

		if (scoutGoodsData != null)
		{
			_objectIcon.SendMessage("ChangeSpriteByPath", scoutGoodsData._specialTabIcon);

			SetCollaboIcon(scoutGoodsData);
		}
	}
	
	//탭 번호 설정
	private void OnEnable()
	{
		// Sent to the object itself, so another component on it receives tab index 0.
		gameObject.SendMessage("SetGoodsTabIndex", GameUtil.ParseInt(0));
	}
	
	//콜라보 아이콘
	private void SetCollaboIcon(GoodsDataBasicList _scoutShopGoodsData)
	{
		string iconPath = _scoutShopGoodsData.GetSpecialTabIconAdd();

		// The badge is only ever turned on here, when the path is non-empty and not "none".
		if (!string.IsNullOrEmpty(iconPath) && iconPath != "none")
		{
			_objectCollabo.SetActive(true);
			_objectCollabo.SendMessage("ChangeSpriteByPath", iconPath);
		}
	}

	//클릭 버튼
	public void OnClickSpecialTab()
	{
		//이벤트 타입 리스트
		List<EventDateData> eventList = EventDateManager.GetEventListByType((int)EventType.ET_SHOP, (int)ShopType.ST_SCOUT);

		//이벤트 없으면 이벤트 종료
		if (eventList == null || eventList.Count == 0)
		{
			if (FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2676), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

			return;
		}
				
		//구매 목록 숨김
		_objectScoutShopWindow.SendMessage("ClearGoodsTab");

		//버튼 라인
		_objectSelectLine.SetActive(true);

		gameObject.SendMessage("OnClearNew");

		_objectScoutSpecialWindow.SetActive(true);
		_objectScoutSpecialWindow.SendMessage("SetData");
	}

	//탭 버튼 끄기
	private void ClearButton()
	{
		_objectSelectLine.SetActive(false);
	}

}
