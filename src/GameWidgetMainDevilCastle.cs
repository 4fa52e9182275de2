/*
 * Shows a devil castle battle's special terms as a row of icons, each with a title and an optional
 * remaining count. Awake creates one icon per slot transform and fills in titles and starting
 * limits from the mode data. SetDevilCastleIcon later receives GameWidgetDevilCastleInfo updates,
 * maps the term type to its slot and updates that icon's state and count. Outside devil castle
 * mode, or without mode data, the widget is hidden and updates are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One progress update for a term: the current value, whether the count or the plain icon flag
/// decides the icon, and the term type used to find the slot.
/// </summary>
public struct GameWidgetDevilCastleInfo
{
    public int _value;
    public bool _isIconEnable;
    public bool _isCountEnable;
    public DevilCastleSpecialTermsType _type;

    public GameWidgetDevilCastleInfo(int _value, bool _isIconEnable, bool _isCountEnable, DevilCastleSpecialTermsType _type)
    {
        this._value = _value;
        this._isIconEnable = _isIconEnable;
        this._isCountEnable = _isCountEnable;
        this._type = _type;
    }
}

/// <summary>
/// 악마성 전투 위젯입니다.
/// </summary>
public class GameWidgetMainDevilCastle : MonoBehaviour
{
    public GameObject _objectWidget;
    public GameObject _objectRewardInfo; // 승리 시 획득 보상 확인 창입니다.
    /// <summary>
    /// Slot parents. Icons are created in this order and addressed by DevilCastleConditionOrder
    /// value, so there must be one slot for each order value used below.
    /// </summary>
    public Transform[] _transformDevilIcons;

    DevilCastleModeBasic _devilCastleModeBasic; // 악마성 데이터입니다.
    List<GameObject> _devilIconList = new List<GameObject>(); // 악마성 위젯들입니다.

    void Awake()
    {
        if (BattlePlayManager.IsDevilCastleMode())
        {
            _devilCastleModeBasic = BattlePlayManager.GetDevilCastleModeBasic();

            if (_devilCastleModeBasic == null)
            {
                _objectWidget.SetActive(false);
                return;
            }

            CreateDevilIcon();
        }
        else
        {
            _objectWidget.SetActive(false);
        }
    }

    /// <summary>
    /// 승리 보상을 확인할 수 있는 창을 열도록 하는 함수입니다.
    /// </summary>
    public void OnClickRewardInfo()
    {
        if (_devilCastleModeBasic == null)
            return;

        if (_objectRewardInfo != null)
        {
            _objectRewardInfo.SetActive(true);
            _objectRewardInfo.SendMessage("SetData", _devilCastleModeBasic._index);
        }
    }

    /// <summary>
    /// 악마성 위젯의 상태(아이콘/숫자) 정보를 변경해주는 함수입니다.
    /// </summary>
    void SetDevilCastleIcon(GameWidgetDevilCastleInfo _info)
    {
        if (_devilCastleModeBasic == null)
            return;

        // A type that matches none of the three configured terms yields DCCO_DEFAULT and the
        // update is dropped, so this method never changes the default slot.
        DevilCastleConditionOrder devilCastleType = IsTermsByType((int)_info._type);

        if (devilCastleType == DevilCastleConditionOrder.DCCO_DEFAULT)
            return;

        DevilCastleSpecialTermsBasic devilCastleSpecialTermsBasic = _devilCastleModeBasic.GetSpecialTermsBasic((int)devilCastleType);

        // For counted terms the icon stays on while the limit is at least the current value, and
        // the count shows the remainder; for example, limit 5 and value 3 give icon on and count
        // 2. Uncounted terms use the icon flag and send -1 as the count.
        _devilIconList[(int)devilCastleType].SendMessage("SetIcon", _info._isCountEnable ? (devilCastleSpecialTermsBasic._value >= _info._value) : _info._isIconEnable);
        _devilIconList[(int)devilCastleType].SendMessage("SetCount", _info._isCountEnable ? (devilCastleSpecialTermsBasic._value - _info._value) : -1);
    }

    /// <summary>
    /// 패배 시 악마성 위젯을 숨기는 함수입니다.
    /// </summary>
    void SetResult(bool _ownerWin)
    {
        if (!_ownerWin)
        {
            _objectWidget.SetActive(false);
        }
    }

    /// <summary>
    /// 악마성 아이콘 위젯을 생성해주는 함수입니다.
    /// </summary>
    void CreateDevilIcon()
    {
        if (_transformDevilIcons != null)
        {
            for (int i = 0, max = _transformDevilIcons.Length; i < max; ++i)
            {
                // The prefab is loaded from Resources and instantiated for each slot, then
                // parented and reset so it sits at the slot's origin at unit scale.
                GameObject devilCastleIcon = Instantiate(Resources.Load("Prefabs/Play/GameWidgetDevilCastleIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                devilCastleIcon.transform.parent = _transformDevilIcons[i];
                devilCastleIcon.transform.localScale = Vector3.one;
                devilCastleIcon.transform.localPosition = Vector3.zero;

                _devilIconList.Add(devilCastleIcon);
            }

            // Every icon starts in the on state before any progress update arrives.
            for (int i = 0, max = _devilIconList.Count; i < max; ++i)
                _devilIconList[i].SendMessage("SetIcon", true);

            // The default slot's title is built with type 0 and value 0.
            _devilIconList[(int)DevilCastleConditionOrder.DCCO_DEFAULT].SendMessage("SetTitle", DevilCastleManager.GetSpecialTermsText(0, 0, DevilCastleData.GetSpecialTermsNameTextCodeByType(0)));
            _devilIconList[(int)DevilCastleConditionOrder.DCCO_SPECIAL_1].SendMessage("SetTitle", DevilCastleManager.GetSpecialTermsText(_devilCastleModeBasic._specialTermsType1, _devilCastleModeBasic._specialTermsValue1, DevilCastleData.GetSpecialTermsNameTextCodeByType(_devilCastleModeBasic._specialTermsType1)));
            _devilIconList[(int)DevilCastleConditionOrder.DCCO_SPECIAL_2].SendMessage("SetTitle", DevilCastleManager.GetSpecialTermsText(_devilCastleModeBasic._specialTermsType2, _devilCastleModeBasic._specialTermsValue2, DevilCastleData.GetSpecialTermsNameTextCodeByType(_devilCastleModeBasic._specialTermsType2)));
            _devilIconList[(int)DevilCastleConditionOrder.DCCO_SPECIAL_3].SendMessage("SetTitle", DevilCastleManager.GetSpecialTermsText(_devilCastleModeBasic._specialTermsType3, _devilCastleModeBasic._specialTermsValue3, DevilCastleData.GetSpecialTermsNameTextCodeByType(_devilCastleModeBasic._specialTermsType3)));

            // -1 is the count sent for icons that show no number, as in SetDevilCastleIcon.
            _devilIconList[(int)DevilCastleConditionOrder.DCCO_DEFAULT].SendMessage("SetCount", -1);

            // Only limit-type terms start with their limit shown as the count.
            if (IsCountText(_devilCastleModeBasic._specialTermsType1))
                _devilIconList[(int)DevilCastleConditionOrder.DCCO_SPECIAL_1].SendMessage("SetCount", _devilCastleModeBasic._specialTermsValue1);

            if (IsCountText(_devilCastleModeBasic._specialTermsType2))
                _devilIconList[(int)DevilCastleConditionOrder.DCCO_SPECIAL_2].SendMessage("SetCount", _devilCastleModeBasic._specialTermsValue2);

            if (IsCountText(_devilCastleModeBasic._specialTermsType3))
                _devilIconList[(int)DevilCastleConditionOrder.DCCO_SPECIAL_3].SendMessage("SetCount", _devilCastleModeBasic._specialTermsValue3);
        }
    }

    /// <summary>
    /// 위젯에 숫자 정보를 띄워주는 항목인지 검사합니다.
    /// </summary>
    bool IsCountText(int _type)
    {
        switch ((DevilCastleSpecialTermsType)_type)
        {
            case DevilCastleSpecialTermsType.DCSTT_CHAR_LIMIT:
            case DevilCastleSpecialTermsType.DCSTT_DEATH_LIMIT:
            case DevilCastleSpecialTermsType.DCSTT_TURN_LIMIT:
            case DevilCastleSpecialTermsType.DCSTT_COST_LIMIT:
                return true;
        }

        return false;
    }

    /// <summary>
    /// 변경해줄 악마성 위젯 상태(아이콘/숫자) 정보가 어떤 항목인지 찾아주는 함수입니다.
    /// </summary>
    DevilCastleConditionOrder IsTermsByType(int _type)
    {
        if (_devilCastleModeBasic._specialTermsType1 == _type)
            return DevilCastleConditionOrder.DCCO_SPECIAL_1;

        if (_devilCastleModeBasic._specialTermsType2 == _type)
            return DevilCastleConditionOrder.DCCO_SPECIAL_2;

        if (_devilCastleModeBasic._specialTermsType3 == _type)
            return DevilCastleConditionOrder.DCCO_SPECIAL_3;

        return DevilCastleConditionOrder.DCCO_DEFAULT;
    }

    /// <summary>
    /// Returns the configured value for a special slot, and 0 for the default slot or any other
    /// order.
    /// </summary>
    int GetTermsValueByOrder(DevilCastleConditionOrder _order)
    {
        switch (_order)
        {
            case DevilCastleConditionOrder.DCCO_SPECIAL_1: return _devilCastleModeBasic._specialTermsValue1;
            case DevilCastleConditionOrder.DCCO_SPECIAL_2: return _devilCastleModeBasic._specialTermsValue2;
            case DevilCastleConditionOrder.DCCO_SPECIAL_3: return _devilCastleModeBasic._specialTermsValue3;
        }

        return 0;
    }
}
