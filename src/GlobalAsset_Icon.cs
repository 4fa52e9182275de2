/*
 * Fills the small widgets of item, character, buff and shop icons, using NGUI sprites and labels.
 * Each component keeps references to its child objects. Most of its setters are private, so they
 * are reached by message name. The setters push images and text into the children by sending
 * "ChangeSpriteByPath", "SetText" and similar messages, and they turn each part on or off from the
 * data they are given. A few components run coroutines for countdowns, slides and fades, and
 * restart them by name so that only one copy runs at a time. RandomBoxIcon is the largest: it
 * chains discount lookup, price, buy limit and a per-second countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

//! Buff icon: the buff's image, a locked slot's words, the remaining turns and value
public class IconBuff : MonoBehaviour
{
    /// <summary>
    /// Receives the buff's image path through "ChangeSpriteByPath"; SetEmptySkillBuffIcon hides it
    /// until a buff is set.
    /// </summary>
    public GameObject _objectIcon;
    public GameObject _objectLock;          //! a locked slot's words
    public GameObject _objectBan;           //! banned buff mark
    public GameObject _objectInfo;          //! upgrade/new badge
    public GameObject _objectFlicker;
    public GameObject _objectRemainTurn;
    public GameObject _objectRemainValue;

    /// <summary>
    /// Set by SetBuffBasic and cleared to null by SetEmptySkillBuffIcon; SetBanBuffSprite reads its
    /// code, so a non-null buff must be set before it.
    /// </summary>
    BuffBasic _buffBasic;
    /// <summary>
    /// Set only by SetBuffParent; UpdateRemainTrun and UpdateRemainMagicValue read it, so they need
    /// SetBuffParent to have run first.
    /// </summary>
    BuffParent _buffParent;
    GameObject _objectTouchControllerIgnore;   //! the tooltip that a touch on this icon does not close

    /// <summary>
    /// Every part is reset first, so no lock, ban mark, badge or count from the previously shown
    /// buff survives; then only the image is turned back on.
    /// </summary>
    void SetBuffBasic(BuffBasic _basic)
    {
        SetEmptySkillBuffIcon();
        // A ban list's code with no buff data shows an empty icon.
        if (_basic == null) {
            return;
        }
        _buffBasic = _basic;
        _objectIcon.SetActive(true);
        _objectIcon.SendMessage("ChangeSpriteByPath", _buffBasic._buffBigIcon);
    }

    /// <summary>
    /// Hides all seven child parts and forgets the buff. Each later Set call turns on just the part
    /// it owns, so the order of those calls decides what ends up visible.
    /// </summary>
    void SetEmptySkillBuffIcon()
    {
        _buffBasic = null;
        _objectIcon.SetActive(false);
        _objectLock.SetActive(false);
        _objectBan.SetActive(false);
        _objectInfo.SetActive(false);
        _objectFlicker.SetActive(false);
        _objectRemainTurn.SetActive(false);
        _objectRemainValue.SetActive(false);
    }

    /// <summary>
    /// Works without buff data, so a locked slot can show its words on an otherwise empty icon.
    /// </summary>
    void SetLockText(string _text)
    {
        _objectLock.SetActive(true);
        _objectLock.SendMessage("SetText", _text);
    }

    void SetUnLock()
    {
        _objectLock.SetActive(false);
    }

    //! a buff banned in the current battle mode
    void SetBanBuffSprite()
    {
        // The mark is turned off as well as on, so calling this again after the battle mode
        // changes updates it.
        _objectBan.SetActive(BanBuffInfoData.IsBanBuffCodeByCode(BattlePlayManager.GetBattleModeType(), _buffBasic._code));
    }

    void SetTouchControllerIgnore(GameObject _object)
    {
        _objectTouchControllerIgnore = _object;
    }

    void SetUpgradeInfo(string _text)
    {
        _objectInfo.SetActive(true);
        _objectInfo.SendMessage("SetText", _text);
    }

    /// <summary>
    /// Only turns the flicker on; nothing here turns it off except SetEmptySkillBuffIcon.
    /// </summary>
    void ShowFlicker()
    {
        _objectFlicker.SetActive(true);
    }

    //! a buff on a character in battle
    void SetBuffParent(BuffParent _parent)
    {
        // The order matters: SetBuffBasic hides every part, so the turn and value counts must be
        // refreshed after it or they would stay hidden.
        _buffParent = _parent;
        SetBuffBasic(_buffParent.GetBuffBasic());
        UpdateRemainTrun();
        UpdateRemainMagicValue();
    }

    void UpdateRemainTrun()
    {
        // An endless buff shows no turn count.
        bool _isTurn = !_buffParent.GetBuffBasic().IsInfinityTurn();
        _objectRemainTurn.SetActive(_isTurn);
        if (_isTurn) {
            _objectRemainTurn.SendMessage("SetText", _buffParent.GetRemainTurnCount().ToString());
        }
    }

    void UpdateRemainMagicValue()
    {
        // A value of zero or less hides the label. For example, 30 shows "30", while 0 hides the
        // label.
        int _value = _buffParent.GetRemainMagicValue();
        _objectRemainValue.SetActive(_value > 0);
        if (_value > 0) {
            _objectRemainValue.SendMessage("SetText", _value.ToString());
        }
    }

    /// <summary>
    /// Stops any running slide first; otherwise MoveProcess would keep lerping and overwrite this
    /// position on its next frame.
    /// </summary>
    void MovePositionDirect(Vector3 _position)
    {
        StopCoroutine("MoveProcess");
        transform.localPosition = _position;
    }

    void MovePosition(Vector3 _position)
    {
        // StopCoroutine by name only stops coroutines started by name, which is why MoveProcess is
        // always started with the string overload.
        StopCoroutine("MoveProcess");
        StartCoroutine("MoveProcess", _position);
    }

    //! moves there over 0.2 seconds
    IEnumerator MoveProcess(Vector3 _position)
    {
        // Starts from the current position, so a slide begun in the middle of another continues
        // smoothly. At _time 0.1 the icon is halfway between start and target.
        Vector3 _start = transform.localPosition;
        for (float _time = 0f; _time < 0.2f; _time += Time.deltaTime) {
            transform.localPosition = Vector3.Lerp(_start, _position, _time / 0.2f);
            yield return null;
        }
        // The loop exits before _time / 0.2 reaches 1 (the last frame may end at 0.19), so the
        // final position is set exactly here.
        transform.localPosition = _position;
    }
}

//! Character picture and type
public class IconChar : MonoBehaviour
{
    public GameObject _objectChar;
    public UISprite _spriteCharType;

    string _charTypeSpriteName = "iconbg_kingdom";     //! plus the type; 0 is an empty slot

    void SetCharPath(string _path)
    {
        _objectChar.SetActive(true);
        _objectChar.SendMessage("ChangeSpriteByPath", _path);
    }

    /// <summary>
    /// Appends the number to the base sprite name; type 2 selects "iconbg_kingdom2", which must
    /// exist in _spriteCharType's atlas.
    /// </summary>
    void SetCharType(int _charType)
    {
        SetCharTypeByString(_charTypeSpriteName + _charType);
    }

    /// <summary>
    /// Takes a full sprite name, for callers that need a type background not built from the prefix.
    /// </summary>
    void SetCharTypeByString(string _spriteName)
    {
        _spriteCharType.gameObject.SetActive(true);
        _spriteCharType.spriteName = _spriteName;
    }

    void DisableCharTypeIcon()
    {
        _spriteCharType.gameObject.SetActive(false);
    }

    //! the red side's picture faces the other way
    void SetCharRotate(bool _rotate)
    {
        // A 180-degree yaw mirrors the flat picture horizontally. False sets identity, so repeated
        // calls do not stack rotations.
        _objectChar.transform.localRotation = _rotate ? Quaternion.Euler(0f, 180f, 0f) : Quaternion.identity;
    }

    void SetEmptyChar()
    {
        _objectChar.SetActive(false);
    }
}

//! Character's deck cost
public class IconCost : MonoBehaviour
{
    public GameObject _objectCost;

    void SetCost(IconCostValue _value)
    {
        _objectCost.SetActive(true);
        // No zero check, so a cost of 0 is shown as "0".
        _objectCost.SendMessage("SetText", _value._cost.ToString());
    }
}

//! Leader frame
public class IconFrame : MonoBehaviour
{
    public GameObject _objectFrame;

    void SetFrame(int _frameCode)
    {
        // The frame is a leader frame item; 0 or an unknown code shows none.
        ResourcesBasic _frameBasic = ResourcesData.GetResourcesBasicByCode(_frameCode);
        _objectFrame.SetActive(_frameBasic != null);
        if (_frameBasic != null) {
            _objectFrame.SendMessage("ChangeSpriteByPath", _frameBasic._imageBigIcon);
        }
    }
}

//! Character level
public class IconLevel : MonoBehaviour
{
    public GameObject _objectLevel;
    public GameObject _objectMaxLevel;

    void SetLevelByData(IconLevelData _data)
    {
        _objectLevel.SetActive(true);
        // The level text is the local text with code 1121 followed directly by the number. For
        // level 15, that is that text plus "15".
        _objectLevel.SendMessage("SetText", LocalTextData.GetLocalText(1121) + _data._level);
        // Uses >= so the max mark also appears if the level somehow exceeds the max. For example,
        // 60/60 shows the mark and 59/60 does not.
        _objectMaxLevel.SetActive(_data._level >= _data._maxLevel);
    }

    void DisableLevel()
    {
        _objectLevel.SetActive(false);
        _objectMaxLevel.SetActive(false);
    }
}

//! Character's runes
public class IconRune : MonoBehaviour
{
    /// <summary>
    /// SetRuneSlot walks this array by index, so its length must not exceed the number of codes
    /// passed in; every shown caller passes two.
    /// </summary>
    public GameObject[] _objectRuneArray;      //! rune slots 1 and 2

    void SetRune(CharInvenBasic _invenBasic)
    {
        // The character's inventory entry supplies both slot codes.
        SetRuneSlot(_invenBasic.GetSlot1(), _invenBasic.GetSlot2());
    }

    void SetRuneBySimpleBattleData(SimpleBattleData _data)
    {
        SetRuneSlot(_data._slot1, _data._slot2);
    }

    void SetBattleCharRune(BattleCharData _data)
    {
        SetRuneSlot(_data.GetSlot1(), _data.GetSlot2());
    }

    void SetInActiveRune()
    {
        // Passes code 0 for both slots; each slot hides when the equipment lookup returns null for
        // that code.
        SetRuneSlot(0, 0);
    }

    /// <summary>
    /// params lets the two-argument callers pass the codes directly. _equipCodes[i] is read for
    /// every element of _objectRuneArray, so fewer codes than slots throws
    /// IndexOutOfRangeException.
    /// </summary>
    void SetRuneSlot(params int[] _equipCodes)
    {
        // Each slot shows its rune's image, and an empty slot nothing.
        for (int i = 0; i < _objectRuneArray.Length; i++) {
            EquipmentBasic _equipBasic = EquipmentInfoData.GetEquipmentByCode(_equipCodes[i]);
            _objectRuneArray[i].SetActive(_equipBasic != null);
            if (_equipBasic != null) {
                // The rune image comes from the equipment's main data, not from the equipment
                // entry itself.
                _objectRuneArray[i].SendMessage("ChangeSpriteByPath", _equipBasic._mainBasic._imageName);
            }
        }
    }
}

//! 인물 갯수 만료 시간표시
public class IconSecondInActive : MonoBehaviour
{
    public UILabel _labelCount;

    /// <summary>
    /// Stops the countdown when the component is disabled, so a later ReserveInActive starts from a
    /// clean state.
    /// </summary>
    void OnDisable()
    {
        base.StopAllCoroutines();
    }

    void ReserveInActive(float _seconds)
    {
        // Stops any earlier countdown first so that two coroutines never decrement the same label.
        base.StopAllCoroutines();
        base.StartCoroutine("InActiveProcess", _seconds);
    }

    void ReserveClear()
    {
        base.StopAllCoroutines();
        // The label is optional; without it the countdown still runs and only the final
        // deactivation is visible.
        if (_labelCount != null) {
            _labelCount.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the whole seconds, then drops by one after each one-second wait while the value is
    /// still non-negative. For 3 seconds the label reads 3, 2, 1, 0, and the object hides after the
    /// fourth wait, in the same frame the value passes below zero.
    /// </summary>
    IEnumerator InActiveProcess(float _seconds)
    {
        if (_labelCount != null) {
            _labelCount.gameObject.SetActive(true);
            _labelCount.text = ((int)_seconds).ToString();
        }
        while (_seconds >= 0f) {
            yield return new WaitForSeconds(1f);
            if (_labelCount != null) {
                _labelCount.text = ((int)(_seconds -= 1f)).ToString();
            }
        }
        // Deactivates the whole object, which also ends this coroutine.
        this.gameObject.SetActive(false);
    }
}

//! 점령지/전초기지 - 용병정보표시
public class IconSequence : MonoBehaviour
{
    public GameObject _objectSequenceLabel;
    void SetSequence(int _seq)
    {
        _objectSequenceLabel.SetActive(true);
        // Only sequence 1 uses the first-turn sprite; any other number, including 0, uses the
        // second.
        if (_seq == 1) {
            _objectSequenceLabel.SendMessage("ChangeSpriteByName", "icon_turn1");
        }
        else {
            _objectSequenceLabel.SendMessage("ChangeSpriteByName", "icon_turn2");
        }
        _objectSequenceLabel.SendMessage("SetText", _seq.ToString());
    }

    void DisableSequence()
    {
        _objectSequenceLabel.SetActive(false);
    }
}

//! 필요재료 표시
public class IconSetResource : MonoBehaviour
{
    public GameObject _objectDisable;
    public GameObject _objectImpossible;

    void SetDisable(bool _active)
    {
        // Unity's object-to-bool check lets a prefab leave either mark unassigned.
        if (_objectDisable) {
            _objectDisable.SetActive(_active);
        }
    }

    void SetUsable(bool _active)
    {
        if (_objectImpossible) {
            // Inverted on purpose: usable true hides the impossible mark, and false shows it.
            _objectImpossible.SetActive(!_active);
        }
    }
}

//! 용병레벨 표시
public class IconSkillLevel : MonoBehaviour
{
    public GameObject _objectSkillLevel;
    void SetSkillLevel(int _skillLevel)
    {
        // A positive level shows with a plus sign, so 3 reads "+3"; 0 or a negative level hides
        // the label.
        if (_skillLevel > 0) {
            _objectSkillLevel.SetActive(true);
            _objectSkillLevel.SendMessage("SetText", string.Format("+{0}", _skillLevel));
        }
        else {
            _objectSkillLevel.SetActive(false);
        }
    }
}

//! 소울아이템 상태
public class IconSoulItemState : MonoBehaviour
{
    public GameObject _objectNewEffect;
    /// <summary>
    /// Kept so that ClickByNewStateCheck can clear the new state of the same item later.
    /// </summary>
    SoulItemInvenBasic _soulItemInvenBasic;

    void SetSoulIteInvenBasic(SoulItemInvenBasic _invenBasic)
    {
        _soulItemInvenBasic = _invenBasic;
        // Hidden first so that any state other than 1 leaves the effect off.
        _objectNewEffect.SetActive(false);

        if (_soulItemInvenBasic.GetState() == 1) {
            _objectNewEffect.SetActive(true);
        }

    }

    /// <summary>
    /// Clears state 1 in the manager, then runs the setter again, which re-reads GetState from the
    /// held item and redraws the effect.
    /// </summary>
    public void ClickByNewStateCheck()
    {
        if (_soulItemInvenBasic == null) {
            return;
        }

        if (_soulItemInvenBasic.GetState() == 1) {
            SoulItemInvenManager.SetInvenState(_soulItemInvenBasic.GetIndex(), 0);
            SetSoulIteInvenBasic(_soulItemInvenBasic);
        }
    }
}

//! 스테이지 보스표시
public class IconStageBoss : MonoBehaviour
{
    public GameObject _objectBossLine;
    void SetBossStage(bool _isBoss)
    {
        // The boss line is optional on the prefab; without it the call does nothing.
        if (_objectBossLine == null) {
            return;
        }

        _objectBossLine.SetActive(_isBoss);
    }
}

//! 용병 성 표시
public class IconStar : MonoBehaviour
{
    public UISprite _spriteStar;
    public UISprite _spriteLine;
    /// <summary>
    /// Cached by Init from the two sprites so later calls avoid repeated gameObject lookups.
    /// </summary>
    GameObject _objectStar;
    GameObject _objectLine;
    public string _normalLine;
    public string _goldLine;
    public string _awakeLine;

    string _defaultAtlas = "GUI1";           //! 기본 아틀라스
    string _iconStarSilver = "icon_star_silver";
    string _iconStarGold = "icon_star_gold";
    string _iconStarViolet = "icon_star_violet";

    /// <summary>
    /// Runs its body only once, because _objectStar stays non-null afterwards; both SetStar and
    /// DisableStar call it, so either may come first.
    /// </summary>
    void Init()
    {
        if (_objectStar != null) {
            return;
        }

        _objectStar = _spriteStar.gameObject;
        _objectLine = _spriteLine.gameObject;
    }

    void SetStar(CharBasic _charBasic)
    {
        Init();
        _objectStar.SetActive(true);
        _objectLine.SetActive(true);

        // The line sprite names in _normalLine, _goldLine and _awakeLine are looked up in this
        // atlas.
        _spriteLine.atlas = nguiSpriteManager.GetAtlas(_defaultAtlas);
        string _starPrefix = string.Empty;
        // The grow type chooses both the star colour and the line sprite: Awake gives violet,
        // Evolution and DoubleEvolution give gold, and every other type gives silver.
        if (_charBasic._growType == (int)eCharGrowType.Awake) {
            _starPrefix = _iconStarViolet;
            _spriteLine.spriteName = _awakeLine;
        }
        else if(_charBasic._growType == (int)eCharGrowType.Evolution
                || _charBasic._growType == (int)eCharGrowType.DoubleEvolution) {
            _starPrefix = _iconStarGold;
            _spriteLine.spriteName = _goldLine;
        }
        else {
            _starPrefix = _iconStarSilver;
            _spriteLine.spriteName = _normalLine;
        }

        // The star count is appended to the colour prefix, so a gold five-star character uses
        // "icon_star_gold5".
        string _starName = _starPrefix + _charBasic._star;
        _spriteStar.spriteName = _starName;
        // Resizes the sprite to the chosen image's native size.
        _spriteStar.MakePixelPerfect();
    }

    void DisableStar()
    {
        Init();
        _objectStar.SetActive(false);
        _objectLine.SetActive(false);
    }
}


//! 용병레벨업 결과용 별 이펙트처리
public class IconStarPointEff : MonoBehaviour
{
    public GameObject _starObj;
    public int[] _list;

    /// <summary>
    /// Places the star at the x value stored in _list for index _nextStar, keeping its y and z.
    /// With _list {-40, 0, 40} and _nextStar 2, x becomes 40. A _nextStar outside the list shows
    /// the star without moving it.
    /// </summary>
    public void SetPointEff(int _nextStar)
    {
        _starObj.SetActive(true);
        Transform stTf = null;
        for (int i = 0; i < _list.Length; i++) {
            if (i == _nextStar) {
                stTf = _starObj.gameObject.transform;
                stTf.localPosition = new Vector3(_list[i], stTf.localPosition.y, stTf.localPosition.z);
            }
        }
    }
}

//! 일반 인벤 표시상태
public class IconState : MonoBehaviour
{
    public GameObject _objectIssue;
    public GameObject _objectNewEffect;
    public GameObject _objectLeaderChar;    //! 리더용병

    public GameObject _objectLock;          //! 인벤토리용 잠금표시
    public GameObject _objectFavorite;      //! 인벤토리용 즐겨찾기

    public GameObject _objectLockDisplay;   //! 팀구성 획득용병 잠금표시
    public GameObject _objectFavoriteDisplay;   //! 팀구성 획득용병 즐겨찾기

    CharInvenBasic _charInvenBasic;
    /// <summary>
    /// Used by SetIssueActive only when no character entry is held.
    /// </summary>
    uint _combinationBasicIndex;
    /// <summary>
    /// Selects which lock and favourite objects SetManagementState shows; set it with
    /// SetInvenManagementType before that call.
    /// </summary>
    int _managementType;

    void SetInvenManagementType(int _managementType)
    {
        this._managementType = _managementType;
    }

    /// <summary>
    /// Hides the issue and leader marks first, then shows the new badge and the leader mark or lock
    /// from the character's current flags.
    /// </summary>
    void SetCharInvenBasic(CharInvenBasic _invenBasic)
    {
        _charInvenBasic = _invenBasic;

        //! 이슈,리더캐릭터는 일단 비활성화
        if (_objectIssue) {
            _objectIssue.SetActive(false);
        }

        if (_objectLeaderChar) {
            _objectLeaderChar.SetActive(false);
        }

        if (_objectNewEffect) {
            _objectNewEffect.SetActive(_charInvenBasic.IsNew());
        }

        //! 리더체크
        uint _leaderCharIndex = UserDataManager.UserData.GetLeaderChar();
        // The leader is matched by inventory index. A leader shows the leader mark and always
        // hides the lock, whatever IsLock returns.
        if (_leaderCharIndex == _charInvenBasic.GetIndex()) {
            if (_objectLeaderChar != null && !_objectLeaderChar.activeSelf) {
                _objectLeaderChar.SetActive(true);
            }

            //! 리더에 등록된 용병은 잠금이 비활성화로 보이도록 그냥 비활성화로 변경
            ActiveLock(false);
        }
        else {
            ActiveLock(_charInvenBasic.IsLock());
        }
    }

    //! 용병 인벤 화면에서 잠금/즐겨찾기 상태표시
    void SetManagementState()
    {
        switch (_managementType)
        {
            case 0:     //! Manage 
            case 1:     //! Select Char
            case 2:     //! Enforcement Char
                _objectLock.SetActive(_charInvenBasic.IsLock());
                _objectFavorite.SetActive(_charInvenBasic.IsFavorite());
                _objectLockDisplay.SetActive(false);
                _objectFavoriteDisplay.SetActive(false);
                break;

            case 3:     //! Combination
                _objectLock.SetActive(false);
                _objectFavoriteDisplay.SetActive(false);

                _objectFavorite.SetActive(_charInvenBasic.IsFavorite());
                _objectLockDisplay.SetActive(_charInvenBasic.IsLock());
                break;

            case 4:     //! Select Change
                _objectFavorite.SetActive(false);
                _objectLockDisplay.SetActive(false);

                _objectLock.SetActive(_charInvenBasic.IsLock());
                _objectFavoriteDisplay.SetActive(_charInvenBasic.IsFavorite());
                break;
        }
    }

    /// <summary>
    /// 어드벤처 통신시 인벤토리 갱신및 new 뱃지만 체크하고 싶을때
    /// </summary>
    void SetOnlyNewCheck(CharInvenBasic _invenBasic)
    {
        _charInvenBasic = _invenBasic;

        if (_objectNewEffect) {
            _objectNewEffect.SetActive(_charInvenBasic.IsNew());
        }
    }

    void SetCombinationBasicIndex(uint _index)
    {
        _combinationBasicIndex = _index;
    }

    /// <summary>
    /// With no character entry, a non-zero combination index decides the mark through the
    /// combination check. With a character entry, any one of awake, evolution, skill-up or soul
    /// item being possible turns it on.
    /// </summary>
    void SetIssueActive()
    {
        if(_objectIssue == null) {
            return;
        }

        //! 일단 비활성화
        _objectIssue.SetActive(false);

        if (_charInvenBasic == null) {
            if (_combinationBasicIndex == 0) {
                return;
            }
            else {
                if (CharCombinationData.IsCombinationAbleByIndex(_combinationBasicIndex)) {
                    _objectIssue.SetActive(true);
                }
            }
        }
        else {
            if (_charInvenBasic.IsAbleAwake()) {
                _objectIssue.SetActive(true);
            }
            else if (_charInvenBasic.IsAbleEvolution()) {
                _objectIssue.SetActive(true);
            }
            else if (_charInvenBasic.IsAbleSkillup()) {
                _objectIssue.SetActive(true);
            }
            else if (_charInvenBasic.IsAbleSoulItem()) {
                _objectIssue.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Clears both the badge and the entry's own new flag, so the badge stays off when the entry is
    /// shown again.
    /// </summary>
    public void ClickByNewStateCheck()
    {
        if (_charInvenBasic == null) {
            return;
        }

        if (_charInvenBasic.IsNew()) {
            if (_objectNewEffect) {
                _objectNewEffect.SetActive(false);
            }

            _charInvenBasic.RemoveNew();
        }
    }

    void ActiveIssue(bool _isActive)
    {
        if (_objectIssue) {
            _objectIssue.SetActive(_isActive);
        }
    }

    void ActiveLock(bool _isLock)
    {
        if (_objectLock) {
            _objectLock.SetActive(_isLock);
        }
    }

    void ActiveFavorite(bool _isFavorite)
    {
        if (_objectFavorite) {
            _objectFavorite.SetActive(_isFavorite);
        }
    }

    /// <summary>
    /// Each object is null-checked, so this also works on prefabs that lack some of the marks.
    /// </summary>
    void DisableIconState()
    {
        if (_objectIssue) {
            _objectIssue.SetActive(false);
        }

        if (_objectNewEffect) {
            _objectNewEffect.SetActive(false);
        }

        if (_objectLeaderChar) {
            _objectLeaderChar.SetActive(false);
        }

        if (_objectLock) {
            _objectLock.SetActive(false);
        }

        if (_objectFavorite) {
            _objectFavorite.SetActive(false);
        }

        if (_objectLockDisplay) {
            _objectLockDisplay.SetActive(false);
        }

        if (_objectFavoriteDisplay) {
            _objectFavoriteDisplay.SetActive(false);
        }
    }
}

public class ItemIcon : MonoBehaviour
{

    public GameObject _objectIcon;
    public GameObject _objectIconUnder;
    public GameObject _objectIconUpper;
    public GameObject _objectCount;
    public GameObject _objectNewEffect;
    public UISprite _spriteRandomBoxBack;

    /// <summary>
    /// Every setter resets this to 1; SetItemCount replaces it.
    /// </summary>
    int _invenCount;
    ItemInvenBasic _itemInvenBasic;

    /// <summary>
    /// Category 0 shows a random box on its coloured background, and category 1 shows a resource
    /// with optional under and upper layers. Any other category leaves the images as they were. The
    /// count is hidden in every case until SetItemCount runs.
    /// </summary>
    void SetItemInvenBasic(ItemInvenBasic _basic)
    {
        _invenCount = 1;
        _itemInvenBasic = _basic;

        //! 카테고리별 처리
        if (_itemInvenBasic.GetCategory() == 0) {
            //! CashBox
            RandomBoxBasic _randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_itemInvenBasic.GetCode());
            _objectIcon.SendMessage("ChangeSpriteByPath", _randomBoxBasic._imageObjectExtend);
            // Box images are drawn at 80% scale; the resource branch and SetResourcesInvenBasic
            // restore 1.0.
            _objectIcon.transform.localScale = new Vector3(0.8f, 0.8f);
            _spriteRandomBoxBack.gameObject.SetActive(true);
            // The background colour is parsed from the box data's colour string.
            _spriteRandomBoxBack.color = GameUtil.GetStringByColor(_randomBoxBasic._backgroundColor);
            _objectNewEffect.SetActive(false);
            _objectIconUnder.SetActive(false);
            _objectIconUpper.SetActive(false);
        }
        else if(_itemInvenBasic.GetCategory() == 1) {
            //! Resource
            _spriteRandomBoxBack.gameObject.SetActive(false);
            if (_itemInvenBasic.GetState() == 1) {
                _objectNewEffect.SetActive(false);
            }
            else {
                _objectNewEffect.SetActive(false);
            }

            ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_itemInvenBasic.GetCode());
            _objectIcon.SendMessage("ChangeSpriteByPath", _resourcesBasic._imageBigIcon);
            _objectIcon.transform.localScale = new Vector3(1.0f, 1.0f);
            // An empty path or the word "none" means the resource has no under layer.
            if (string.IsNullOrEmpty(_resourcesBasic._imageBigIconUnder) || _resourcesBasic._imageBigIconUnder == "none") {
                _objectIconUnder.SetActive(false);
            }
            else {
                _objectIconUnder.SetActive(true);
                _objectIconUnder.SendMessage("ChangeSpriteByPath", _resourcesBasic._imageBigIconUnder);
                _objectIconUnder.transform.localScale = new Vector3(1.0f, 1.0f);
            }

            if (string.IsNullOrEmpty(_resourcesBasic._imageBigIconUpper) || _resourcesBasic._imageBigIconUpper == "none") {
                _objectIconUpper.SetActive(false);
            }
            else {
                _objectIconUpper.SetActive(true);
                _objectIconUpper.SendMessage("ChangeSpriteByPath", _resourcesBasic._imageBigIconUpper);
                _objectIconUpper.transform.localScale = new Vector3(1.0f, 1.0f);
            }
        }

        _objectCount.SetActive(false);
    }

    void SetRandomBoxBasic(RandomBoxBasic _basic)
    {
        _invenCount = 1;
        _objectCount.SetActive(false);
        _objectNewEffect.SetActive(false);
        _objectIconUnder.SetActive(false);
        _objectIconUpper.SetActive(false);
        _objectIcon.SendMessage("ChangeSpriteByPath", _basic._imageObjectExtend);
        _objectIcon.transform.localScale = new Vector3(0.8f, 0.8f);
        _spriteRandomBoxBack.gameObject.SetActive(true);
        _spriteRandomBoxBack.color = GameUtil.GetStringByColor(_basic._backgroundColor);
    }

    /// <summary>
    /// Clearing the inventory item makes SetItemCount show the count unconditionally for a plain
    /// resource.
    /// </summary>
    void SetResourcesInvenBasic(ResourcesBasic _basic)
    {
        _itemInvenBasic = null;

        _objectIcon.SendMessage("ChangeSpriteByPath", _basic._imageBigIcon);
        _objectIcon.transform.localScale = new Vector3(1.0f, 1.0f);
        if (string.IsNullOrEmpty(_basic._imageBigIconUnder) || _basic._imageBigIconUnder == "none") {
            _objectIconUnder.SetActive(false);
        }
        else {
            _objectIconUnder.SetActive(true);
            _objectIconUnder.SendMessage("ChangeSpriteByPath", _basic._imageBigIconUnder);
            _objectIconUnder.transform.localScale = new Vector3(1.0f, 1.0f);
        }

        if (string.IsNullOrEmpty(_basic._imageBigIconUpper) || _basic._imageBigIconUpper == "none") {
            _objectIconUpper.SetActive(false);
        }
        else {
            _objectIconUpper.SetActive(true);
            _objectIconUpper.SendMessage("ChangeSpriteByPath", _basic._imageBigIconUpper);
            _objectIconUpper.transform.localScale = new Vector3(1.0f, 1.0f);
        }

        _objectCount.SetActive(false);
        _objectNewEffect.SetActive(false);
        _spriteRandomBoxBack.gameObject.SetActive(false);
    }

    /// <summary>
    /// Without an inventory item, the count always shows. A box shows it only above 1, so one box
    /// shows nothing and 3 boxes show "3". A resource always shows it. A box count of 1 does not
    /// hide the label here; it stays as the last setter left it.
    /// </summary>
    void SetItemCount(int _count)
    {
        _invenCount = _count;

        if (_itemInvenBasic == null) {
            _objectCount.SetActive(true);
            _objectCount.SendMessage("SetText", _invenCount.ToString());
        }
        else {
            if (_itemInvenBasic.GetCategory() == 0) {
                if (_invenCount > 1) {
                    _objectCount.SetActive(true);
                    _objectCount.SendMessage("SetText", _invenCount.ToString());
                }
            }
            else if (_itemInvenBasic.GetCategory() == 1) {
                _objectCount.SetActive(true);
                _objectCount.SendMessage("SetText", _invenCount.ToString());
            }
        }
    }

    /// <summary>
    /// Boxes ignore the click. A resource in state 1 loses its badge and is set to state 0 in the
    /// manager.
    /// </summary>
    public void OnClickEvent()
    {
        if (_itemInvenBasic != null) {
            if (_itemInvenBasic.GetCategory() == 0) {
                return;
            }
            else if (_itemInvenBasic.GetState() == 1) {
                _objectNewEffect.SetActive(false);
                ItemInvenManager.SetInvenState(_itemInvenBasic.GetIndex(), 0);
            }
        }
    }
}

//! 실패 시 텍스트 깜빡거림
public class LabelFlicker : MonoBehaviour
{
    public UILabel _flickerLabel = null;

    public float _fadeInDuration;
    public float _fadeOutDuration;
    public float _maxAlpha = 0.5f;

    /// <summary>
    /// Each enable runs one fade cycle: first out, then back in to _maxAlpha.
    /// </summary>
    void OnEnable()
    {
        //! ** 주의 OnEnable실행되기전에 이미 objectActive가 false상태일수도 있으니 Start() 안에 호출하지 말것
        SetFlickerAlpha(0.1f);
        // Stopping first keeps a quick disable and re-enable from running two fades on the same
        // label.
        StopAllCoroutines();
        StartCoroutine("FadeOut");
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void SetFlickerAlpha(float _alpha)
    {
        _flickerLabel.alpha = _alpha;
    }

    /// <summary>
    /// Time advances by deltaTime while the game runs. When timeScale is 0, deltaTime is 0, so the
    /// real time between frames is added instead and the fade still plays on a paused screen.
    /// </summary>
    IEnumerator FadeOut()
    {
        float _time = 0.0f;
        float _prevTime = Time.realtimeSinceStartup;     //! timeScale 0 일 때
        while (_time < _fadeOutDuration) {
            if (UnityEngine.Time.timeScale > 0f) {
                _time += UnityEngine.Time.deltaTime;
            }
            else {
                _time += (UnityEngine.Time.realtimeSinceStartup - _prevTime);
                _prevTime = UnityEngine.Time.realtimeSinceStartup;
            }

            // Quarter cosine from _maxAlpha down to 0. With _maxAlpha 0.5, halfway through gives
            // 0.5 × cos(π/4) ≈ 0.354.
            _flickerLabel.alpha = _maxAlpha * UnityEngine.Mathf.Cos(_time / _fadeOutDuration * (UnityEngine.Mathf.PI * 0.5f));
            yield return 0;
        }

        // Starts the fade-in when the fade-out ends; the fade-in does not start another cycle, so
        // the label settles.
        StartCoroutine("FadeIn");
    }


    IEnumerator FadeIn()
    {
        float _time = 0.0f;
        float _prevTime = Time.realtimeSinceStartup;     //! timeScale 0 일 때 사용
        while (_time < _fadeInDuration) {
            if (UnityEngine.Time.timeScale > 0f) {
                _time += UnityEngine.Time.deltaTime;
            }
            else {
                _time += (UnityEngine.Time.realtimeSinceStartup - _prevTime);
                _prevTime = UnityEngine.Time.realtimeSinceStartup;
            }

            // Quarter sine from 0 up to _maxAlpha; halfway gives about 0.354 when _maxAlpha is
            // 0.5.
            _flickerLabel.alpha = _maxAlpha * UnityEngine.Mathf.Sin(_time / _fadeInDuration * (UnityEngine.Mathf.PI * 0.5f));
            yield return 0;
        }

        // The loop ends before the ratio reaches 1, so the final alpha is set exactly.
        SetFlickerAlpha(_maxAlpha);
    }

}

public class RandomBoxIcon : MonoBehaviour
{
    public GameObject _objectIcon;
    public GameObject _objectPriceIcon;
    public UILabel _labelPriceValue;
    public UILabel _labelName;
    public UILabel _labelName2;
    public UILabel _labelHelp;
    public UILabel _labelHelp2;
    public UILabel _labelMileage;
    public GameObject _objectLine;
    public GameObject _objectIconUpper;
    public GameObject _objectIconUnder;
    public GameObject _objectFlashing;
    public GameObject _objectDetailShow;
    public GameObject _objectEvent;
    public GameObject _objectLimitBuy;          //! 구매 제한 갯수 있는 뽑기상자
    public GameObject _objectLimitTerm;
    public GameObject _objectLimitCount;
    public GameObject _objectLimitNextBuy;
    public GameObject _objectLimitBlack;
    public BoxCollider _boxColliderButton;
    /// <summary>
    /// Receives "OnGoodsBuy" on click; SetOwnerWindow must be called before the button can work.
    /// </summary>
    GameObject _ownerWindow;
    /// <summary>
    /// ShopDiscount may replace this with the discounted or next goods, so everything after it
    /// reads the replacement.
    /// </summary>
    GoodsDataBasic _goodsDataBasic;
    public GameObject _objectSaleTime;
    public GameObject _objectNomalBuy;          //! 일반 구매시 레이블
    public GameObject _objectFreeScoutCount;    //! 무료탐색 잔여횟수
    ShopDiscountBasic _shopDiscount;
    /// <summary>
    /// Read by ShopDiscount to choose the goods table, so SetShopType must come before
    /// SetGoodsDataBasic.
    /// </summary>
    int _shopType;

    /// <summary>
    /// Reused for every countdown tick by resetting its length, instead of building new strings
    /// each second.
    /// </summary>
    StringBuilder _sb = new StringBuilder();
    /// <summary>
    /// Text placed before the remaining time; ShopDiscount and IsFreeScout set it before starting
    /// the countdown.
    /// </summary>
    string _frontText = string.Empty;

    void SetOwnerWindow(GameObject _object)
    {
        _ownerWindow = _object;
    }

    void SetShopType(int _type)
    {
        _shopType = _type;
    }

    void SetGoodsDataBasic(GoodsDataBasic _basic)
    {
        // The order matters: ShopDiscount may swap the goods and already calls SetPrice.
        // SetBuyLimit then runs on the swapped goods and may hide the price again.
        _goodsDataBasic = _basic;

        //! 할인정보 체크
        ShopDiscount();

        SetBuyLimit();

        RandomBoxBasic _randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_goodsDataBasic._itemCode);

        //! Event
        if (!string.IsNullOrEmpty(_randomBoxBasic._scoutShopEventTitle) && _randomBoxBasic._scoutShopEventTitle != "none") {
            _objectIconUpper.SetActive(true);
            _objectIconUpper.SendMessage("ChangeSpriteByPath", _randomBoxBasic._scoutShopEventTitle);
        }
        else {
            _objectIconUpper.SetActive(false);
        }

        _objectIconUnder.SendMessage("ChangeSpriteByPath", _randomBoxBasic._imageTitle);
        _objectLine.SendMessage("ChangeSpriteByPath", _randomBoxBasic._imageObject);
        _objectIcon.SendMessage("ChangeSpriteByPath", _randomBoxBasic._imageObjectExtend);
        _objectIcon.SendMessage("MakePixelPerfect");

        // The help string holds the name and description separated by '^'. For "A^B", the name
        // labels get "A" and the help labels get "B". With fewer than two parts, all four labels
        // keep their old text.
        string[] _helpArray = _randomBoxBasic._help.Split('^');
        if (_helpArray.Length >= 2) {
            _labelName.text = _helpArray[0];
            _labelName2.text = _helpArray[0];
            _labelHelp.text = _helpArray[1];
            _labelHelp2.text = _helpArray[1];
        }

        //! Event
        if (_goodsDataBasic._upperTextCode != 0) {
            _objectEvent.SetActive(true);
            _objectEvent.SendMessage("SetText", LocalTextData.GetLocalText(_goodsDataBasic._upperTextCode));
        }
        else {
            _objectEvent.SetActive(false);
        }
    }

    void OnFlashing()
    {
        _objectFlashing.SetActive(true);
    }

    void SetPrice()
    {
        // The two free-scout display types show the detail panel and blank the price. For other
        // goods, an available free scout replaces the price view; otherwise the price is shown.
        if (_goodsDataBasic._displayType != (int)eScoutShopDisplayType.FREESCOUT_USE && _goodsDataBasic._displayType != (int)eScoutShopDisplayType.FREESCOUT_USE_MAXCOUNT_ZERO) {
            if (IsFreeScout()) {
                return;
            }

            _objectDetailShow.SetActive(false);
            _labelPriceValue.gameObject.SetActive(true);
            // "n0" groups thousands in the current culture, so 12000 reads "12,000" in English
            // cultures.
            _labelPriceValue.text = string.Format("{0:n0}", _goodsDataBasic._buyCount);
            _objectPriceIcon.SetActive(true);
            // The currency icon comes from the goods' buy type and code.
            _objectPriceIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(_goodsDataBasic._buyType, _goodsDataBasic._buyCode));
            if (_goodsDataBasic._bonusCount != 0) {
                _labelMileage.text = (_goodsDataBasic._bonusCount).ToString();
            }
            else {
                _labelMileage.text = string.Empty;
            }
        }
        else {
            //! 이벤트 표시
            _objectDetailShow.SetActive(true);
            _objectFreeScoutCount.SetActive(false);
            _objectPriceIcon.SendMessage("EmptySprite");
            _labelPriceValue.text = string.Empty;
        }
    }

    void SetBuyLimit()
    {
        //! 최대 구매제한 횟수 체크
        if (_goodsDataBasic._goodsLimitCount > 0) {
            //! 시간 전체라벨
            var _freeTimeLabel = string.Empty;
            // The range of the limit field chooses among four texts, 424 to 427, each with '@'
            // replaced by the limit count. A field value outside all four ranges leaves the term
            // text empty.
            if (_goodsDataBasic._goodsLimitCountField >= 1 && _goodsDataBasic._goodsLimitCountField <= 40) {
                _freeTimeLabel = LocalTextData.GetLocalText(424).Replace("@", _goodsDataBasic._goodsLimitCount.ToString()); //! 일 무료
            }
            else if (_goodsDataBasic._goodsLimitCountField >= 101 && _goodsDataBasic._goodsLimitCountField <= 140) {
                _freeTimeLabel = LocalTextData.GetLocalText(425).Replace("@", _goodsDataBasic._goodsLimitCount.ToString()); //! 시간 무료
            }
            else if (_goodsDataBasic._goodsLimitCountField >= 1001 && _goodsDataBasic._goodsLimitCountField <= 1040) {
                _freeTimeLabel = LocalTextData.GetLocalText(426).Replace("@", _goodsDataBasic._goodsLimitCount.ToString()); //! 일 이벤트 무료
            }
            else if (_goodsDataBasic._goodsLimitCountField >= 10001 && _goodsDataBasic._goodsLimitCountField <= 10040) {
                _freeTimeLabel = LocalTextData.GetLocalText(427).Replace("@", _goodsDataBasic._goodsLimitCount.ToString()); //! 시간 이벤트 무료
            }

            _objectLimitBuy.SetActive(true);
            _objectLimitTerm.SendMessage("SetText", _freeTimeLabel);
            // Shows the amount bought against the limit, for example "(2/3)".
            _objectLimitCount.SendMessage("SetText", string.Format("({0}/{1})", _goodsDataBasic._goodsRealCount, _goodsDataBasic._goodsLimitCount));

            //! 사용횟수 모두 사용했을시 예외처리
            if (_goodsDataBasic._goodsRealCount >= _goodsDataBasic._goodsLimitCount) {
                //! 버튼 Off
                _boxColliderButton.enabled = false;

                //! 남은 시간 체크
                float _secondsTime = ShopBuyLimitManager.GetLimitDateRemainSeconds(_goodsDataBasic._goodsLimitCountField);
                // Converts the remaining seconds to minutes, hours and days, then shows the
                // largest whole unit. For example, 90000 s gives 1.04 days and so "1" with text
                // 428; 7200 s gives 2 hours with text 429; 1800 s gives 30 minutes with text 431.
                // Under a minute, it shows 0 minutes.
                float _minTime = (_secondsTime / 60f);
                float _hourTime = (_minTime / 60f);
                float _dayTime = (_hourTime / 24f);

                _freeTimeLabel = string.Empty;
                if ((int)_dayTime > 0) {
                    _freeTimeLabel = LocalTextData.GetLocalText(428).Replace("@", ((int)_dayTime).ToString());  //! n일 후 구매가능
                }
                else if ((int)_hourTime > 0) {
                    _freeTimeLabel = LocalTextData.GetLocalText(429).Replace("@", ((int)_hourTime).ToString());   //! n시간 후 구매가능
                }
                else {
                    _freeTimeLabel = LocalTextData.GetLocalText(431).Replace("@", ((int)_minTime).ToString());    //! n분 후 구매가능
                }

                _objectLimitBlack.SetActive(true);
                _objectLimitNextBuy.SetActive(true);
                _objectLimitNextBuy.SendMessage("SetText", _freeTimeLabel);

                //! 비용 주머니 비활성화
                _objectPriceIcon.SetActive(false);
                _labelPriceValue.gameObject.SetActive(false);
            }
            else {
                //! 버튼 On
                _boxColliderButton.enabled = true;

                _objectLimitBlack.SetActive(false);
                _objectLimitNextBuy.SetActive(false);
            }
        }
        else {
            //! 버튼 On
            _boxColliderButton.enabled = true;

            _objectLimitBuy.SetActive(false);
            _objectLimitBlack.SetActive(false);
            _objectLimitNextBuy.SetActive(false);
        }
    }

    public void OnClickBuy()
    {
        if (_goodsDataBasic == null) {
            return;
        }

        // Sends the current goods, which may be a discount replacement, so the owner buys what is
        // displayed.
        _ownerWindow.SendMessage("OnGoodsBuy", _goodsDataBasic);
    }

    //! 상품 할인/이벤트 체크
    void ShopDiscount()
    {
        // Stops any earlier countdown so that only one coroutine writes the sale time label.
        StopCoroutine("ProcessRemainTime");

        _frontText = string.Empty;
        _objectSaleTime.SetActive(false);

        //! 할인정보
        _shopDiscount = ShopDiscountManager.GetShopDiscountCheck(_shopType, _goodsDataBasic);

        int _remainSeconds = 0;
        if (_shopDiscount != null) {
            _remainSeconds = _shopDiscount.GetRemainSeconds();
        }

        //! 할인 중
        if(_remainSeconds > 0) {
            //! 교체된 상품체크 셋팅
            if (_shopType == (int)eShopCategory.Scout) {
                _goodsDataBasic = ShopGoodsData.GetScoutShopGoodsByIndex(_goodsDataBasic._nextGoodsIndex);
            }
            else if (_shopType == (int)eShopCategory.SoulShopGroup) {
                _goodsDataBasic = ShopGoodsData.GetSoulItemShopGoodsByIndex(_goodsDataBasic._nextGoodsIndex);
            }

            _objectSaleTime.SetActive(true);
            _frontText = LocalTextData.GetLocalText(1770);     //! 이벤트 종료까지
            StartCoroutine("ProcessRemainTime", _remainSeconds);
        }
        else if (_shopDiscount != null) {
            if (_shopType == (int)eShopCategory.Scout) {
                _goodsDataBasic = ShopGoodsData.GetScoutShopGoodsByIndex(_shopDiscount._goodsIndex);
            }
            else if (_shopType == (int)eShopCategory.SoulShopGroup) {
                _goodsDataBasic = ShopGoodsData.GetSoulItemShopGoodsByIndex(_shopDiscount._goodsIndex);
            }
        }

        SetPrice();
    }

    bool IsFreeScout()
    {
        // Free scout needs goods that allow it and a daily free count above zero; otherwise the
        // normal buy label shows and SetPrice continues with the price.
        if (_goodsDataBasic._useFreeScout == 0 || UserDataManager.DailyData.GetFreeScoutCount() <= 0) {
            _objectNomalBuy.SetActive(true);
            _objectFreeScoutCount.SetActive(false);
            return false;
        }

        _objectFreeScoutCount.SetActive(true);
        _objectFreeScoutCount.SendMessage("SetText", LocalTextData.GetLocalText(6741) + string.Format(" {0:n0}", UserDataManager.DailyData.GetFreeScoutCount()));     //! 무료탐색 횟수표시
        _objectNomalBuy.SetActive(false);

        _objectSaleTime.SetActive(true);
        _frontText = LocalTextData.GetLocalText(6837);     //! 남은시간
        // Counts down to the end of the current day, shown with the prefix set just above.
        StartCoroutine("ProcessRemainTime", GlobalDateManager.GetTodayRemainSeconds());
        return true;
    }

    /// <summary>
    /// Each tick splits the seconds into hours, minutes and seconds through GameUtil and clamps
    /// negatives to 0. With hours left, it shows hours and minutes; with only minutes, it shows
    /// minutes and seconds plus text 1116; otherwise it shows seconds plus text 1116. At zero it
    /// runs ShopDiscount again, which rebuilds the goods and may start a fresh countdown.
    /// </summary>
    IEnumerator ProcessRemainTime(int _remainSeconds)
    {
        int _hour = 0;
        int _min = 0;
        int _sec = 0;

        while (true) {
            _hour = GameUtil.GetRemainHour(_remainSeconds);
            if (_hour <= 0) {
                _hour = 0;
            }

            _min = GameUtil.GetRemainMin(_remainSeconds);
            if (_min <= 0) {
                _min = 0;
            }

            _sec = GameUtil.GetRemainSec(_remainSeconds);
            if (_sec <= 0) {
                _sec = 0;
            }

            if (_remainSeconds <= 0) {
                ShopDiscount();
                yield break;
            }

            _sb.Length = 0;
            _sb.Append(_frontText);
            if (_hour > 0) {
                _sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10))
                    .Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));
            }
            else if (_min > 0) {
                _sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9))
                    .Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8))
                    .Append(LocalTextData.GetLocalText(1116));
            }
            else {
                _sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8))
                    .Append(LocalTextData.GetLocalText(1116));
            }
            // Sends text only while the label is visible in the hierarchy; the countdown itself
            // keeps running.
            if (_objectSaleTime.activeInHierarchy) {
                _objectSaleTime.SendMessage("SetText", _sb.ToString());
            }

            yield return new WaitForSeconds(1.0f);
            // WaitForSeconds uses scaled game time, so this count can fall behind real time while
            // the game is suspended; OnApplicationPause resynchronises it.
            _remainSeconds--;
        }
    }

    void OnApplicationPause(bool pause)
    {
        // On resume, the discount, goods and countdown are rebuilt from current data, because the
        // coroutine counted only while the application was running.
        if (!pause) {
            ShopDiscount();
        }
    }
}
