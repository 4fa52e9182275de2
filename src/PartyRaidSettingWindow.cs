/*
 * Lets the player pick a party raid search filter and saves it: dungeon, dungeon level, maximum
 * member count, sort order and an open-only toggle. SetWindow loads the stored terms from
 * PartyRaidManager into the selection fields and redraws the widgets. The arrow and toggle
 * handlers each change one field and redraw its widget. OnClickSort writes the fields back through
 * the same PartySearchTerms object before closing. Dungeon and level changes also refresh two
 * reward icons, which Awake builds once and later calls reuse. The sort button is greyed with a
 * per-second countdown while PartyRaidManager.RefreshCoolTime is above zero.
 */
using System.Text;
using System.Collections;
using UnityEngine;

public class PartyRaidSettingWindow : MonoBehaviour {

    //================================================================================
	//  Variable
    //================================================================================
    public GameObject _objectPublicTabContain; // Sort 버튼을 누르면 다시 켜줘야 하기때문에.
    public GameObject _objectDungeonIcon;
    public GameObject _objectDungeonName;
    public GameObject _objectPrivateDisable;
    public GameObject _objectDungeonLevelText;
    public GameObject _objectMemberCountText;
    public GameObject _objectSortButton;
    public GameObject _objectSortButtonText;
    public UISprite _uiSpriteNew;
    public UISprite _uiSpriteProgress;
    /// <summary>
    /// Sprite names swapped between the New and Progress buttons to mark which sort type is
    /// selected.
    /// </summary>
    public string _strOnButtonSpriteName;
    public string _strOffButtonSpriteName;

    public Transform _transformSuccessRewardIcon;
    public Transform _transformFailRewardIcon;
    /// <summary>
    /// Placeholder shown instead of the reward icons when either the dungeon or the level selection
    /// is 0.
    /// </summary>
    public GameObject _objectDummyRewardImage;

    /// <summary>
    /// Item icon instances created in Awake under the success and fail anchors; SetRewardIcon only
    /// feeds them data and toggles their anchors.
    /// </summary>
    private GameObject _objectSuccessRewardIcon;
    private GameObject _objectFailRewardIcon;

    /// <summary>
    /// Highest dungeon selection. It equals the dungeon list count because selection n maps to
    /// array index n - 1 and selection 0 shows text 6530 instead of a dungeon.
    /// </summary>
    private int _limitDungeonCount;
    private int _selectDungeonCount;
    /// <summary>
    /// Levels wrap within 0..3, and 0 shows text 6530 and the dummy reward image.
    /// </summary>
    private int _limitDungeonLevelCount;
    /// <summary>
    /// Member counts wrap within 1..this limit; 1 is shown as text 6530 and saved as 0.
    /// </summary>
    private int _limitMaxMemberCount;
    private int _selectMaxMemberCount;
    /// <summary>
    /// Set by SetWindow and written through by SavePlayerPrefs, so SetWindow has to run before
    /// OnClickSort saves.
    /// </summary>
    private PartySearchTerms _partySearchTerms;
    private PartySortType _selectPartySortType;
    private PartyPrivateType _selectPartyPrivateType;
    /// <summary>
    /// True means open-only: the overlay is shown and the private type is PPT_OPEN_ONLY.
    /// </summary>
    private bool _isPrivateDisable = true;
    private int _selectDungeonLevelCount = 4;
    //================================================================================
    //  Event
    //================================================================================
    public void OnClickSort() {
        // While the cooldown runs, the click only shows message 2200; nothing is saved and the
        // window stays open.
        if (PartyRaidManager.RefreshCoolTime > 0) {
            if (FindObjectManager.instance) {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2200), null, MsgBoxType.MSG_BASE));
            }
            return;
        }

        // Saving comes before the tab container gets SelectWindow, so the stored terms are already
        // updated when it reacts.
        SavePlayerPrefs();
        _objectPublicTabContain.SendMessage("SelectWindow");
        gameObject.SendMessage("OnClose");
    }

    public void OnClickNewSortTypeButton() {
        _selectPartySortType = PartySortType.PST_NEW;
        _uiSpriteNew.spriteName = _strOnButtonSpriteName;
        _uiSpriteProgress.spriteName = _strOffButtonSpriteName;
    }

    public void OnClickProgressSortTypeButton() {
        _selectPartySortType = PartySortType.PST_PROGRESS;
        _uiSpriteNew.spriteName = _strOffButtonSpriteName;
        _uiSpriteProgress.spriteName = _strOnButtonSpriteName;
    }

    public void OnClickPrivate() {
        // Each click flips the flag; false hides the overlay and selects PPT_ALL.
        _isPrivateDisable = !_isPrivateDisable;
        _objectPrivateDisable.SetActive(_isPrivateDisable);

        _selectPartyPrivateType = !_isPrivateDisable ? PartyPrivateType.PPT_ALL : PartyPrivateType.PPT_OPEN_ONLY;
    }

    public void OnClickDungeonMoveLeft() {
        _selectDungeonCount--;
        // Wraps around: with 3 dungeons the selection runs 0, 1, 2, 3, and one step left from 0
        // lands on 3.
        if (_selectDungeonCount < 0) {
            _selectDungeonCount = _limitDungeonCount;
        }
        GameUtil.LogWarning("OnClickDungeonMoveLeft : " + _selectDungeonCount);
        SetDungeonInfo();
    }

    public void OnClickDungeonMoveRight() {
        _selectDungeonCount++;
        // One step right from the limit returns to 0, the text 6530 entry.
        if (_selectDungeonCount > _limitDungeonCount) {
            _selectDungeonCount = 0;
        }
        GameUtil.LogWarning("OnClickDungeonMoveRight : " + _selectDungeonCount);
        SetDungeonInfo();
    }

    public void OnClickDungeonLevelMoveLeft() {
        _selectDungeonLevelCount--;
        // Level range is 0..3: left from 0 goes to 3, and right from 3 goes to 0.
        if (_selectDungeonLevelCount < 0) {
            _selectDungeonLevelCount = _limitDungeonLevelCount;
        }
        GameUtil.LogWarning("OnClickDungeonLevelMoveLeft : " + _selectDungeonLevelCount);
        SetDungeonLevel();
    }

    public void OnClickDungeonLevelMoveRight() {
        _selectDungeonLevelCount++;
        if (_selectDungeonLevelCount > _limitDungeonLevelCount) {
            _selectDungeonLevelCount = 0;
        }
        GameUtil.LogWarning("OnClickDungeonLevelMoveRight : " + _selectDungeonLevelCount);
        SetDungeonLevel();
    }

    public void OnClickMemberCountMoveLeft() {
        _selectMaxMemberCount--;
        // The count range starts at 1, not 0. Left from 1 jumps to the limit, for example to 4
        // with a limit of 4.
        if (_selectMaxMemberCount < 1) {
            _selectMaxMemberCount = _limitMaxMemberCount;
        }
        GameUtil.LogWarning("OnClickMemberCountMoveLeft : " + _selectMaxMemberCount);
        SetMemberCountText();
    }

    public void OnClickMemberCountMoveRight() {
        _selectMaxMemberCount++;
        if (_selectMaxMemberCount > _limitMaxMemberCount) {
            _selectMaxMemberCount = 1;
        }
        GameUtil.LogWarning("OnClickMemberCountMoveRight : " + _selectMaxMemberCount);
        SetMemberCountText();
    }
    //================================================================================
    //  Function
    //================================================================================
    private void SetDungeonInfo() {
        // Selections are one-based against the dungeon array: selection 2 reads index 1, and
        // selection 0 asks for index -1. A null result shows text 6530 and the all-dungeon icon
        // path.
        PartyRaidBattleBasic partyRaidBattleBasic = PartyRaidData.GetPartyRaidBattleBasicByArray(_selectDungeonCount - 1);
        if (partyRaidBattleBasic != null) {
            _objectDungeonName.SendMessage("SetText", partyRaidBattleBasic._dungeonNameText);
            _objectDungeonIcon.SendMessage("ChangeSpriteByPath", partyRaidBattleBasic._dungeonIconPath);
        }
        else {
            _objectDungeonName.SendMessage("SetText", LocalTextData.GetLocalText(6530));
            _objectDungeonIcon.SendMessage("ChangeSpriteByPath", PartyRaidData.Data._allDungeonIconPath);
        }

        SetRewardIcon();
    }

    private void SetDungeonLevel() {
        // Levels 1..3 are turned into a text code by PartyRaidData; level 0 shows text 6530.
        if (_selectDungeonLevelCount > 0) {
            _objectDungeonLevelText.SendMessage("SetText", LocalTextData.GetLocalText(PartyRaidData.GetDungeonLevelTextCode(_selectDungeonLevelCount)));
        }
        else {
            _objectDungeonLevelText.SendMessage("SetText", LocalTextData.GetLocalText(6530));
        }

        SetRewardIcon();
    }

    private void SetMemberCountText() {
        // Counts below 2 show text 6530. Otherwise "@" in text 6517 is replaced by the count, so 4
        // puts "4" in its place.
        if (_selectMaxMemberCount >= 2) {
            _objectMemberCountText.SendMessage("SetText", LocalTextData.GetLocalText(6517).Replace("@", _selectMaxMemberCount.ToString()));
        }
        else {
            _objectMemberCountText.SendMessage("SetText", LocalTextData.GetLocalText(6530));
        }
    }

    /// <summary>
    /// Fixes the selector ranges from the loaded data before any handler runs, then builds the two
    /// reward icons.
    /// </summary>
    private void Awake() {
        _limitDungeonCount = PartyRaidData.Data._itemList.Count;
        _limitDungeonLevelCount = 3;
        _limitMaxMemberCount = PartyRaidData.GetMaxMemberCount();

        Transform cachedTransform = null;
        // The ItemIcon prefab is instantiated at the origin and then reparented. Unit local scale
        // and zero local position then sit it on its anchor.
        _objectSuccessRewardIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        cachedTransform = _objectSuccessRewardIcon.transform;
        cachedTransform.parent = _transformSuccessRewardIcon;
        cachedTransform.localScale = Vector3.one;
        cachedTransform.localPosition = Vector3.zero;

        _objectFailRewardIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        cachedTransform = _objectFailRewardIcon.transform;
        cachedTransform.parent = _transformFailRewardIcon;
        cachedTransform.localScale = Vector3.one;
        cachedTransform.localPosition = Vector3.zero;
    }

    private void OnDisable() {
        // The countdown stops when the window is disabled, and the sort button keeps its look
        // until SetSortButton runs again.
        StopCoroutine("ProcessRefreshCoolTime");
    }

    private void SetWindow() {
        // Copies the stored terms into the selection fields and redraws the widgets from them.
        _partySearchTerms = PartyRaidManager.GetPartySearchTerms();

        _selectDungeonCount = _partySearchTerms._dungeonArrayIndex;
        _selectDungeonLevelCount = (int)_partySearchTerms._dungeonLevel;
        // A stored count of 0, which SavePlayerPrefs writes for any count under 2, becomes 1 so
        // the selector starts on the text 6530 entry.
        _selectMaxMemberCount = _partySearchTerms._maxMemberCount == 0 ? 1 : _partySearchTerms._maxMemberCount;
        _selectPartySortType = _partySearchTerms._sortType;
        _selectPartyPrivateType = _partySearchTerms._privateType;

        // The flag, overlay and button sprites are set directly here because the click handlers
        // that otherwise keep them in step have not run.
        _isPrivateDisable = _selectPartyPrivateType == PartyPrivateType.PPT_OPEN_ONLY;
        _objectPrivateDisable.SetActive(_selectPartyPrivateType == PartyPrivateType.PPT_OPEN_ONLY);
        _uiSpriteNew.spriteName = _selectPartySortType == PartySortType.PST_NEW ? _strOnButtonSpriteName : _strOffButtonSpriteName;
        _uiSpriteProgress.spriteName = _selectPartySortType != PartySortType.PST_NEW ? _strOnButtonSpriteName : _strOffButtonSpriteName;

        SetDungeonInfo();
        SetDungeonLevel();
        SetMemberCountText();
        SetSortButton();
        SetRewardIcon();
    }

    private void SavePlayerPrefs() {
        // Counts under 2 are saved as 0, and SetWindow maps 0 back to 1, so both values load to
        // the same state.
        int memberCount = _selectMaxMemberCount >= 2 ? _selectMaxMemberCount : 0;

        // The level is cast to PartyDungeonLevel here and cast back to int in SetWindow, so it
        // round-trips as the same number.
        _partySearchTerms.SavePlayerPrefs(memberCount, _selectDungeonCount, _selectPartySortType, _selectPartyPrivateType, (PartyDungeonLevel)_selectDungeonLevelCount);
    }

    private void SetSortButton() {
        // Reads the live cooldown. The coroutine is stopped by name before it is started, so one
        // countdown at a time updates the label.
        if (PartyRaidManager.RefreshCoolTime > 0) {
            _objectSortButton.SendMessage("SetWidgetColor", false);
            StopCoroutine("ProcessRefreshCoolTime");
            StartCoroutine("ProcessRefreshCoolTime", PartyRaidManager.RefreshCoolTime);
        }
        else {
            _objectSortButton.SendMessage("SetWidgetColor", true);
            _objectSortButtonText.SendMessage("SetText", LocalTextData.GetLocalText(6518));
        }
    }

    /// <summary>
    /// Counts down from the value passed at start, not from the live cooldown. With 3, the label
    /// shows 3, then 2, then 1, each followed by text 8, one second apart, and then the button is
    /// re-enabled with text 6518.
    /// </summary>
    private IEnumerator ProcessRefreshCoolTime(int _seconds) {
        StringBuilder _sb = new StringBuilder();
        while (_seconds > 0) {
            // Resetting Length reuses the builder for each label.
            _sb.Length = 0;
            _sb.Append(_seconds.ToString()).Append(LocalTextData.GetLocalText(8));
            _objectSortButtonText.SendMessage("SetText", _sb.ToString());
            yield return new WaitForSeconds(1.0f);
            _seconds--;
        }
        _objectSortButton.SendMessage("SetWidgetColor", true);
        _objectSortButtonText.SendMessage("SetText", LocalTextData.GetLocalText(6518));
    }

    private void SetRewardIcon() {
        // Everything starts hidden so each path below only switches on what it shows; if the
        // dungeon or level data is missing, all three stay hidden.
        _transformFailRewardIcon.gameObject.SetActive(false);
        _transformSuccessRewardIcon.gameObject.SetActive(false);
        _objectDummyRewardImage.SetActive(false);

        // No single dungeon level is chosen, so only the placeholder is shown.
        if (_selectDungeonCount == 0 || _selectDungeonLevelCount == 0) {
            _objectDummyRewardImage.SetActive(true);
            return;
        }

        PartyRaidBattleBasic partyRaidBattleBasic = PartyRaidData.GetPartyRaidBattleBasicByArray(_selectDungeonCount - 1);
        if (partyRaidBattleBasic == null) return;

        PartyRaidBattleLevelBasic partyRaidBattleLevelBasic = partyRaidBattleBasic.GetPartyRaidBattleLevelBasic(_selectDungeonLevelCount);
        if (partyRaidBattleLevelBasic == null) return;

        // success
        RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(partyRaidBattleLevelBasic._successRandomBoxCode);
        if (randomBoxBasic == null) {
            _transformSuccessRewardIcon.gameObject.SetActive(false);
        }
        else {
            _transformSuccessRewardIcon.gameObject.SetActive(true);
            // The icon gets this window as its event target and the box index, which
            // OnSelectTrigger later receives.
            _objectSuccessRewardIcon.SendMessage("SetRandomBoxBasic", randomBoxBasic);
            _objectSuccessRewardIcon.SendMessage("SetEventTrigger", gameObject);
            _objectSuccessRewardIcon.SendMessage("SetUniqueIndex", (uint)randomBoxBasic._index);
        }

        // fail
        randomBoxBasic = RandomBoxData.GetRandomBoxBasic(partyRaidBattleLevelBasic._failRandomBoxCode);
        if (randomBoxBasic == null) {
            _transformFailRewardIcon.gameObject.SetActive(false);
        }
        else {
            _transformFailRewardIcon.gameObject.SetActive(true);
            _objectFailRewardIcon.SendMessage("SetRandomBoxBasic", randomBoxBasic);
            _objectFailRewardIcon.SendMessage("SetEventTrigger", gameObject);
            _objectFailRewardIcon.SendMessage("SetUniqueIndex", (uint)randomBoxBasic._index);
        }
    }

    /// <summary>
    /// Opens a random-box viewer when the received index equals the success or fail box code of the
    /// selected dungeon level; any other index, or missing data, does nothing.
    /// </summary>
    private void OnSelectTrigger(uint _index) {
        if (FindObjectManager.instance) {
            // Looks the level up again from the current selections, as SetRewardIcon does, rather
            // than keeping a reference.
            PartyRaidBattleBasic partyRaidBattleBasic = PartyRaidData.GetPartyRaidBattleBasicByArray(_selectDungeonCount - 1);
            if (partyRaidBattleBasic == null) return;

            PartyRaidBattleLevelBasic partyRaidBattleLevelBasic = partyRaidBattleBasic.GetPartyRaidBattleLevelBasic(_selectDungeonLevelCount);
            if (partyRaidBattleLevelBasic == null) return;

            if (_index == partyRaidBattleLevelBasic._successRandomBoxCode || _index == partyRaidBattleLevelBasic._failRandomBoxCode) {
                FindObjectManager.instance.SetViewer(new ViewerCardInfo((int)ViewerType.VT_RANDOM_BOX_BASIC, (int)_index, 1, 0u, 0u,
                                                                        null, null, "OnCompleteClose",
                                                                        false));
            }
        }
    }
    //================================================================================
}
