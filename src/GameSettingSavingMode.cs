/*
 * Drives the saving-mode settings panel. SelectWindow fills the idle-time option buttons from
 * IdleModeBasic, hands this object to the auto-time and saving-mode toggles as their event
 * trigger, and shows the chosen illustration, theme and block state. SelectButtonType flips one
 * setting and refreshes only the controls it affects. The illustration and theme pickers are
 * instantiated once under the "Modals" object and reused. The selected idle time index is saved
 * whenever the component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSettingSavingMode : MonoBehaviour {

    public List<GameObject> _IdleTimeLabelList; // 선택 버튼 라벨 리스트.

    public GameObject _objectIllustrationWindow;
    public GameObject _illustSelectWindow;
    public GameObject _themeSelectWindow;

    public GameObject _objectAutoTime;
    public GameObject _objectSavingMode;

    public GameObject _objectIllustIcon;
    public GameObject _objectThemeIcon;
    public GameObject _objectBlock;

    public GameObject _objectGameSettingWindow;


    public UILabel _labelThemeName;
    public string _strThemeBackSprte = "GUI1*bg_package1";// 설정찝 테마 배경.

    private CharBasic _idleModeIllustCharBasic;
    private CharDesignBasic _idleModeIllustDesignBasic;
    private IdleModeData idlemodedata; // 아이들모드 기본 데이터 UI 표현하는데 2차적으로 필요.
    void OnDisable()
    {
        UnSelectWindow();
    }

    /// <summary>
    /// Has no caller in this class, so it is reached by name, for example through SendMessage.
    /// </summary>
    void SelectWindow() // this window open.
    {
        SetButtonState();
    }
    
    void UnSelectWindow()
    {
        UserDataManager.UserData.SaveIdleModeTimeIndex();
    }

    private void SetButtonState()
    {
        List<IdleTimeDataBasic> timedatalist = IdleModeBasic.GetIdleTimeDataBasicList();
        // The loop is bounded by the label list, so the time data list must hold at least as many
        // entries; a null entry leaves its button untouched.
        for (int i = 0, max = _IdleTimeLabelList.Count; i < max; ++i)// 아이들모드 문구 리스트.
        {
            if (timedatalist[i] == null)
                continue;
            _IdleTimeLabelList[i].SendMessage("SetButtonName", timedatalist[i]._idleModeAutoText);
            _IdleTimeLabelList[i].SendMessage("SetButtonNumber", i);
            // Passes true, disabling the time choices, whenever automatic idle mode is off; each
            // button also gets its own number and the selected index.
            _IdleTimeLabelList[i].SendMessage("SetButtonDisableOnOf", !GameSettingManager.GameSettingData.IsGameSettingStateByType(GameSettingType.GST_AUTO_IDLEMODE));
            _IdleTimeLabelList[i].SendMessage("SetButton", UserDataManager.UserData.GetIdleModeSelectTimeIndex());
        }
        _objectAutoTime.SendMessage("SetEventTrigger", gameObject); 
        _objectAutoTime.SendMessage("SetGameSettingButton");// on, off 버튼.
        _objectSavingMode.SendMessage("SetEventTrigger", gameObject);
        _objectSavingMode.SendMessage("SetGameSettingButton");// 절전모드 버튼.
        // Must be loaded before the two icon setters below, which both read it.
        idlemodedata = IdleModeBasic.GetIdleModeDataBasicList();
        SetIllustSelectIcon();// 일러스트.
        SetThemeSelectIcon();// 테마.
        SetOnOffButtonState();// on off
    }

    private void SetThemeSelectIcon()
    {
        IdleModeDataBasic colorbasic = IdleModeBasic.GetIdleModeDataColorByIndex(UserDataManager.UserData.GetIdleModeTheme());
        // A background color of "none" marks the random theme, shown as the random mark sprite in
        // white with no text. Any other theme tints the shared background sprite and shows the
        // theme time text in that theme's font color.
        if(colorbasic._colorBackGround == "none")
        {
            _objectThemeIcon.SendMessage("ChangeSpriteByPath", IdleModeBasic.GetIdleModeDataBasicList()._idleModeRandomMark);
            _objectThemeIcon.SendMessage("SetSpriteColor", Color.white);
            _objectThemeIcon.SendMessage("SetText", string.Empty);
        }
        else
        {
            _objectThemeIcon.SendMessage("ChangeSpriteByPath", _strThemeBackSprte);
            _objectThemeIcon.SendMessage("SetSpriteColor", colorbasic._backColor);
            _objectThemeIcon.SendMessage("SetText", idlemodedata._idleModeBgthemeTime);
            _objectThemeIcon.SendMessage("SetTextColor", colorbasic._fontColor);// 글자
        }
        _labelThemeName.text = colorbasic._themeName;
    }

    private void SetIllustSelectIcon()
    {
        var icon = UserDataManager.UserData.GetIdleModeIllustIcon();
        var iconName = UserDataManager.UserData.GetIdleModeIllustIconName();
        // With no saved illustration, the default character group's icon and name are used and
        // saved, so later calls find a stored value.
        if (string.IsNullOrEmpty(icon))// Default Illust Create.
        {
        icon = CharGroupData.GetCharGroupByDefaultChar()._illustItemIcon;
        iconName = CharGroupData.GetCharGroupByDefaultChar()._npcName;
            UserDataManager.UserData.SaveIdleModeIllust(CharGroupData.GetCharGroupByDefaultChar()._npcPrefeb, icon, iconName);
        }

        // The none and random marks are sprite paths rather than characters, so their name is
        // replaced by local text 1793 or 623.
        if (icon == idlemodedata._idleModeNoneMark)//none option.
        {
            iconName = LocalTextData.GetLocalText(1793);
        }
        else if (icon == idlemodedata._idleModeRandomMark)//random option.
        {
            iconName = LocalTextData.GetLocalText(623);
        }
        _objectIllustIcon.SendMessage("ChangeSpriteByPath", icon);
        _objectIllustIcon.SendMessage("SetText", iconName);
    }

    private void SetOnOffButtonState()
    {
        // The block object is shown while saving mode is on.
        _objectBlock.SetActive(GameSettingManager.GameSettingData.IsGameSettingStateByType(GameSettingType.GST_SAVING_MODE));
    }

    public void OnClickSavingModeButton()
    {
        // A key that holds no valid boolean string, for example before anything has been saved,
        // counts as false.
        bool result;
        // The key carries the settings version. bool.ToString writes "True" or "False", which
        // TryParse reads back regardless of case, so an unset key becomes "True" on the first
        // click.
        bool.TryParse(PlayerPrefs.GetString("_GameSettingSavingMode" + GameSettingManager.GetSettingVer().ToString()), out result);
        PlayerPrefs.SetString("_GameSettingSavingMode" + GameSettingManager.GetSettingVer().ToString(), (!result).ToString());
        PlayerPrefs.Save();
    }
   
    public void OnClickillustrationSelectButton()
    {
        // The window is created once and kept in this field; if no "Modals" object is found, the
        // click does nothing.
        if (_illustSelectWindow == null)
        {
            GameObject objectParent = FindObjectManager.instance.GetObject("Modals");
            if (objectParent == null)
                return;
            _illustSelectWindow = Instantiate(Resources.Load("Prefabs/SavingMode/SavingillustrationWindow",
                typeof(GameObject))as GameObject , Vector3.zero, Quaternion.identity) as GameObject;
            var btrnasform = _illustSelectWindow.transform;
            btrnasform.parent = objectParent.transform;
        }
        _illustSelectWindow.SetActive(true);
        // References are sent on every open, before IllustSelectGridOpen, so the grid opens
        // already knowing this panel, the settings window and the illustration window.
        _illustSelectWindow.SendMessage("SetGameSettingSavingMode", gameObject);
        _illustSelectWindow.SendMessage("SetGameSettingWindow", _objectGameSettingWindow);
        _illustSelectWindow.SendMessage("SetillustrationWindow", _objectIllustrationWindow);
        _illustSelectWindow.SendMessage("IllustSelectGridOpen");
    }

    public void OnClickThemeSelectButton()
    {
        if (_themeSelectWindow == null)
        {
            GameObject objectParent = FindObjectManager.instance.GetObject("Modals");
            if (objectParent == null)
                return;
            _themeSelectWindow = Instantiate(Resources.Load("Prefabs/SavingMode/SavingThemeWindow",
                typeof(GameObject))as GameObject , Vector3.zero, Quaternion.identity) as GameObject;
            var btrnasform = _themeSelectWindow.transform;
            btrnasform.parent = objectParent.transform;
        }
        _themeSelectWindow.SetActive(true);
        _themeSelectWindow.SendMessage("SetGameSettingWindow",gameObject);
    }

    private void SelectButtonType(GameSettingType _type)
    {
        // Only GST_AUTO_IDLEMODE and GST_SAVING_MODE are handled and other types are ignored; each
        // flips the stored state, then redraws the controls that depend on it.
        switch(_type)
        {
            case GameSettingType.GST_AUTO_IDLEMODE:
                SaveSettingType(_type);
                SetTimeOnOffButton();
                break;
            case GameSettingType.GST_SAVING_MODE:
                SaveSettingType(_type);
                SetOnOffButtonState();
                break;
        }
    }

    private void SaveSettingType(GameSettingType _type)
    {
        // Writes OFF when the setting is currently on, and ON otherwise.
        int reboolValue = (int)GameSettingOnOffState.GSOOS_STATE_ON;
        if(GameSettingManager.GameSettingData.IsGameSettingStateByType(_type))
        {
            reboolValue = (int)GameSettingOnOffState.GSOOS_STATE_OFF;
        }
        GameSettingManager.GameSettingData.SetGameSettingInfoByType(_type, reboolValue);
    }

    private void SetTimeOnOffButton()
    {
        // Refreshes only the enabled state and the selection of the time buttons; the names and
        // numbers set in SetButtonState stay.
        for (int i = 0, max = _IdleTimeLabelList.Count; i < max; ++i)
        {
            _IdleTimeLabelList[i].SendMessage("SetButtonDisableOnOf", !GameSettingManager.GameSettingData.IsGameSettingStateByType(GameSettingType.GST_AUTO_IDLEMODE));
            _IdleTimeLabelList[i].SendMessage("SetButton", UserDataManager.UserData.GetIdleModeSelectTimeIndex());
        }
    } 
}
