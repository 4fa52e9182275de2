/*
 * A popup for one occupied territory object that shows its name, the character icons of its deck,
 * and either an occupying view or a returned reward view. Awake builds a hidden random-box icon
 * and the element icons named in _stringElementName as children, and registers their colliders to
 * be ignored. SetTerritorialInvenBasic arrives by message and hands these shared icons to
 * whichever reward child window it activates. While the object is still occupied, a coroutine
 * checks once a second and runs SetTerritorialInvenBasic again when the remaining time reaches
 * zero, which switches to the return view. Reward collection goes through a server request, and
 * _isRewardProcess blocks closing while it is pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TerritorialOccupiedInfo : MonoBehaviour
{
    public UILabel _labelTitle;
    public GameObject[] _objectIconList;

    public GameObject _objectCardModalWindow;
    public GameObject _objectTerritorialExpansion;

    public GameObject _objectOccupiedWindow;
    public GameObject _objectOccupiedWindowChildReturnReward;       // 터전 귀환 보상
    public GameObject _objectOccupiedWindowChildOccupiedReward;     // 점령 보상

    public GameObject _objectReturnWindow;
    public GameObject _objectReturnWindowRecvReward;                // 터전 귀환 보상 획득

    TerritoryInvenBasic _territoryInvenBasic = null;

    Transform _transform = null;

    GameObject _objectRandomBoxIcon = null; // 터전 돌아온 캐릭터들에게 직업 맞는 랜덤박스
    /// <summary>
    /// Slots are kept parallel to _stringElementName by position 0 to 20. Only positions with a
    /// non-empty prefab name get an instance (here just 6 and 7), so the other slots stay null and
    /// are passed along as null.
    /// </summary>
    GameObject[] _objectElementList = new GameObject[21];
    string[] _stringElementName = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "ItemIcon", "CurrencyIcon", string.Empty,
                                                 string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                 string.Empty, string.Empty, string.Empty};

    bool _isRewardProcess = false;

    #region - Unity Function -
    void Awake()
    {
        _transform = transform;

        int i = 0;

        // 랜덤박스 아이콘 리소스
        _objectRandomBoxIcon = (GameObject)Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

        var _trans = _objectRandomBoxIcon.transform;
        _trans.parent = _transform;
        _trans.localScale = new Vector3(0.7f, 0.7f, 1);
        _trans.localPosition = new Vector3(105, 0, 0);

        // Only children that carry a BoxCollider are sent to AddIgnoreObject on this GameObject;
        // children without one are skipped.
        for (i = 0; i < (int)_trans.childCount; i++)
        {
            Transform child = _trans.GetChild(i);

            if (child.GetComponent<BoxCollider>() == null)
                continue;

            gameObject.SendMessage("AddIgnoreObject", child.gameObject);
        }
        _objectRandomBoxIcon.SetActive(false);

        // 속성 아이콘 리소스
        for (i = 0; i < 21; i++)
        {
            // An empty name skips instantiation and leaves that slot null.
            if (string.IsNullOrEmpty(_stringElementName[i]))
                continue;

            _objectElementList[i] = (GameObject)Instantiate(Resources.Load("Prefabs/Icon/" + _stringElementName[i], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

            _trans = _objectElementList[i].transform;
            _trans.parent = _transform;
            _trans.localScale = new Vector3(0.7f, 0.7f, 1);
            _trans.localPosition = new Vector3(105, 0, 0);

            for (int j = 0; j < (int)_trans.childCount; j++)
            {
                Transform child = _trans.GetChild(j);

                if (child.GetComponent<BoxCollider>() == null)
                    continue;

                gameObject.SendMessage("AddIgnoreObject", child.gameObject);
            }
            _objectElementList[i].SetActive(false);
        }
    }

    void OnEnable()
    {
        // The popup is placed again on every enable, so it opens on the side of the screen
        // opposite the last touch.
        SetPosition();
    }

    void OnDisable()
    {
        StopAllCoroutines();
        _isRewardProcess = false;
    }
    #endregion

    #region - Event Function -
    void OnCloseEvent()
    {
        // Closing is ignored while a reward request is pending. Otherwise the expansion's
        // selection is cleared, but only when that object is active.
        if (_isRewardProcess)
            return;

        if (_objectTerritorialExpansion.activeSelf)
            _objectTerritorialExpansion.SendMessage("UnSelectItem");

        gameObject.SetActive(false);
    }
    #endregion

    #region - Public Function -
    void SetPosition()
    {
        // A last event on the right half of the screen places the popup at -260, otherwise at
        // +260; for example, on a 1280-wide screen a tap at x = 900 places it at -260.
        if (UICamera.lastEventPosition.x > Screen.width * 0.5f)
        {
            _transform.localPosition = new Vector3(-260, 0);
        }
        else
        {
            _transform.localPosition = new Vector3(260, 0);
        }
    }

    void SetTerritorialInvenBasic(TerritoryInvenBasic _invenBasic)
    {
        _territoryInvenBasic = _invenBasic;

        _labelTitle.text = _territoryInvenBasic.GetObjectBasic()._name;

        List<SimpleBattleData> simpleBattleDatas = _territoryInvenBasic.GetDeckList();
        // Every icon button is reset first, then only the first deck-count buttons get a
        // character. Extra buttons stay reset, and deck entries beyond the button array are not
        // shown.
        for (int i = 0; i < _objectIconList.Length; i++)
        {
            _objectIconList[i].SendMessage("InitButton");
            if (i >= simpleBattleDatas.Count)
                continue;

            _objectIconList[i].SendMessage("SetCharIcon", simpleBattleDatas[i]);
        }

        // A positive remaining time means the object is still occupied; zero or less shows the
        // returned view.
        if (_territoryInvenBasic.GetCompleteSeconds() > 0)
        {
            // 점령중
            _objectReturnWindow.SetActive(false);
            _objectOccupiedWindow.SetActive(true);

            _objectOccupiedWindowChildReturnReward.SendMessage("SetRandomBoxIcon", _objectRandomBoxIcon);
            _objectOccupiedWindowChildReturnReward.SendMessage("SetTerritorialInvenBasic", _territoryInvenBasic);

            _objectOccupiedWindowChildOccupiedReward.SendMessage("SetIconList", _objectElementList);
            _objectOccupiedWindowChildOccupiedReward.SendMessage("SetTerritorialInvenBasic", _territoryInvenBasic);

            #region - 터전 점령 & 돌아음 카드 리얼 타임 연출 준비 -
            // Earlier coroutines are stopped so that only one return check polls at a time.
            StopAllCoroutines();
            StartCoroutine("ProcessReturnCheck", _territoryInvenBasic);
            #endregion
        }
        else
        {
            // 돌아옴
            _objectOccupiedWindow.SetActive(false);
            _objectReturnWindow.SetActive(true);

            _objectReturnWindowRecvReward.SendMessage("SetIconList", _objectElementList);
            _objectReturnWindowRecvReward.SendMessage("SetRandomBoxIcon", _objectRandomBoxIcon);
            _objectReturnWindowRecvReward.SendMessage("SetTerritorialInvenBasic", _territoryInvenBasic);
        }
    }

    IEnumerator ProcessReturnCheck(TerritoryInvenBasic _invenBasic)
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);

            // When the time reaches zero the popup is rebuilt from the same object. It now takes
            // the return branch, which starts no new coroutine, and this loop ends.
            if(_invenBasic.GetCompleteSeconds() <= 0)
            {
                SetTerritorialInvenBasic(_invenBasic);
                break;
            }
        }
    }
    #endregion

    #region - Card Modal Window -
    /// <summary> 카드의 팝업창 획득
    /// </summary>
    void ShowCardModalWindow(ViewerCardInfo _viewerinfo)
    {
        if (_objectCardModalWindow == null)
            return;

        _objectCardModalWindow.SetActive(true);
        _objectCardModalWindow.SendMessage("SetCardModalViewerInfo", _viewerinfo);
    }

    /// <summary> 맵에 배치된 캐릭터 아이콘 클릭 이벤트
    /// </summary>
    public void OnCharIconClick(SimpleBattleData _charData)
    {
        if (_objectCardModalWindow == null)
            return;

        // The deck entry is wrapped in a BattleCharData before it is sent to the modal window.
        BattleCharData charData = new BattleCharData(_charData);
        _objectCardModalWindow.SetActive(true);
        _objectCardModalWindow.SendMessage("SetCharacterSimpleData", charData);
    }
    #endregion

    #region - OccupiedReward OcuupiedReturn -
    // 보상받기
    public void OnReturnReward()
    {
        // Set before the request so the close button is ignored until result 1 rebuilds the
        // popup or the popup is disabled.
        _isRewardProcess = true;

        WebServerModule.instance.Request(new TerritoryReturnDeck(_territoryInvenBasic, gameObject, OnReturnRewardComplete));
    }

    void OnReturnRewardFailed(int _result)
    {
        // Result 1 clears the pending flag and redraws the popup from the stored object. Result 2
        // closes the popup (OnDisable then clears the flag) and tells the expansion to start its
        // invasion check. Any other result changes nothing, so the flag stays set until the popup
        // is disabled.
        switch (_result)
        {
            case 1:   // 이미 회수 했음
                _isRewardProcess = false;
                SetTerritorialInvenBasic(_territoryInvenBasic);
                break;
            case 2:   // 출격 패턴 변경
                gameObject.SetActive(false);
                _objectTerritorialExpansion.SendMessage("StartCheckInvasion");
                break;
        }
    }

    void OnReturnRewardComplete()
    {
        // The completed return, defence relocation, goods and expert results below are all
        // forwarded to _objectTerritorialExpansion, and each is dropped when that reference is
        // null.
        if (_objectTerritorialExpansion == null)
            return;

        _objectTerritorialExpansion.SendMessage("OnReturnRewardComplete", _territoryInvenBasic);
    }

    /// <summary> 방위 재배치 클릭 이벤트
    /// </summary>
    public void OnClickDefenceReLocation()
    {
        if (_objectTerritorialExpansion == null)
            return;

        _objectTerritorialExpansion.SendMessage("OnDefenceReLocation", _territoryInvenBasic);
    }
    #endregion

    #region - Result Goods Management -
    void AddResultGoods(RandomGoodsBasic _goodsBasic)
    {
        if (_objectTerritorialExpansion == null)
            return;

        _objectTerritorialExpansion.SendMessage("AddResultGoods", _goodsBasic);
    }

    void AddResultExpert(int _expert)
    {
        if (_objectTerritorialExpansion == null)
            return;

        _objectTerritorialExpansion.SendMessage("AddResultExpert", _expert);
    }
    #endregion
}
