/*
 * Hosts the smelting result window. It receives the result data from the panel set as its event
 * trigger, creates one effect object from a prefab, passes the data on, and shows the currency
 * needed for another attempt. It also relays messages between the two sides. OnCompleteEffect from
 * the effect becomes CheckOnCompleteEffect for the panel, and OnCloseResultEffect becomes
 * OnCloseSmeltingResultEffect after this window hides. The panel's SetButtonByNextAble and
 * UpdateGoldState messages set up the OK and retry buttons.
 */
using UnityEngine;

public class EquipmentOptionSmeltingResultEffect : MonoBehaviour 
{
    public Transform _buttonParent;
    public Transform _currencyParent;

    public GameObject _objectOkButton;
    public GameObject _objectRetryButton;

    public Vector3 _currencyPos;
    public Vector3 _normalPos = new Vector3(-130, 0, 0);

    public UILabel _labelGold;
    public UILabel _labelUserGold;
    public Color _normalGoldTop;
    public Color _normalGoldBot;
    public Color _voidGoldTop;
    public Color _voidGoldBot;

    GameObject _objectComposeEff;

    GameObject _eventTrigger;

    GameObject _objectCurrency = null;

    void SetEventTrigger(GameObject _object)
    {
        _eventTrigger = _object;
    }

    /// <summary>
    /// Registers with BackButtonManager while enabled; OnDisable unregisters unless
    /// LoadingManager.IsNotChangeLevel() returns true.
    /// </summary>
    void OnEnable()
    {
        BackButtonManager.OpenWindow(this.gameObject);
    }

    void OnDisable()
    {
        if(LoadingManager.IsNotChangeLevel())
        {
            return;
        }
        if(_objectComposeEff != null)
        {
            _objectComposeEff.SetActive(false);
        }
        BackButtonManager.CloseWindow(this.gameObject);
    }

    void SetEffectEquipSmeltingResult(EquipSmeltingResultData _data)
    {
        // Both buttons stay hidden until the panel answers the effect's completion with
        // SetButtonByNextAble.
        _objectOkButton.SetActive(false);
        _objectRetryButton.SetActive(false);
        if(_objectComposeEff != null)
        {
            _objectComposeEff.SetActive(false);
        }
        GetObjectEffect();
        if(_objectComposeEff != null)
        {
            _objectComposeEff.SetActive(true);
            _objectComposeEff.SendMessage("SetEventTrigger", this.gameObject);
            _objectComposeEff.SendMessage("SetSmeltingRuneEffect", _data );
        }

        // The currency type and code come from the start equipment's cost group; no icon is set
        // when it has no group.
        RuneParsingCodeGroupBasic parseBasic    = EquipmentInfoData.GetRuneParsingBasic(_data.GetStartBasic()._mainBasic._optionSmeltingCode);
        if(parseBasic != null)
        {
            SetCurrencyIcon(parseBasic._type, parseBasic._code);
        }
    }

    void GetObjectEffect()
    {
        // Created once under this transform and reused for later results.
        if(_objectComposeEff == null)
        {
            _objectComposeEff = GameUtil.GetPrefabs("Prefabs/Effect/EquipmentOptionSmelting_eff", this.transform);
            _objectComposeEff.transform.localPosition = Vector3.zero;
        }
    }

    void SetCurrencyIcon(int _elementType, int _elementCode)
    {
        if(_objectCurrency == null)
        {
            // Built once; on later calls it is only reactivated and given the new element code and
            // type.
            _objectCurrency = Instantiate(Resources.Load("Prefabs/GlobalGUI/Button - Currency", typeof(GameObject))
                                                                        as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            _objectCurrency.transform.parent = _currencyParent;

            // 현재 이 창의 스케일이 맞지않아서 해줌...
            _objectCurrency.transform.localScale = Vector3.one;
            _objectCurrency.transform.localPosition = _currencyPos;
        }

        _objectCurrency.SetActive(true);
        _objectCurrency.SendMessage("SetCurrencyElementCode", _elementCode);
        _objectCurrency.SendMessage("SetCurrencyElementType", _elementType);
    }

    public void OnClose()
    {
        if(_objectComposeEff == null)
        {
            return;
        }

        // Closing is delegated to the effect, whose OnClose sends OnCloseResultEffect back here;
        // nothing happens while the effect is inactive.
        if(_objectComposeEff.activeSelf)
        {
            _objectComposeEff.SendMessage("OnClose");
        }
    }

    void OnCloseResultEffect()
    {
        this.gameObject.SetActive(false);
        if(_eventTrigger != null)
        {
            _eventTrigger.SendMessage("OnCloseSmeltingResultEffect");
        }
    }

    void OnCompleteEffect()
    {
        if(_eventTrigger != null)
        {
            _eventTrigger.SendMessage("CheckOnCompleteEffect");
        }
    }

    void SetButtonByNextAble(bool _isAble)
    {
        _objectOkButton.SetActive(true);
        // Example: when a retry is possible, both buttons show and the parent sits at zero;
        // otherwise only OK shows and the parent moves to _normalPos, which is (-130, 0, 0) by
        // default.
        _objectRetryButton.SetActive(_isAble);
        if(_isAble)
        {
            _buttonParent.localPosition = Vector3.zero;
        }
        else
        {
            _buttonParent.localPosition = _normalPos;
        }
    }

    void UpdateGoldState(int _needGold)
    {
        // The cost is forwarded only while the retry button is visible.
        if(_objectRetryButton.activeInHierarchy)
        {
            _objectRetryButton.SendMessage("UpdateGoldState", _needGold);
        }
    }
}
