/*
 * Runs the costume shop window. Awake builds two currency buttons from the same prefab under the
 * currency parent. Each time the window is enabled it fades in, then one frame later configures
 * both buttons and switches to the shop BGM. SetCostumeShopWindow arrives by message, stores the
 * window data, and pushes its title, open type, inventory index and list into the viewer and the
 * grid; OnMoveScreenIn replays the viewer and grid part from that stored data. Disabling the
 * window restores the lobby BGM only when LoadingManager.IsNotChangeLevel() returns false.
 */
using UnityEngine;
using System.Collections;

public class CostumeShopWindow : MonoBehaviour {
	// 코스튬 샵 윈도우
	public Vector3 _ticketPos = Vector3.zero;
	public GameObject _costumeGrid;
	public GameObject _objectCharCardWindow;
	public GameObject _objectCostumeShopViewer;
	public Transform _transformCurrencyParent;
	public GameObject _objectWindowTitle;
	public System.Collections.Generic.List<GameObject> _objectButtonList;
	private CostumeWindowData _windowData = default;
	private GameObject _currencyIcon;
	private GameObject _currencyCostumeTicket;
	private int _sortType;
	private const int _costumeTicketCode = 8109; // 코스튬 속도 증가 티켓 코드
	private void Awake() {
		// Both buttons are created inside this single check, so _currencyCostumeTicket is assumed
		// to exist whenever _currencyIcon does; DelayEnableProcess depends on both.
		if(_currencyIcon == null) {
			_currencyIcon = Instantiate(Resources.Load("Prefabs/GlobalGUI/Button - Currency", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			_currencyIcon.transform.parent = _transformCurrencyParent;
			_currencyIcon.transform.localScale = Vector3.one;
			_currencyIcon.transform.localPosition = Vector3.zero;
			_currencyCostumeTicket = Instantiate(Resources.Load("Prefabs/GlobalGUI/Button - Currency", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			_currencyCostumeTicket.transform.parent = _transformCurrencyParent;
			_currencyCostumeTicket.transform.localScale = Vector3.one;
			// The first button stays at the parent's origin and the ticket button sits at
			// _ticketPos, so that inspector value is what keeps the two apart.
			_currencyCostumeTicket.transform.localPosition = _ticketPos;
		}
		// Preloads the shop BGM that DelayEnableProcess plays once the window is shown.
		ResourceManager.PreLoadAudio(BundleType.Bgm, SoundExtendData.Data._lobbyCostumeShop);
	}
	private void OnEnable() {
		BlackScene.instance.SetFadeOut(null, 0.3f);
		StartCoroutine("DelayEnableProcess");	// 윈도우 열리는 시점에 5초타이머 표시 때문에 딜레이가 발생하여 딜레이율 줄임
	}
	private void OnDisable() {
		if(LoadingManager.IsNotChangeLevel()){
			return;
		}
		if(!LoadingManager.IsNotChangeLevel()) {
			GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);
		}
	}
	IEnumerator DelayEnableProcess() {
		// Waits a single frame, so button setup and the BGM switch run after the frame in which
		// the window was enabled.
		yield return null;
		_currencyIcon.SetActive(true);	// 기본 비즈니스 재화
		_currencyIcon.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(8));	// 재화코드첩인 eElementType = 8
		_currencyIcon.SendMessage("SetCurrencyShopLink");	// 상점윈도우 링크버튼
		_currencyCostumeTicket.SetActive(true);	// 코스튬 속도 증가 티켓
		_currencyCostumeTicket.SendMessage("SetCurrencyElementCode", _costumeTicketCode);	// 재화 코드 셋팅
		_currencyCostumeTicket.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(6));	// 재화코드첩인 eElementType = 6
		_currencyCostumeTicket.SendMessage("SetCurrencyShopLink");	// 상점윈도우 링크버튼
		GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._lobbyCostumeShop);
	}
	/// <summary>
	/// Must arrive before OnClickSortTypeButton or OnMoveScreenIn, since both read _windowData.
	/// SetButton(0) resets the sort to 0 before the grid receives its list.
	/// </summary>
	private void SetCostumeShopWindow(CostumeWindowData _data) {
		_windowData = _data;
		_objectWindowTitle.SendMessage("SetText", _windowData._title);
		SetButton(0);		
		_objectCostumeShopViewer.SetActive(true);
		_objectCostumeShopViewer.SendMessage("SetOpenWindowData", _windowData);
		_costumeGrid.SetActive(true);
		_costumeGrid.SendMessage("SetCostumeShopWindowOpenType", _windowData._type);
		_costumeGrid.SendMessage("SetCharinvenIndex", _windowData._invenIndex);
		_costumeGrid.SendMessage("SetCostumeGridList", _windowData._basicList);
	}
	void OnClickSortTypeButton(int _type) {
		// A click on the sort that is already active does nothing; otherwise SetButton stores
		// _type, so the grid is told to sort by the new value.
		if(_sortType == _type) {
			return;
		}
		SetButton(_type);
		_costumeGrid.SendMessage("OnClickSort", _sortType);
	}
	/// <summary>
	/// Shows every sort button and marks the selected one only for the shop-window open type; for
	/// any other open type every button is hidden.
	/// </summary>
	void SetButton(int _type) {
		_sortType = _type;		
		for(int i = 0,max = _objectButtonList.Count; i < max; ++i) {
			if(_windowData._type == CostumeWindowOpenType.CWOP_SHOPWINDOW) {
				_objectButtonList[i].SetActive(true);
				_objectButtonList[i].SendMessage("SetSelectSortButton", _sortType);
			}
			else {
				_objectButtonList[i].SetActive(false);
			}
		}
	}
	private void OnMoveScreenOut() {
	}
	/// <summary>
	/// Restores the viewer and grid from the stored data without resending the title or open type
	/// and without resetting the sort.
	/// </summary>
	void OnMoveScreenIn() {
		_objectCostumeShopViewer.SetActive(true);
		_objectCostumeShopViewer.SendMessage("SetOpenWindowData", _windowData);
		_costumeGrid.SendMessage("SetCharinvenIndex", _windowData._invenIndex);
		_costumeGrid.SendMessage("SetCostumeGridList", _windowData._basicList);
	}
}
