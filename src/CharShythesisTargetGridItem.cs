/*
 * Shows one synthesis target row: two material icons, a random box looked up from that pair, a
 * fading select marker and a focus marker on the next material slot. The owning list injects
 * itself and the inventory, then calls SetData and SelectItem. Taps are reported back by the
 * record's ArrayIndex. Removing a material updates the record, the inventory and either the list's
 * selection or its cost button.
 */
using UnityEngine;

public class CharShythesisTargetGridItem : MonoBehaviour
{
    public GameObject _objectSelectIcon;
    public GameObject[] _objectStuffIconArray;

    public GameObject _objectRandomBoxIcon;
    public GameObject _objectRandomBoxName;
    public GameObject _objectRandomBoxDisableIcon;

    public float _colorFadeSec = 1f;
    public float _colorFadeAlpha = 0.3f;

    #region private member variable
    private GameObject _objectItemList;
    private GameObject _objectInventory;

    private ColorFadeData _colorFadeData;
    private CharGrowthUpRequestData _growthData;
    #endregion

    public void Awake()
    {
        // Fades to white at alpha _colorFadeAlpha and back to full white, each leg lasting
        // _colorFadeSec.
        _colorFadeData = new ColorFadeData(new Color(1, 1, 1, _colorFadeAlpha), _colorFadeSec, Color.white, _colorFadeSec);
    }

    public void OnSelectItem()
    {
        // Reports only when a list is set and active in the hierarchy.
        if (_objectItemList != null && _objectItemList.activeInHierarchy)
            _objectItemList.SendMessage("OnSelectItem", _growthData.ArrayIndex);
    }

    private void SelectItem(uint _arrayIndex)
    {
        if (_growthData == null)
            return;

        // Selection is matched on ArrayIndex, not TargetIndex.
        bool isEqual = (_arrayIndex == _growthData.ArrayIndex);
        if (isEqual)
        {
            // 타겟이 선택된 경우
            SetSelectIcon(true);
        }
        else
        {
            // 타겟이 아닌 경우
            UnSelectItem();
        }

        SetFocus(isEqual);
    }

    // 선택 이미지 출력
    private void SetSelectIcon(bool _isSet)
    {
        _objectSelectIcon.SetActive(_isSet);
        if (_isSet)
            _objectSelectIcon.SendMessage("StartFadeAlpha", _colorFadeData);
    }

    private void SetFocus(bool _isSelect)
    {
        // Every active icon loses focus first, so at most one keeps it.
        for (int i = 0, max = _objectStuffIconArray.Length; i < max; ++i)
        {
            if (i >= _objectStuffIconArray.Length || !_objectStuffIconArray[i].activeInHierarchy)
                continue;
            _objectStuffIconArray[i].SendMessage("SetFocus", false);
        }

        if (_isSelect)
        {
            // Focus goes to the icon at the count of filled slots 0 and 1; for example, one filled
            // slot focuses icon 1, and two focus icon 2 only if the array has a third entry.
            int count = 0;
            // 포커스 줄 위치가 있을 때만 갱신
            if (_growthData.GetStuffIndex(0) != 0)
                count++;
            if (_growthData.GetStuffIndex(1) != 0)
                count++;
            if (count < _objectStuffIconArray.Length)
                _objectStuffIconArray[count].SendMessage("SetFocus", true);
        }
    }

    private void SetData(CharGrowthUpRequestData _data)
    {
        _growthData = _data;

        SetStuffChar();
        SetSelectIcon(false);
    }

    private void SetStuffChar()
    {
        uint stuff_1 = _growthData.GetStuffIndex(0);
        uint stuff_2 = _growthData.GetStuffIndex(1);
        SetStuffIcon(0, stuff_1);
        SetStuffIcon(1, stuff_2);

        // The random box is looked up from both materials and stored on the record; when the
        // second material is 0 the box shows with its disabled overlay.
        _growthData._randomBoxBasic = CharSynthesisData.GetRandomBox(stuff_1, stuff_2);
        if (_growthData._randomBoxBasic != null)
        {
            _objectRandomBoxIcon.SetActive(true);
            _objectRandomBoxIcon.SendMessage("ChangeSpriteByPath", _growthData._randomBoxBasic._imageObjectExtend);
            _objectRandomBoxName.SendMessage("SetText", _growthData._randomBoxBasic._name);
            _objectRandomBoxDisableIcon.SetActive(stuff_2 == 0);
        }
        else
            _objectRandomBoxIcon.SetActive(false);

        // Focus is refreshed after every icon update.
        SetFocus(true);
    }

    private void SetStuffIcon(int _array, uint _invenIndex)
    {
        _objectStuffIconArray[_array].SendMessage("SetInvenIndex", _invenIndex);
        // Each icon reports back to this row as its event target.
        _objectStuffIconArray[_array].SendMessage("SetEventTrigger", gameObject);
        _objectStuffIconArray[_array].SendMessage("SetCautionActive", false);
    }

    private void UnSelectItem()
    {
        SetSelectIcon(false);
    }

    // 재료 등록한 인벤 아이디 삭제 - CaseSelect에서 호출
    private void OnUnSelectStuff(uint _uniqueIndex)
    {
        // The record loses the material only if it lists it, but the inventory unselect and the
        // icon refresh always run.
        for (int i = 0, max = _growthData._stuffList.Count; i < max; ++i)
        {
            if (_growthData._stuffList[i] == _uniqueIndex)
            {
                _growthData.RemoveSynthesisStuff(_uniqueIndex);
                break;
            }
        }
        _objectInventory.SendMessage("OnUnSelect", _uniqueIndex);
        SetStuffChar();

        // With no material left, the list auto-selects this record; otherwise the inventory grid
        // is refreshed against the first material and the cost button is updated. If the select
        // marker is inactive, the row then reports itself as selected.
        if (_growthData._stuffList.Count == 0)
        {
            _objectItemList.SendMessage("AutoSelectItem", _growthData.ArrayIndex);
        }
        else
        {
            _objectInventory.SendMessage("UpdateSynthesisGridItem", _growthData.GetStuffIndex(0));
            _objectItemList.SendMessage("SetCurrencyButton");
        }

        if (!_objectSelectIcon.activeInHierarchy)
            OnSelectItem();
    }

    private void OnSelectStuffCharInfoByInvenIndex(uint _uIndex)
    {
        _objectItemList.SendMessage("OnSelectStuffCharInfoByInvenIndex", _uIndex);
    }

    private void SetGrowInventory(GameObject _objectInventory)
    {
        this._objectInventory = _objectInventory;
    }

    private void SetItemList(GameObject _objectItemList)
    {
        this._objectItemList = _objectItemList;
    }
}
