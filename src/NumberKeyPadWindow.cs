/*
 * Edits a number, or a short digit string, typed on the keypad and returns it to the object that
 * opened it. SetViewLabel saves the label's current text and clears it. The key buttons call
 * SetCount or SetCountPlus to change _currentCount, and each change is mirrored into the target
 * label and, when active, the password or count popup. Confirm sends _currentCount to the trigger
 * through the stored method name, and Close sends back the saved original text. Disabling the
 * window clears all of this state.
 */
using UnityEngine;

public class NumberKeyPadWindow : MonoBehaviour
{
    public GameObject _objectNumberButton;
    public GameObject _objectplusButton;
    public GameObject _objectDeleteOkButton;

    // Popup
    public GameObject _objectPasswordPopup;
    public GameObject _objectCountPopup;

    // Sort
    public GameObject _objectSort;

    //Count Popup Buttons
    public GameObject _objectCountButtonMinus;
    public GameObject _objectCountButtonPlus;

    //Labels
    public UILabel _LabelPassword;
    public UILabel _LabelCount;
    public UILabel _labelCountPopupTitle;
    
    GameObject _objectTrigger;
    public UILabel _labelViewCount;

    /// <summary>
    /// _currentCount is the value being edited; _originCount is the label's text before editing,
    /// used when the edit is cancelled or confirmed as zero.
    /// </summary>
    string _currentCount        = string.Empty;
    string _originCount         = string.Empty;
    int _maxCount               = 0;
    const int _initCountZero    = 0;
    string _methodName;
    NumberKeyboardType _keyboardType;

    void OnDisable()
    {
        _objectTrigger  = null;
        _labelViewCount = null;
        _currentCount   = string.Empty;
        _originCount    = string.Empty;
        _maxCount       = 0;
        _methodName     = string.Empty;

        // The password and count displays return to their empty placeholders for the next use.
        _LabelPassword.text = "_ _ _ _";
        _LabelCount.text = "0";
    }

    public void OnClose()
    {
        // The popups are reset before _currentCount is replaced with the original text, which is
        // then handed to the trigger the same way a confirm would be.
        PasswordInputPopupClose();
        CountPopupClose();
        _currentCount = _originCount;
        _objectTrigger.SetActive(true);
        _objectTrigger.SendMessage(_methodName, _currentCount);        
    }

    void SetKeyBoardType(NumberKeyboardType keyboardType)
    {
        _keyboardType = keyboardType; 
        // The only-number and string layouts are the same, both hiding the plus button; Sort is
        // sent to the sort object after the visibility change.
        switch(_keyboardType)
        {
            case NumberKeyboardType.NKBT_FULLBUTTON:
            {
                _objectNumberButton.SetActive(true);
                _objectDeleteOkButton.SetActive(true);
                _objectplusButton.SetActive(true);
            }
            break;
            case NumberKeyboardType.NKBT_ONLYNUMBERBUTTON:
                {
                    _objectNumberButton.SetActive(true);
                    _objectDeleteOkButton.SetActive(true);
                    _objectplusButton.SetActive(false);
                }
                break;
            case NumberKeyboardType.NKBT_STRINGKEYBOARD:
                {
                    _objectNumberButton.SetActive(true);
                    _objectDeleteOkButton.SetActive(true);
                    _objectplusButton.SetActive(false);
                }
                break;
        }
        _objectSort.SendMessage("Sort");

    }   

    void SetKeyBoardPopUpType(KeyBoardPopUpWindow _keyboardPopUpType)
    {
        switch(_keyboardPopUpType)
        {
            case KeyBoardPopUpWindow.KBPUW_NONE:
                {
                    _objectPasswordPopup.SetActive(false);
                    _objectCountPopup.SetActive(false);
                }
                break;
            case KeyBoardPopUpWindow.KBPUW_PASSWORD:
                {
                    _objectPasswordPopup.SetActive(true);
                    _objectCountPopup.SetActive(false);
                }
                break;
            case KeyBoardPopUpWindow.KBPUW_COUNT:
                {
                    // Enable Change
                    _objectPasswordPopup.SetActive(false);
                    _objectCountPopup.SetActive(true);
                    _objectCountButtonMinus.SetActive(true);
                    _objectCountButtonPlus.SetActive(true);
                    _objectCountButtonMinus.SendMessage("SetButtonEnable", false);
                    _objectCountButtonPlus.SendMessage("SetButtonEnable", true);            
                    // The title replaces @ in text 412 with the limit, so SetMaxCount has to have
                    // run before this.
                    _labelCountPopupTitle.text = LocalTextData.GetLocalText(412).Replace("@",_maxCount.ToString());
                }
                break;
        }
    }

    void SetObjectTriggerMethod(string _method)
    {
        _methodName = _method;        
    }

    void SetObjectTrigger(GameObject _trigger)
    {
        _objectTrigger = _trigger;
    }

    void SetViewLabel(UILabel _label)
    {
        _labelViewCount = _label;        
        // The label's existing text is kept as the fallback, and the label starts empty for input.
        _originCount = _labelViewCount.text;
        _currentCount = string.Empty;        
        _labelViewCount.text = _currentCount;
    }    
    
    void SetMaxCount(int _max)
    {
        _maxCount = _max;
    }

    void SetCount(int _count)
    {
        // At nine characters no more digits are accepted.
        if(!CheckMaxInputLength())
        {
            return;
        }
        // The digit is appended as text, so "1" plus 5 gives "15".
        _currentCount += _count;
        if(_keyboardType == NumberKeyboardType.NKBT_STRINGKEYBOARD)
        {
            // In string mode the limit is a length: a digit that makes the string longer than
            // _maxCount is removed again through OnClickDelete.
            if(_currentCount.Length > _maxCount)
            {
                OnClickDelete();
                return;
            }
            _labelViewCount.text = _currentCount;
        }
        else
        {
            // In number mode the limit is a value: with limit 30, "3" plus 7 gives "37", which
            // becomes "30". Parsing again also drops leading zeros, so "05" becomes "5".
            if (int.Parse(_currentCount) > _maxCount)
            {
                _currentCount = _maxCount.ToString();
            }
            _currentCount = int.Parse(_currentCount).ToString();            
            _labelViewCount.text = _currentCount;
        }

        SetPasswordInputText();
        SetCountPopupInputText();
    }

    void SetCountPlus(int _count)
    {
        if(!CheckMaxInputLength())
        {
            return;
        }
        int _countValue = 0;
        // An empty or non-numeric current value counts as 0. The sum is then held between 0 and
        // the limit, so 8 plus 5 with limit 10 gives 10.
        int.TryParse(_currentCount, out _countValue);
        _countValue += _count;
        if(_countValue > _maxCount)
        {
            _countValue = _maxCount;
        }
        if(_countValue <= 0)
        {
            _countValue = 0;
        }
        _currentCount = _countValue.ToString();
        _labelViewCount.text = _currentCount;
        // Only the count popup is refreshed here, not the password popup.
        SetCountPopupInputText();
    }       

    public void OnClickConfim()
    {
        int _countValue = 0;
        int.TryParse(_currentCount, out _countValue);
        // A numeric entry of 0, or one that does not parse, falls back to the original text;
        // string entries are sent as typed, even when empty.
        if (_keyboardType != NumberKeyboardType.NKBT_STRINGKEYBOARD && _countValue == 0)
        {
            _currentCount = _originCount;
        }

        _objectTrigger.SetActive(true);
        _objectTrigger.SendMessage(_methodName, _currentCount);
    }

    public void OnClickDelete()
    {
        // Deleting the last character leaves "0" for numeric keyboards and an empty string for the
        // string keyboard.
        if (_currentCount.Length > 1)
        {
            _currentCount = _currentCount.Remove(_currentCount.Length - 1);
        }
        else 
        {
            if(_keyboardType == NumberKeyboardType.NKBT_STRINGKEYBOARD)
            {
                _currentCount = string.Empty; 
            }
            else
            {
                _currentCount = _initCountZero.ToString();
            }
        }
        _labelViewCount.text = _currentCount;
        SetPasswordInputText();
        SetCountPopupInputText();
    }

    public void OnClickCountClear()
    {
        _currentCount = _initCountZero.ToString();
        _labelViewCount.text = _currentCount;        
    }
    
    public void OnClickMaxCount()
    {
        _currentCount = _maxCount.ToString();
        _labelViewCount.text = _currentCount;
    }

    bool CheckMaxInputLength()
    {
        // The length cap is one digit shorter than the ten digits of int.MaxValue, so a string of
        // nine digits stays within int range for int.Parse in SetCount.
        if(_currentCount.Length == int.MaxValue.ToString().Length - 1)
        {
            return false;
        }
        return true;
    }

    void SetPasswordInputText()
    {
        // 비공개방에서 4자입력시에 맥스 카운트를 비우지 않으면 계속 비밀번호 형태를 유지하지만
        // 맥스 카운트를 실제 비밀번호의 길이와 맞추거나 초과할 경우에는 비밀번호 창이 지워진다.
        if(_maxCount < -1 && _labelViewCount.text.Length == 0 )
        {
            _labelViewCount.text = "_ _ _ _";
        }

        // The password popup mirrors the label, showing the placeholder when the label is empty.
        if (!_objectPasswordPopup.activeInHierarchy)
        {
            return;
        }
        _LabelPassword.text = _labelViewCount.text;
        if(_labelViewCount.text.Length == 0)
        {
            _LabelPassword.text = "_ _ _ _";
        }
    }

    void PasswordInputPopupClose()
    {
        if (!_objectPasswordPopup.activeInHierarchy)
        {
            return;
        }

        _LabelPassword.text = "_ _ _ _";
    }
    void SetCountPopupInputText()
    {
        if (_maxCount < -1 && _labelViewCount.text.Length == 0 )
        {
            _labelViewCount.text = _initCountZero.ToString();
        }        

        if (!_objectCountPopup.activeInHierarchy)
        {
            return;
        }

        int _countValue = 0;
        // Minus is disabled at 1 or below and plus at the limit or above; with limit 5, a value of
        // 3 enables both.
        int _min = 1;
        int.TryParse(_labelViewCount.text, out _countValue);

        if (_countValue <= _min)
        {
            _objectCountButtonMinus.SendMessage("SetButtonEnable", false);
            _objectCountButtonPlus.SendMessage("SetButtonEnable", true);                              
        }
        else if (_countValue >= _maxCount)
        {
            _objectCountButtonMinus.SendMessage("SetButtonEnable", true);
            _objectCountButtonPlus.SendMessage("SetButtonEnable", false);                        
        }
        else
        {
            _objectCountButtonMinus.SendMessage("SetButtonEnable", true);
            _objectCountButtonPlus.SendMessage("SetButtonEnable", true);
        }
        _LabelCount.text = _labelViewCount.text;
    }

    void CountPopupClose()
    {
        if (!_objectCountPopup.activeInHierarchy)
        {
            return;
        }
        // _currentCount is emptied here, but OnClose overwrites it right afterwards with the
        // original text.
        _LabelCount.text = (_initCountZero).ToString();
        _currentCount = string.Empty;
    }
}
