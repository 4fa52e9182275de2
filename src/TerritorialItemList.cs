/*
 * Manages the territory tile map: one TerritorialItem per configured object, the selected tile,
 * clicks and map moves forwarded to the owner object, and alpha fades on its UIPanel. SetItem
 * restarts a coroutine that, a frame later, creates missing tiles and updates existing ones.
 * Enabling and disabling tell the camera object to enter or leave territorial mode, except while a
 * level change is under way. The looting overlay is driven by sending SetColor, ActiveProcess and
 * InActiveProcess to the black fade object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TerritorialItemList : MonoBehaviour
{
    public Camera _camera;
    public GameObject _objectOwner;
    public UIPanel _panel;
    public GameObject _objectBlackFade;
    public float _enemyEffectFadeSec = 0.3f;        // 약탈자 블랙 페이드 아웃

    private Transform _transform;
    /// <summary>
    /// Object index of the selected tile; 0 means none.
    /// </summary>
    private int _selectItemIndex = 0;
    private GameObject _objectCamera;

    /// <summary>
    /// Set only by ActiveProcess; a fade out uses the time left by the last fade in.
    /// </summary>
    private float _fadeTime = 0;
    private List<TerritorialItem> _itemList = new List<TerritorialItem>();

    // 생성 되었을 때.
    private void Awake()
    {
        _transform = transform;
        _objectCamera = _camera.gameObject;
    }

    // 활성화 되었을 때.
    private void OnEnable()
    {
        _selectItemIndex = 0;
        _objectCamera.SendMessage("EnableTerritorial");
    }

    // 비활성화 되었을 때.
    private void OnDisable()
    {
        StopAllCoroutines();

        // 레벨 변경 중이라면.
        if (LoadingManager.IsNotChangeLevel())
            return;

        _objectCamera.SendMessage("DisableTerritorial");
    }

    // 카메라 위치 설정.
    private void SetCameraPosition(Vector3 _pos)
    {
        _objectCamera.SendMessage("SetPosition", _pos);
    }

    // 아이템 리스트.
    private void SetItem()
    {
        // Stopping by name first keeps a single rebuild running when SetItem is called repeatedly.
        StopCoroutine("CreateItemList");
        StartCoroutine("CreateItemList");
    }

    // 활성으로 진행.
    private void ActiveProcess(float _seconds)
    {
        _fadeTime = _seconds;
        StopCoroutine("ColorFadeInProcess");
        StartCoroutine("ColorFadeInProcess");
    }

    // 비활성으로 진행.
    private void InActiveProcess()
    {
        StopCoroutine("ColorFadeOutProcess");
        StartCoroutine("ColorFadeOutProcess");
    }

    // 칼라 페이드 인 시작.
    private IEnumerator ColorFadeInProcess()
    {
        float _currentTime = 0;
        while (true)
        {
            _currentTime += Time.deltaTime;
            // Past the fade time the alpha snaps to 1, so a zero fade time finishes on the first
            // frame without dividing; with 0.3 seconds and 0.1 second frames the alpha goes about
            // 0.33, 0.67, then 1.
            if (_currentTime > _fadeTime)
            {
                SetColor(1.0f);
                break;
            }

            float _rate = _currentTime / _fadeTime;
            SetColor(_rate);

            yield return null;
        }

        // The black fade object is deactivated once full alpha is reached.
        _objectBlackFade.SetActive(false);
    }

    // 칼라 페이드 아웃 시작.
    private IEnumerator ColorFadeOutProcess()
    {
        float _currentTime = 0;
        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime > _fadeTime)
            {
                SetColor(0);
                break;
            }

            // Mirror of the fade in; once it ends this GameObject deactivates itself.
            float _rate = 1 - (_currentTime / _fadeTime);
            SetColor(_rate);

            yield return null;
        }
        gameObject.SetActive(false);
    }

    private void SetColor(float _alpha)
    {
        _panel.alpha = _alpha;
    }

    // 찾는 넘버의 아이템 
    private TerritorialItem GetTerritorialItem(int _index)
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_itemList[i].GetObjectIndex() == _index)
                return _itemList[i];
        }

        return null;
    }

    // 아이템 생성.
    private IEnumerator CreateItemList()
    {
        // Waits one frame before reading the object list.
        yield return null;
        List<TerritorialObjectBasic> _createList = TerritorialData.GetObjectList();

        for (int i = 0; i < _createList.Count; i++)
        {
            // Existing tiles are updated rather than recreated, so repeated SetItem calls never
            // duplicate tiles.
            TerritorialItem _item = GetTerritorialItem(_createList[i]._index);
            if (_item == null)
                _itemList.Add(new TerritorialItem(_createList[i]._index, _transform));
            else
                _item.GetObjectTile().SendMessage("UpdateItem");
        }
    }

    // 클릭했을 때.
    private void OnItemClick(TerritoryInvenBasic _invenBasic)
    {
        // Clicks are dropped while the owner is inactive in the hierarchy.
        if (!_objectOwner.activeInHierarchy)
            return;

        UnSelectItem();
        _selectItemIndex = _invenBasic.GetObjectIndex();
        _objectOwner.SendMessage("OnItemClick", _invenBasic);
    }

    // 타일 선택.
    private void SelectItem(int _objectIndex)
    {
        TerritorialItem _item = GetTerritorialItem(_objectIndex);
        if (_item == null)
            return;

        _selectItemIndex = _objectIndex;
        _item.GetObjectTile().SendMessage("SetEffectObject", true);
    }

    // 타일 선택 해제.
    private void UnSelectItem()
    {
        // Unselecting does not reset the index, so the last selection stays stored until another
        // click or select.
        if (_selectItemIndex != 0)
            UnSelectObject(_selectItemIndex);
    }

    private void UnSelectObject(int _itemIndex)
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_itemList[i].GetObjectIndex() == _selectItemIndex)
            {
                _itemList[i].GetObjectTile().SendMessage("SetEffectObject", false);
                break;
            }
        }
    }

    // on move world map.
    private void OnMoveWorldMap(Vector3 _position)
    {
        if (!_objectOwner.activeInHierarchy)
            return;

        _objectOwner.SendMessage("OnMoveObject", _position);
    }

    // 인덱스로 이동.
    private void OnMoveWorldMapByIndex(int _index)
    {
        TerritorialItem _item = GetTerritorialItem(_index);
        if (_item == null)
            return;

        // Moves the map to the tile's local position, then clears the highlight.
        OnMoveWorldMap(_item.GetTransformTile().localPosition);
        UnSelectItem();
    }

    private void UpdateTerritorialItem(int _index)
    {
        TerritorialItem _item = GetTerritorialItem(_index);
        if (_item == null)
            return;

        _item.GetObjectTile().SendMessage("UpdateItem");
    }

    // 약탈 관련 오브젝트 설정.
    private void OnLootingBlackFade(bool _isFadeIn)
    {
        // Fading in activates the overlay at alpha 0 and fades it over _enemyEffectFadeSec; fading
        // out only sends InActiveProcess, which uses the overlay's last fade time.
        if (_isFadeIn)
        {
            _objectBlackFade.SetActive(true);
            _objectBlackFade.SendMessage("SetColor", (float)0);
            _objectBlackFade.SendMessage("ActiveProcess", _enemyEffectFadeSec);
        }
        else
            _objectBlackFade.SendMessage("InActiveProcess");
    }
}
