/*
 * Shows which deck set a character belongs to: a set icon built once in Awake, one icon per member
 * character up to the slot count, the set name, and a null label when there is nothing to show.
 * SetCharDeckSetBasic looks the set up by the character's unique code, stores it in _setBasic and
 * pushes it to the set icon. OnClickSetEffectTooltip later hands that same stored set to the
 * tooltip. InitSetDeckInfo clears _setBasic and hides the icons, so a click after it does nothing.
 */
using UnityEngine;

public class CharSetInfoMation : MonoBehaviour
{
    public GameObject _objectSetEffectTooltip;      // SetEffect Obejct
    public GameObject _objectEnableParent;          // 숨김처리하는 부모 Object
    public GameObject _objectNullLabel;             // NullLabelObject

    public GameObject[] _objectSetCharIcon;         // SetIcon 3개 (변경가능성)
    public UILabel _labelSetEffectName;             // Name Label
    public Vector3 _iconPosition = new Vector3(-260.0f, -25.0f, 0.0f);

    private GameObject _objectSetIcon;              // SetIcon
    private CharDeckSetBasic _setBasic;             // 현재 셋팅 베이직

    // Event Button
    public void OnClickSetEffectTooltip()
    {
        // Both checks must pass; after InitSetDeckInfo or a failed lookup the click leaves the
        // tooltip closed.
        if (_setBasic != null && _objectSetEffectTooltip != null)
        {
            _objectSetEffectTooltip.SetActive(true);
            // The tooltip gets this object as its event target before the set data arrives.
            _objectSetEffectTooltip.SendMessage("SetEventTrigger", gameObject);
            _objectSetEffectTooltip.SendMessage("SetCharDeckSetBasic", _setBasic);
        }
    }

    private void OnCloseToolTip()
    {
    }
    // Event Button End

    void Awake()
    {
        // Runs once per component; the icon is parented here at _iconPosition with scale one and
        // is sent OnColliderEnabled false.
        _objectSetIcon = Instantiate(Resources.Load("Prefabs/Icon/DeckSetIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) ;
        Transform objTraSetIcon = _objectSetIcon.transform;
        objTraSetIcon.parent = transform;
        objTraSetIcon.localScale = Vector3.one;
        objTraSetIcon.localPosition = _iconPosition;
        _objectSetIcon.SendMessage("OnColliderEnabled", false);
    }

    // 보이지 않게 초기화
    void InitSetDeckInfo()
    {
        _setBasic = null;
        _objectNullLabel.SetActive(true);
        _objectSetIcon.SetActive(false);
        _labelSetEffectName.text = string.Empty;

        for (int i = 0; i < _objectSetCharIcon.Length; ++i)
            _objectSetCharIcon[i].SetActive(false);
    }

    // 심볼 셋팅
    void SetCharDeckSetBasic(int _uniqueCode)
    {
        _setBasic = CharDeckSetData.GetDeckSetPartyCountByCharUniqueCode(_uniqueCode);
        if (_setBasic == null)
        {
            _objectSetIcon.SetActive(false);
            _objectNullLabel.SetActive(true);
            _objectEnableParent.SetActive(false);
        }
        else
        {
            _objectSetIcon.SetActive(true);
            _objectSetIcon.SendMessage("SetCharDeckSetBasic", _setBasic);

            _objectEnableParent.SetActive(true);

            // A set with an empty member list still shows the set icon and parent, but fills no
            // member icons and leaves the null label as it was.
            if (_setBasic._charCodeList.Count != 0)
            {  // 현재 소속된 세트가 있는 상태
                _objectNullLabel.SetActive(false);

                int _count = _setBasic._charCodeList.Count;    
                for (int i = 0; i < _objectSetCharIcon.Length; ++i)
                {  // 원 미리 할당 되어있음
                    // Slots at or beyond the member count are skipped, not hidden, so they keep
                    // their earlier state. For example, 3 slots and 2 members fill only slots 0
                    // and 1.
                    if (i >= _count)
                        continue;

                    CharBasic _basic = CharInfoData.GetCharBasicByCode(_setBasic._charCodeList[i]);
                    if(_basic == null)
                    {
                        GameUtil.Log("CharAbilltyTitle : SetCharBasic ( CharBasic is null )");
                        _objectSetCharIcon[i].SetActive(false);
                        continue;
                    }
                    _objectSetCharIcon[i].SetActive(true);
                    _objectSetCharIcon[i].SendMessage("SetCharIconItem", _basic);
                }
                _labelSetEffectName.text = _setBasic._name;
            }

            // Writes _setBasic._name to the name label, so the name appears even when the member
            // list is empty.
            CreateSkilEffectText(_setBasic);
        }
    }

    // 효과 자동 생성
    void CreateSkilEffectText(CharDeckSetBasic _setBasic)
    {
        _labelSetEffectName.text = _setBasic._name;
    }
}
