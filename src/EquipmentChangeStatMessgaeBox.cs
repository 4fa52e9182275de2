/*
 * Shows a modal box that previews how a character's stats change when an equipment piece or a soul
 * item is put into or taken out of one of its slots. The caller first hands over the event target
 * and the slot info. SelectChangeType then builds a modified copy of the character's battle data,
 * fills the title and picks one of two confirm buttons. SetValueItem writes each stat as a
 * difference and an old→new total, and Sort stacks the visible rows and resizes the window around
 * them. One StringBuilder is shared by all text helpers, and _isHideProcess keeps a closing box
 * from forwarding a second confirm.
 */
using UnityEngine;
using System.Text;

public class EquipmentChangeStatMessgaeBox : MonoBehaviour
{
    /// <summary>
    /// Rows by index: 0 holds the title, 1 the optional row for an item being replaced, 2 the main
    /// attack or support stat, 3 max health, and 4 to 7 rate stats shown as percentages. The code
    /// indexes up to 7, so the array needs at least eight entries.
    /// </summary>
    [SerializeField]
    public EqupmentChangeStateLabel[]           _labelList;

    /// <summary>
    /// Index 0 is the single confirm button; index 1 is the one shown when an item already in the
    /// slot would be replaced.
    /// </summary>
    [SerializeField]
    public EqupmentChangeButton[]               _objectButtons;

    /// <summary>
    /// Sort sets each background's height from the matching entry of _windowHeight, so both arrays
    /// must line up, and this one must not be empty because _tranIcon reads entry 0.
    /// </summary>
    public UISprite[]                           _spriteBackground;
    public string                               _attackIconName;
    public string                               _supportIconName;

    /// <summary>
    /// Moved by Sort so the stat block and the buttons stay centred around the stacked rows.
    /// </summary>
    public Transform                            _statMover;
    public Transform                            _buttonMover;

    public Transform                            _tranIcon;

    /// <summary>
    /// Base height per background, indexed in step with _spriteBackground; Sort adds the stacked
    /// row height to it.
    /// </summary>
    public int[]                                _windowHeight;
    public float                                _buttonHeight;

    /// <summary>
    /// Gradient used on the cost labels when the player holds less than the price; the normal pair
    /// is used otherwise.
    /// </summary>
    public Color                                _redTop;
    public Color                                _redBot;
    public Color                                _normalTop;
    public Color                                _normalBot;

    /// <summary>
    /// Slot being changed. It stays null until SetEquipmentChangeState runs, and while it is null
    /// SelectChangeType only hides the buttons and returns.
    /// </summary>
    private ViewerCardInfo                              _infoData;
    /// <summary>
    /// Receives OnMsgOk, OnMsgX or OnChangeOk when a button closes the box; while it is null
    /// nothing is forwarded.
    /// </summary>
    private GameObject                                  _objectEventTrigger;

    /// <summary>
    /// Set by OnClose while the fade-out runs so a second click cannot forward another confirm;
    /// OnDisable and SelectChangeType clear it again.
    /// </summary>
    private bool                                        _isHideProcess      = false;

    /// <summary>
    /// Button chosen by SelectChangeType. SetOkButton and EquipDetachGoldValueZeroButtonState write
    /// into it, so it must be set before they run.
    /// </summary>
    private EqupmentChangeButton                        _buttonParent;

    /// <summary>
    /// Shared by the title code and every GetAddText/GetTotalText call. Each helper clears it
    /// first, so a result must be taken with ToString before the next helper runs.
    /// </summary>
    private StringBuilder                               _sb                 = new StringBuilder();

    /// <summary>
    /// Markup prefixes for gains, losses and unchanged values; the helpers close each one with [-].
    /// </summary>
    public string                                        _plusBBCode         = string.Empty;
    public string                                        _minusBBCode        = string.Empty;
    public string                                        _sameBBCode         = string.Empty;
    private string                                       _bbCode             = string.Empty;
    
    private string                                       _plus               = "+";
    private string                                       _percent            = "%";

    /// <summary>
    /// Seconds passed to ActiveProcess when the box fades in.
    /// </summary>
    public float                                         _fadeEffectSec      = 0.25f;

    /// <summary>
    /// Registers the box as an open window so back-button handling sees it; OnDisable undoes both
    /// registrations.
    /// </summary>
    void OnEnable()
    {
        BackButtonManager.OpenWindow(gameObject);

        if (BackButtonChecker.instance != null)
        {
            BackButtonChecker.instance.OnOpenModalWindowEvent(gameObject);
        }
    }

    void OnDisable()
    {
        // Resets the guard so a box that was disabled mid-close accepts clicks the next time it is
        // shown.
        _isHideProcess = false;
        
        BackButtonManager.CloseWindow(gameObject);

        if (BackButtonChecker.instance != null)
        {
            BackButtonChecker.instance.OnCloseModalWindowEvent(gameObject);
        }
    }

    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger     = _object;
    }

    void SetEquipmentChangeState(ViewerCardInfo _info)
    {
        _infoData        = _info;
    }

    /// <summary>
    /// Builds the preview for the slot given by _infoData.GetCount(): 1 or 2 for equipment slots, 1
    /// to 3 for soul item slots. It copies the current battle data into a SimpleBattleData and
    /// changes only the affected slot. It then builds a second BattleCharData from that copy so
    /// SetValueItem can compare the two.
    /// </summary>
    void SelectChangeType(CharEquipmentState _type)
    {
        _buttonParent           = null;
        _isHideProcess          = false;

        int i = 0;
        int j = _objectButtons.Length;

        // All buttons are hidden first; the branches below switch on only the button they need.
        for(; i < j; ++i)
        {
            _objectButtons[i]._object.SetActive(false);
        }

        // The replaced-item row is shown again only when an equip would displace an item already
        // in the slot.
        _labelList[1]._objectSort.SetActive(false);

        if (_infoData == null) return;

        BattleCharData      defaultBattleCharData   = _infoData.GetBattleCharData();
        BattleCharData      changeBattleCharData    = null;

        // Equipment slots hold plain codes in _slot1/_slot2; every other element type is handled
        // below as a soul item slot.
        if (_infoData.GetElementType() == ELEMENT_TYPE.EQUIP_SLOT)
        {
            EquipmentBasic _equipmentBasic          = null;

            if (_type == CharEquipmentState.CES_DETACH)
            {
                _buttonParent                       = _objectButtons[0];

                int     _slot1                      = 0;
                int     _slot2                      = 0;

                // Detaching slot 1 leaves _slot1 at 0 and keeps the current slot 2, so the new
                // data has slot 1 empty; count 2 mirrors this for slot 2.
                if (_infoData.GetCount() == 1)
                {
                    _slot2                          = defaultBattleCharData.GetSlot2();
                    _equipmentBasic                 = EquipmentInfoData.GetEquipmentByCode(defaultBattleCharData.GetSlot1());

                    if ( _equipmentBasic == null )
                    {
                        GameUtil.Log ( "EquipmentBasic is null " + _slot1 );
                        return;
                    }
                }
                else if (_infoData.GetCount() == 2)
                {
                    _slot1                          = defaultBattleCharData.GetSlot1();
                    _equipmentBasic                 = EquipmentInfoData.GetEquipmentByCode(defaultBattleCharData.GetSlot2());
                    
                    if ( _equipmentBasic == null )
                    {
                        GameUtil.Log ( "EquipmentBasic is null " + _slot2 );
                        return;
                    }
                }
                else
                {
                    GameUtil.Log(" EquipSlotState SettingMiss? " + _infoData.GetCode());
                }

                // Only the slot fields are replaced and every other value of the copy comes from
                // the current data, so the diff shows just the effect of this item.
                SimpleBattleData    _simpleBattleData   = GameUtil.ConvertSimpleByBattleCharData(defaultBattleCharData);
                                    _simpleBattleData._slot1         = _slot1;
                                    _simpleBattleData._slot2         = _slot2;
                
                changeBattleCharData                = new BattleCharData(_simpleBattleData);

                // Leaves the title in _sb, and the next line reads it before any helper clears the
                // builder.
                EquipDetachGoldValueZeroTitleMessage(_equipmentBasic);

                _labelList[0]._labelTitle.text      = _sb.ToString();
                _buttonParent._object.SetActive(true);

                // A zero detach cost shows the plain label instead of the gold price.
                if ( _equipmentBasic.GetEquipGrowthBasic ()._detachGoldValue == 0 )
                {
                    EquipDetachGoldValueZeroButtonState ( LocalTextData.GetLocalText(2168) ); 
                }
                else
                {
                    SetOkButton(ElementType.ET_GOLD, _equipmentBasic.GetEquipGrowthBasic()._detachGoldValue, LocalTextData.GetLocalText(2168));
                }
            }
            else if (_type == CharEquipmentState.CES_EQUIP)
            {
                int     _slot1                      = 0;
                int     _slot2                      = 0;
                int     _slotTemp                   = 0;
                
                // The item to put on comes from the inventory entry at GetOtherInvenIndex, not
                // from the character.
                EquipInvenBasic     _equipInvenBasic        = EquipInvenManager.GetEquipInvenByIndex(_infoData.GetOtherInvenIndex());
                if ( _equipInvenBasic == null )
                {
                    GameUtil.Log ( "_equipmentBasic is null infoData EquipInvenIndex :" + _infoData.GetOtherInvenIndex() );
                    return;
                }

                _equipmentBasic                     = _equipInvenBasic.GetBasic();
                if ( _equipmentBasic == null )
                {
                    GameUtil.Log ( "_equipmentBasic is null _equipInvenBasic.GetBasic():" + _infoData.GetOtherInvenIndex() );
                }

                // The new code goes into the chosen slot, and the code it displaces is kept in
                // _slotTemp. For example, with count 2 and an empty slot 2, _slotTemp stays 0, so
                // nothing counts as replaced.
                if (_infoData.GetCount() == 1)
                {
                    _slot1                          = _equipInvenBasic.GetCode();
                    _slot2                          = defaultBattleCharData.GetSlot2();
                    _slotTemp                       = defaultBattleCharData.GetSlot1();
                }
                else if (_infoData.GetCount() == 2)
                {
                    _slot2                          = _equipInvenBasic.GetCode();
                    _slot1                          = defaultBattleCharData.GetSlot1();
                    _slotTemp                       = defaultBattleCharData.GetSlot2();
                }
                else
                {
                    GameUtil.Log(" EquipSlotState SettingMiss? " + _infoData.GetCode());
                }

                _sb.Length                          = 0;
                _sb.Append ( LocalTextData.GetLocalText(2234) );
                // '@' in the localized text is replaced by the item name.
                _sb.Replace ( "@",      _equipmentBasic._mainBasic._name );
                
                _labelList[0]._labelTitle.text      = _sb.ToString();
                
                SimpleBattleData    _simpleBattleData= GameUtil.ConvertSimpleByBattleCharData(defaultBattleCharData);
                                    _simpleBattleData._slot1            = _slot1;
                                    _simpleBattleData._slot2            = _slot2;
                
                changeBattleCharData                = new BattleCharData(_simpleBattleData);

                // A nonzero _slotTemp means an item is already in the slot. The box then shows the
                // second row and button 1, priced with the detach cost of the item being replaced
                // rather than the new one.
                if (_slotTemp != 0)
                {
                    EquipmentBasic _equipmentBasicTemp      = EquipmentInfoData.GetEquipmentByCode(_slotTemp);

                    _labelList[1]._objectSort.SetActive(true);

                    _labelList[1]._labelTitle.text  = LocalTextData.GetLocalText(39);

                    _buttonParent                   = _objectButtons[1];
                    _buttonParent._object.SetActive(true);

                    if ( _equipmentBasicTemp.GetEquipGrowthBasic ()._detachGoldValue == 0 )
                    {
                        EquipDetachGoldValueZeroButtonState ( LocalTextData.GetLocalText(10038) ); 
                    }
                    else
                    {
                        SetOkButton(ElementType.ET_GOLD, _equipmentBasicTemp.GetEquipGrowthBasic()._detachGoldValue, LocalTextData.GetLocalText(10038));
                    }
                }
                else
                {
                    // The slot is empty, so there is no cost and button 0 shows only the plain
                    // label.
                    _buttonParent                   = _objectButtons[0];
                    _buttonParent._object.SetActive(true);

                    _buttonParent._objectCurrency.SetActive(false);
                    _buttonParent._objectNormalLabel.SetActive(true);
                    _buttonParent._objectNormalLabel.SendMessage("SetText", LocalTextData.GetLocalText(2168));
                }
            }
        }
        else
        {
            SoulItemBasic   _soulItemBasic          = null;
            // Soul item changes never show a price. Button 0 starts with the plain label and may
            // be swapped for button 1 below.
            _buttonParent                           = _objectButtons[0];
            _buttonParent._object.SetActive(true);
            _buttonParent._objectCurrency.SetActive(false);
            _buttonParent._objectNormalLabel.SetActive(true);

            if (_type == CharEquipmentState.CES_DETACH)
            {
                // The full codes of all three slots are read first so that only the chosen one is
                // altered; 0 marks an empty slot.
                int             _charSoulItem1                 = defaultBattleCharData.GetSoulItem1().GetFullCode();
                int             _charSoulItem2                 = defaultBattleCharData.GetSoulItem2().GetFullCode();
                int             _charSoulItem3                 = defaultBattleCharData.GetSoulItem3().GetFullCode();

                // The detached item's basic is taken from the current data so the title can name
                // it.
                if (_infoData.GetCount() == 1)
                {
                    _charSoulItem1                  = 0;
                    _soulItemBasic                  = defaultBattleCharData.GetSoulItem1().GetBasic();
                }
                else if (_infoData.GetCount() == 2)
                {
                    _charSoulItem2                  = 0;
                    _soulItemBasic                  = defaultBattleCharData.GetSoulItem2().GetBasic();
                }
                else if (_infoData.GetCount() == 3)
                {
                    _charSoulItem3                  = 0;
                    _soulItemBasic                  = defaultBattleCharData.GetSoulItem3().GetBasic();
                }
                else
                {
                    GameUtil.Log(" SoulItemSlotState SettingMiss? " + _infoData.GetCode());
                }
                
                if (_soulItemBasic == null)
                {
                    GameUtil.Log("SoulItemBasic is null SoulItemSlotNum" + _infoData.GetCount());
                    return;
                }
                
                SimpleBattleData    _simpleBattleData   = GameUtil.ConvertSimpleByBattleCharData(defaultBattleCharData);
                                    _simpleBattleData._charSoulItem1     = _charSoulItem1;
                                    _simpleBattleData._charSoulItem2     = _charSoulItem2;
                                    _simpleBattleData._charSoulItem3     = _charSoulItem3;
                
                changeBattleCharData                = new BattleCharData(_simpleBattleData);
                
                _sb.Length  = 0;
                _sb.Append(LocalTextData.GetLocalText(6615));
                _sb.Replace("@", _soulItemBasic._fullName );
                _labelList[0]._labelTitle.text      = _sb.ToString();

                _buttonParent._objectNormalLabel.SendMessage("SetText", LocalTextData.GetLocalText(6614));
            }
            else if (_type == CharEquipmentState.CES_EQUIP)
            {
                int     _charSoulItem1          = defaultBattleCharData.GetSoulItem1().GetFullCode();
                int     _charSoulItem2          = defaultBattleCharData.GetSoulItem2().GetFullCode();
                int     _charSoulItem3          = defaultBattleCharData.GetSoulItem3().GetFullCode();
                int     _charSoulItemTemp       = 0;

                SoulItemInvenBasic _soulItemInvenBasic  = SoulItemInvenManager.GetSoulItemInvenByIndex(_infoData.GetOtherInvenIndex());
                if ( _soulItemInvenBasic == null )
                {
                    GameUtil.Log ( "_soulItemBasic is null infoData soulItemInvenIndex :" + _infoData.GetOtherInvenIndex() );
                    return;
                }

                _soulItemBasic                  = _soulItemInvenBasic.GetBasic();
                if ( _soulItemBasic == null )
                {
                    GameUtil.Log ( "_soulItemBasic is null _soulItemInvenBasic.GetBasic():" + _infoData.GetOtherInvenIndex() );
                    return;
                }

                // The previous full code is kept in _charSoulItemTemp before the slot is
                // overwritten. For example, count 3 with an item already in slot 3 keeps that code
                // and puts the inventory item's full code in slot 3.
                if (_infoData.GetCount() == 1)
                {
                    _charSoulItemTemp               = _charSoulItem1;
                    _charSoulItem1                  = _soulItemInvenBasic.GetFullCode();
                }
                else if (_infoData.GetCount() == 2)
                {
                    _charSoulItemTemp               = _charSoulItem2;
                    _charSoulItem2                  = _soulItemInvenBasic.GetFullCode();
                }
                else if (_infoData.GetCount() == 3)
                {
                    _charSoulItemTemp               = _charSoulItem3;
                    _charSoulItem3                  = _soulItemInvenBasic.GetFullCode();
                }
                else
                {
                    GameUtil.Log(" EquipSlotState SettingMiss? " + _infoData.GetCode());
                }
                
                _sb.Length  = 0;
                _sb.Append(LocalTextData.GetLocalText(6617));
                _sb.Replace("@", _soulItemBasic._fullName );
                _labelList[0]._labelTitle.text      = _sb.ToString();

                SimpleBattleData    _simpleBattleData   = GameUtil.ConvertSimpleByBattleCharData(defaultBattleCharData);
                                    _simpleBattleData._charSoulItem1     = _charSoulItem1;
                                    _simpleBattleData._charSoulItem2     = _charSoulItem2;
                                    _simpleBattleData._charSoulItem3     = _charSoulItem3;
                
                changeBattleCharData                = new BattleCharData(_simpleBattleData);
                
                // Replacing an occupied soul slot hides button 0, shows button 1 and shows the
                // second row.
                if (_charSoulItemTemp != 0)
                {
                    _buttonParent._object.SetActive(false);

                    _buttonParent                   = _objectButtons[1];
                    _buttonParent._object.SetActive(true);
                    _buttonParent._objectCurrency.SetActive(false);
                    
                    _labelList[1]._objectSort.SetActive(true);
                    _labelList[1]._labelTitle.text  = LocalTextData.GetLocalText(6618);
                    _buttonParent._objectNormalLabel.SetActive(true);
                    _buttonParent._objectNormalLabel.SendMessage("SetText", LocalTextData.GetLocalText(6619));
                }
                else
                {
                    _buttonParent._objectNormalLabel.SendMessage("SetText", LocalTextData.GetLocalText(6616));
                }
            }
        }

        // Reached only when no branch returned early; it restarts the fade and rewrites every stat
        // row.
        SetValueItem(defaultBattleCharData, changeBattleCharData);
    }

    /// <summary>
    /// Restarts the fade-in by message, then fills each stat row with the change from the current
    /// to the changed data and the old→new total. Damage and max health become whole numbers, while
    /// support and rate values are fractions shown times 100 as percentages. Ends with Sort so the
    /// layout follows the rows that are active.
    /// </summary>
    void SetValueItem(BattleCharData _defaultBattleData, BattleCharData _changeBattleData)
    {
        gameObject.SendMessage("StopAllProcess");
        gameObject.SendMessage("SetColor", 0.0f);
        gameObject.SendMessage("ActiveProcess", _fadeEffectSec);


        CharBasic              defaultBattleCharBasic  = _defaultBattleData.GetChar();
        BattleCharStat         changeBattleCharState   = _changeBattleData.GetTotalStat();
        BattleCharStat         defaultBattleCharStat   = _defaultBattleData.GetTotalStat();

        _sb.Length  = 0;

        // Row 2 shows damage for attack, magic and defense characters and the support value for
        // recovery characters; for any other type it keeps its previous content.
        switch((CharType)defaultBattleCharBasic._type)
        {
        case CharType.CT_ATTACK:
        case CharType.CT_MAGIC:
        case CharType.CT_DEFENSE:
            _labelList[2]._spriteIcon.spriteName = _attackIconName;
            _labelList[2]._labelTitle.text      = LocalTextData.GetLocalText(73);
            // Each side is cut to int before subtracting, so 120.7 → 135.2 gives 135 - 120 = +15.
            _labelList[2]._labelAdd.text        = GetAddText((int)changeBattleCharState.GetDamageValue() - (int)defaultBattleCharStat.GetDamageValue(), "0");
            _labelList[2]._labelTotal.text      = GetTotalText((int)defaultBattleCharStat.GetDamageValue(), (int)changeBattleCharState.GetDamageValue(), "0");
            break;
        case CharType.CT_RECOVERY:
            _labelList[2]._spriteIcon.spriteName = _supportIconName;
            _labelList[2]._labelTitle.text      = LocalTextData.GetLocalText(74);
            // The difference is scaled by 100 here because GetAddText does not scale, while
            // GetTotalText scales its own inputs. For example, 0.10 → 0.125 gives (+2.5%) and
            // 10%→12.5%.
            _labelList[2]._labelAdd.text        = GetAddText((changeBattleCharState.GetSupportValue() - defaultBattleCharStat.GetSupportValue()) * 100.0f, "0.##");
            _labelList[2]._labelTotal.text      = GetTotalText(defaultBattleCharStat.GetSupportValue(), changeBattleCharState.GetSupportValue(), "0.##");
            break;

        }
        
        // Here the difference is taken in float and cut to int afterwards, while the totals cut
        // each side separately.
        _labelList[3]._labelAdd.text            = GetAddText((int)(changeBattleCharState.GetMaxHealth() - defaultBattleCharStat.GetMaxHealth()), "0");
        _labelList[3]._labelTotal.text          = GetTotalText((int)defaultBattleCharStat.GetMaxHealth(), (int)changeBattleCharState.GetMaxHealth(), "0");

        _labelList[4]._labelAdd.text            = GetAddText((changeBattleCharState.GetDamageReduce() - defaultBattleCharStat.GetDamageReduce()) * 100.0f, "0.##");
        _labelList[4]._labelTotal.text          = GetTotalText(defaultBattleCharStat.GetDamageReduce(), changeBattleCharState.GetDamageReduce(), "0.##");

        _labelList[5]._labelAdd.text            = GetAddText((changeBattleCharState.GetCriticalRate() - defaultBattleCharStat.GetCriticalRate()) * 100.0f, "0.##");
        _labelList[5]._labelTotal.text          = GetTotalText(defaultBattleCharStat.GetCriticalRate(), changeBattleCharState.GetCriticalRate(), "0.##");
        
        _labelList[6]._labelAdd.text            = GetAddText((changeBattleCharState.GetCriticalEffectRate() - defaultBattleCharStat.GetCriticalEffectRate()) * 100.0f, "0.##");
        _labelList[6]._labelTotal.text          = GetTotalText(defaultBattleCharStat.GetCriticalEffectRate(), changeBattleCharState.GetCriticalEffectRate(), "0.##");

        _labelList[7]._labelAdd.text            = GetAddText((changeBattleCharState.GetDodgeRate() - defaultBattleCharStat.GetDodgeRate()) * 100.0f, "0.##");
        _labelList[7]._labelTotal.text          = GetTotalText(defaultBattleCharStat.GetDodgeRate(), changeBattleCharState.GetDodgeRate(), "0.##");
        
        Sort();
    }

    /// <summary>
    /// Formats a change as a coloured bracket. Zero gets the same-value prefix and (-), a gain gets
    /// the plus prefix and a '+' sign, and a loss keeps the minus sign that ToString emits. For
    /// example, 15 with "0" gives _plusBBCode + "(+15)[-]", and -3 gives _minusBBCode + "(-3)[-]".
    /// </summary>
    string GetAddText(int _value, string _form)
    {
        _sb.Length  = 0;

        string          _sign   = string.Empty;;
        
        if (_value == 0)
        {
            return _sb.AppendFormat("{0}(-)[-]", _sameBBCode, _value.ToString(_form)).ToString();
        }
        else if (_value < 0)
        {
            _bbCode     = _minusBBCode;
            _sign       = string.Empty;
        }
        else
        {
            _bbCode     = _plusBBCode;
            _sign       = _plus;
        }

        return _sb.AppendFormat ("{0}({1}{2})[-]", _bbCode, _sign, _value.ToString(_form)).ToString();
    }

    /// <summary>
    /// Follows the same rules as the int version but appends the percent sign; the caller passes a
    /// value already scaled by 100, so 2.5 with "0.##" gives "(+2.5%)". A positive difference of
    /// 0.001 is not zero, so it takes the plus branch and shows as "(+0%)".
    /// </summary>
    string GetAddText(float _value, string _form)
    {
        _sb.Length  = 0;

        string          _sign   = string.Empty;
        
        if (_value == 0.0f)
        {
            return _sb.AppendFormat("{0}(-)[-]", _sameBBCode, _value.ToString(_form)).ToString();
        }
        else if (_value < 0)
        {
            _bbCode     = _minusBBCode;
            _sign       = string.Empty;
        }
        else
        {
            _bbCode     = _plusBBCode;
            _sign       = _plus;
        }

        return _sb.AppendFormat("{0}({1}{2}{3})[-]", _bbCode, _sign, _value.ToString(_form), _percent).ToString();
    }

    /// <summary>
    /// Joins old and new with an arrow, so 1200 and 1350 give "1200→1350".
    /// </summary>
    string GetTotalText(int _value1, int _value2, string _format)
    {
        _sb.Length  = 0;
        return _sb.AppendFormat("{0}→{1}", _value1.ToString(_format), _value2.ToString(_format)).ToString();
    }

    /// <summary>
    /// Scales both fractions by 100 and puts the percent sign after each, so 0.1 and 0.125 give
    /// "10%→12.5%".
    /// </summary>
    string GetTotalText(float _value1, float _value2, string _format)
    {
        _sb.Length  = 0;
        return _sb.AppendFormat("{0}{2}→{1}{2}", (_value1 * 100.0f).ToString(_format), (_value2 * 100.0f).ToString(_format), _percent).ToString();
    }

    /// <summary>
    /// Places each active row one after another from y 0, advancing by its _distanceHeight. It then
    /// centres the stat and button groups and resizes the backgrounds by the total. Rows without a
    /// sort object, or inactive in the hierarchy, take no space.
    /// </summary>
    void Sort()
    {
        int         i       = 0;
        int         j       = _labelList.Length;
        
        float       _height = 0.0f;

        for (; i < j; ++i)
        {
            if (_labelList[i]._objectSort == null)
            {
                continue;
            }

            if (_labelList[i]._objectSort.activeInHierarchy)
            {
                Transform       _transform          = _labelList[i]._objectSort.transform;
                _transform.localPosition            = new Vector3(0.0f, _height, 0.0f);
                
                _height                             += _labelList[i]._distanceHeight;

                _labelList[i]._objectSort.SendMessage("Sort");
            }
        }

        // Half the stacked height centres the block. For example, two rows with _distanceHeight
        // -40 give _height -80 and _distance -40. The stats then move to y 40, the buttons to
        // _buttonHeight - 40, and each background becomes its _windowHeight plus 80.
        float   _distance = _height * 0.5f;

        _statMover.localPosition        = new Vector3 (0, -_distance, 0);
        _buttonMover.localPosition      = new Vector3 (0, _buttonHeight + _distance, 0);

        i   = 0;
        j   = _spriteBackground.Length;

        for(; i < j; ++i)
        {
            _spriteBackground[i].height     = (int)(-_height) + _windowHeight[i];
        }

        // Puts the icon half the first background's height above the centre, at that background's
        // top edge.
        _tranIcon.localPosition             = new Vector3(0, (_spriteBackground[0].height * 0.5f), 0);
    }

    /// <summary>
    /// Starts the close first, then forwards the message; the guard drops clicks that arrive while
    /// a close is already running.
    /// </summary>
    public void OnOk()
    {
        if (_isHideProcess)     return;
        OnClose();
        if (_objectEventTrigger != null)    _objectEventTrigger.SendMessage("OnMsgOk");
    }

    /// <summary>
    /// Unlike the two confirm handlers, this forwards OnMsgX even when a close is already under
    /// way; OnClose itself still acts only once.
    /// </summary>
    public void OnCancle()
    {
        OnClose();
        if (_objectEventTrigger != null)    _objectEventTrigger.SendMessage("OnMsgX");
    }
    
    public void OnChangeOk()
    {
        if (_isHideProcess)     return;
        OnClose();
        if (_objectEventTrigger != null)    _objectEventTrigger.SendMessage("OnChangeOk");
    }



    /// <summary>
    /// Only the first call sends InActiveProcess; later calls return until OnDisable or
    /// SelectChangeType clears the flag.
    /// </summary>
    void OnClose()
    {
        if (_isHideProcess)     return;
        _isHideProcess      = true;

        gameObject.SendMessage("InActiveProcess");
    }
    
    /// <summary>
    /// Shows the price row of the current button: the currency icon, the cost and what the player
    /// holds, with a red gradient when the cost exceeds the holding. Only the five listed element
    /// types read a holding, and any other type keeps _have at 0, so any positive cost turns red.
    /// ET_NONE only logs and leaves the price labels as they were, though the button text is still
    /// set.
    /// </summary>
    void SetOkButton(ElementType _elementType, int _count, string _ment)
    {
        int             _have                   = 0;
        string          _path                   = ElementResourceData.GetElementResourceIconPath((byte)_elementType, 0);

        _buttonParent._objectCurrency.SetActive(true);
        _buttonParent._objectNormalLabel.SetActive(false);

        _buttonParent._objectElementIcon.SendMessage("ChangeSpriteByPath", _path);

        switch (_elementType)
        {
            case ElementType.ET_GOLD                : _have = UserDataManager.UserData.GetGold();           break;        
            case ElementType.ET_JEWELRY             : _have = UserDataManager.UserData.GetJewelry();        break;        
            case ElementType.ET_ESCORTSTONE         : _have = UserDataManager.UserData.GetEscortGold();     break;        
            case ElementType.ET_MEDAL               : _have = UserDataManager.UserData.GetMedal();          break;       
            case ElementType.ET_HONORPOINT          : _have = UserDataManager.UserData.GetHonorPoint();     break;       
        }

        if (_elementType == ElementType.ET_NONE)
        {
            GameUtil.Log(" _elementType : " + _elementType);
        }
        else if (_count > _have)
        {
            _buttonParent._labelElementValue.gradientTop        = _redTop;
            _buttonParent._labelElementValue.gradientBottom     = _redBot;
            _buttonParent._labelOkMent.gradientTop              = _redTop;
            _buttonParent._labelOkMent.gradientBottom           = _redBot;
            _buttonParent._labelElementValue.text               = string.Format("{0:n0}", _count);
            // Puts the localized text before the holding, grouped by thousands under the current
            // culture, so 12345 is shown as 12,345 after the text.
            _buttonParent._labelElementHaveValue.text           = string.Format("{1} {0:n0}", _have, LocalTextData.GetLocalText(222));
        }
        else
        {
            _buttonParent._labelElementValue.gradientTop        = _normalTop;
            _buttonParent._labelElementValue.gradientBottom     = _normalBot;
            _buttonParent._labelOkMent.gradientTop              = _normalTop;
            _buttonParent._labelOkMent.gradientBottom           = _normalBot;
            _buttonParent._labelElementValue.text               = string.Format("{0:n0}", _count);
            _buttonParent._labelElementHaveValue.text           = string.Format("{1} {0:n0}", _have, LocalTextData.GetLocalText(222));
        }

        _buttonParent._labelOkMent.text                         = _ment;

        // Lets the currency group lay itself out again after its labels changed length.
        _buttonParent._objectCurrency.SendMessage("Sort");
    }

    /// <summary>
    /// Used when no price applies: hides the currency row and shows only the given text.
    /// </summary>
    private void EquipDetachGoldValueZeroButtonState ( string _ment )
    {
        _buttonParent._objectCurrency.SetActive(false);
        _buttonParent._objectNormalLabel.SetActive(true);
        
        _buttonParent._objectNormalLabel.SendMessage("SetText", _ment);
    }

    /// <summary>
    /// Leaves its result in _sb for the caller. When the detach cost is nonzero, text 6740 with '$'
    /// set to that cost comes first, and text 1433 always follows. '@' is then replaced by the item
    /// name across both parts.
    /// </summary>
    void EquipDetachGoldValueZeroTitleMessage(EquipmentBasic _equipmentBasic)
    {
        _sb.Length  = 0;
        if ( _equipmentBasic.GetEquipGrowthBasic ()._detachGoldValue != 0 )
        {
            string  _style  = LocalTextData.GetLocalText(6740).Replace("$", _equipmentBasic.GetEquipGrowthBasic()._detachGoldValue.ToString() );
            _sb.Append( _style );
        }

        _sb.Append(LocalTextData.GetLocalText(1433));
        _sb.Replace ( "@",      _equipmentBasic._mainBasic._name );
    }
}
