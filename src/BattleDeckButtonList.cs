/*
 * Drives a deck editor: the child buttons are laid over the slot transforms in _deckList, a deck
 * code typed into an input picks the deck to load, and clicking a button opens a panel whose
 * inputs edit the entry at that slot's position. InitDeckSetting builds _selectDeckBasic from
 * stored entries, shows or hides a character on each slot and totals cost. OnCharSave edits that
 * same in-memory deck and redraws it, and OnDeckSave hands it to BattleDeckData. _selectDeckBasic
 * stays null until Initialize runs one frame after Awake, and the handlers that dereference it
 * rely on that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleDeckButtonList : MonoBehaviour {
    public Transform[] _deckList = null;
    public UILabel _labelMaxCode = null;
    public UILabel _labelMaxCost = null;
    public UIInput _inputSelectCode = null;
    public UIInput _inputSelectChar = null;
    public UIInput _inputSelectLevel = null;
    public UIInput _inputSelectSequence = null;
    public GameObject _objectMsgBox = null;
    public GameObject _objectCharChange = null;
    private List<GameObject> _buttonList = new List<GameObject>();

    /// <summary>
    /// True while the code input was focused on the previous frame, so Update can catch the frame
    /// focus is lost.
    /// </summary>
    private bool _selectInputBox = false;
    private int _selectInputCode = 1;
    private BattleDeckBasic _selectDeckBasic = null;
    /// <summary>
    /// Slot position chosen by OnEventTrigger and read back by OnCharSave.
    /// </summary>
    private int _charChangePosition = 0;

    void Awake() {
        int iPosition = 0;
        int iSequence = 1;
        // Children are matched to _deckList by index, so _deckList needs at least as many entries
        // as there are children; the third child, for example, gets position 2 and sequence 3.
        for (int i = 0; i < transform.childCount; ++i) {
            Transform tObject = transform.GetChild(i);
            tObject.SendMessage("SetPosition", iPosition++);
            tObject.SendMessage("SetSequence", iSequence++);
            // Passes this object, which has the OnEventTrigger receiver.
            tObject.SendMessage("SetEventTrigger", gameObject);
            tObject.localPosition = _deckList[i].localPosition;

            _buttonList.Add(tObject.gameObject);
        }

        StartCoroutine("Initialize");
    }

    private IEnumerator Initialize() {
        // Waits one frame before loading deck data and building the first deck.
        yield return null;
        BattleDeckBasicList _battleDeckBasicList = BattleDeckData.GetBattleDeckList();
        _labelMaxCode.text = _battleDeckBasicList._itemList.Count.ToString();
        _inputSelectCode.label.text = _selectInputCode.ToString();
        InitDeckSetting(_selectInputCode);
    }
    /// <summary>
    /// Fills the panel from the deck entry at this position, or, if no entry has it, with character
    /// 0, level 1 and sequence 0; OnCharSave treats a character code of 0 or less as an empty slot.
    /// </summary>
    void OnEventTrigger(int _position) {
        _objectCharChange.SetActive(true);
        _charChangePosition = _position;
        for (int i = 0; i < _selectDeckBasic._deckList.Count; ++i) {
            if (_selectDeckBasic._deckList[i]._position != _charChangePosition) {
                continue;
            }
            _inputSelectChar.value = _selectDeckBasic._deckList[i]._code.ToString();
            _inputSelectLevel.value = _selectDeckBasic._deckList[i]._level.ToString();
            _inputSelectSequence.value = _selectDeckBasic._deckList[i]._sequence.ToString();
            return;
        }
        _inputSelectChar.value = "0";
        _inputSelectLevel.value = "1";
        _inputSelectSequence.value = "0";
    }
    private void InitDeckSetting(int _code) {
        _selectDeckBasic = new BattleDeckBasic();
        _selectDeckBasic._code = _code;

        int iTotalCost = 0;
        List<BattleDeckCharBasic> _battleDeckCharList = BattleDeckData.GetBattleDeckCharList(_selectDeckBasic._code);
        // With no stored entries the deck starts empty, every slot is hidden, and buttons get back
        // the defaults from Awake; the Count guard covers _deckList being longer than the button
        // list.
        if (_battleDeckCharList == null) {
            _selectDeckBasic._deckList = new List<BattleDeckCharBasic>();
            int iPosition = 0;
            int iSequence = 1;
            for (int i = 0; i < _deckList.Length; ++i) {
                _deckList[i].SendMessage("HideChar");
                if (i < _buttonList.Count) {
                    _buttonList[i].SendMessage("SetPosition", iPosition++);
                    _buttonList[i].SendMessage("SetSequence", iSequence++);
                }
            }
        } else {
            _selectDeckBasic._deckList = new List<BattleDeckCharBasic>();
            for (int j = 0; j < _deckList.Length; ++j) {
                int iCharCode = 0;
                // Only the first entry at slot j is taken, so later entries at the same position
                // and entries whose position is not below _deckList.Length never join
                // _selectDeckBasic.
                for (int k = 0; k < _battleDeckCharList.Count; ++k) {
                    if (_battleDeckCharList[k]._position != j) {
                        continue;
                    }
                    _selectDeckBasic._deckList.Add(_battleDeckCharList[k]);
                    iCharCode = _battleDeckCharList[k]._code;
                    CharBasic _charBasic = CharInfoData.GetCharBasicByCode(iCharCode);
                    // A code with no character data adds no cost. For example, entries at
                    // positions 0 and 2 costing 3 and 5 show slots 0 and 2, hide slot 1 and set
                    // the label to 8.
                    if (_charBasic != null) {
                        iTotalCost += _charBasic._cost;
                    }
                    _buttonList[j].SendMessage("SetPosition", _battleDeckCharList[k]._position);
                    _buttonList[j].SendMessage("SetSequence", _battleDeckCharList[k]._sequence);
                    break;
                }

                // An entry with code 0 is kept in the deck but its slot is hidden.
                if (iCharCode == 0) {
                    _deckList[j].SendMessage("HideChar");
                } else {
                    _deckList[j].SendMessage("ShowChar", iCharCode);
                }
            }
        }
        _labelMaxCost.text = iTotalCost.ToString();
        _objectCharChange.SetActive(false);
    }

    public void OnDeckSave() {
        // Nothing is saved until a deck is loaded and holds at least one entry.
        if (_selectDeckBasic == null) {
            return;
        }
        if (_selectDeckBasic._deckList == null) {
            return;
        }
        if (_selectDeckBasic._deckList.Count == 0) {
            return;
        }

        BattleDeckData.SetEditorBattleDataBasic(_selectDeckBasic);
        // The deck list is re-read so the count label matches the list after the save.
        BattleDeckBasicList _battleDeckBasicList = BattleDeckData.GetBattleDeckList();
        _labelMaxCode.text = _battleDeckBasicList._itemList.Count.ToString();

        _objectMsgBox.SetActive(true);
        _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(_selectDeckBasic._code.ToString() + "  Saved!!!!", null));
    }

    public void OnCharSave() {
        _objectCharChange.SetActive(false);
        bool bAdd = true;
        // int.Parse and byte.Parse throw on text that is not a number, and byte.Parse also throws
        // above 255.
        for (int i = 0; i < _selectDeckBasic._deckList.Count; ++i) {
            if (_selectDeckBasic._deckList[i]._position != _charChangePosition) {
                continue;
            }
            bAdd = false;
            if (int.Parse(_inputSelectChar.value) > 0) {
                _selectDeckBasic._deckList[i]._code = int.Parse(_inputSelectChar.value);
                _selectDeckBasic._deckList[i]._level = byte.Parse(_inputSelectLevel.value);
                _selectDeckBasic._deckList[i]._sequence = byte.Parse(_inputSelectSequence.value);
            } else {
                // Removing inside the loop is followed straight away by break, so the indices are
                // never reused.
                _selectDeckBasic._deckList.Remove(_selectDeckBasic._deckList[i]);
            }
            break;
        }
        // A new entry is added only when no entry held this position and a positive code was
        // typed.
        if (bAdd && int.Parse(_inputSelectChar.value) > 0) {
            BattleDeckCharBasic charBasic = new BattleDeckCharBasic();
            charBasic._code = int.Parse(_inputSelectChar.value);
            charBasic._level = byte.Parse(_inputSelectLevel.value);
            charBasic._sequence = byte.Parse(_inputSelectSequence.value);
            charBasic._position = (byte)_charChangePosition;
            _selectDeckBasic._deckList.Add(charBasic);
        }

        // Redraws slots and cost from the edited deck the same way InitDeckSetting does.
        int iTotalCost = 0;
        for (int j = 0; j < _deckList.Length; ++j) {
            int iCharCode = 0;
            for (int k = 0; k < _selectDeckBasic._deckList.Count; ++k) {
                if (_selectDeckBasic._deckList[k]._position != j) {
                    continue;
                }
                iCharCode = _selectDeckBasic._deckList[k]._code;
                CharBasic _charBasic = CharInfoData.GetCharBasicByCode(iCharCode);
                if (_charBasic != null) {
                    iTotalCost += _charBasic._cost;
                }
                _buttonList[j].SendMessage("SetPosition", _selectDeckBasic._deckList[k]._position);
                _buttonList[j].SendMessage("SetSequence", _selectDeckBasic._deckList[k]._sequence);
                break;
            }

            if (iCharCode == 0) {
                _deckList[j].SendMessage("HideChar");
            } else {
                _deckList[j].SendMessage("ShowChar", iCharCode);
            }
        }
        _labelMaxCost.text = iTotalCost.ToString();
    }

    public void OnInputSummit() {
        // Throws if the label text is not an integer.
        _selectInputCode = int.Parse(_inputSelectCode.label.text);
        InitDeckSetting(_selectInputCode);
    }

    void Update() {
        if (_selectInputBox == true) {
            _selectInputBox = _inputSelectCode.isSelected;
            // On the frame focus is lost, the label goes back to the last submitted code, so typed
            // text that was not submitted is dropped.
            if (_selectInputBox == false) {
                _inputSelectCode.label.text = _selectInputCode.ToString();
            }
        } else {
            _selectInputBox = _inputSelectCode.isSelected;
        }
    }
}
