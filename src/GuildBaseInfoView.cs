/*
 * Draws a guild's header from a GuildHomeBasic: mark icon, name, level, experience, introduction
 * and notice. SetGuildBaseInfo creates the icon once, stores the guild in _data, and fills each
 * part, falling back to localized default text when the introduction or notice is empty.
 * ShowAdmissionType reads the stored _data, so it needs SetGuildBaseInfo to have run first.
 */
using UnityEngine;

public class GuildBaseInfoView : MonoBehaviour {

    public UILabel _labelName;
    public UILabel _labelLevel;
    public UILabel _labelIntroduction;
    public UILabel _labelNotice;
    public GameObject _objectLevelSort;
    public GameObject _objectExp;
    public GameObject _objectType;

    public Vector3 _iconPos;
    public Vector3 _iconScale;
    GameObject _objectIcon;

    GuildHomeBasic _data;

    /// <summary>
    /// Colour tags for the label markup; _bbend closes the most recent tag.
    /// </summary>
    public string _bbWhite = "[FFFFFFFF]";
    public string _bbGray = "[A9A9A9FF]";
    private string _bbend = "[-]";

    void CreateIcon()
    {
        // The icon is built once and kept, and later calls reuse it.
        if (_objectIcon == null)
        {
            _objectIcon = Instantiate(Resources.Load("Prefabs/Icon/GuildIcon", typeof(GameObject)) as GameObject,
                                           new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            Transform _tempTran = _objectIcon.transform;
            _tempTran.parent = this.transform;
            _tempTran.localPosition = _iconPos;
            _tempTran.localScale = _iconScale;
            _objectIcon.SetActive(false);
        }
    }

    void SetGuildBaseInfo(GuildHomeBasic _guildHomeBasic)
    {
        CreateIcon();

        _data = _guildHomeBasic;

        GuildMarkBasic _markBasic = GuildInfoData.GetGuildMarkBasicByIndex(_data.GetMark());
        GuildInfoBasic _guildInfo = GuildInfoData.GetGuildInfoBasicByLevel(_data.GetLevel());

        // If no mark matches, the icon keeps its earlier state, which is hidden on first use.
        if (_markBasic != null)
        {
            _objectIcon.SetActive(true);
            _objectIcon.SendMessage("SetGuildMarkBasic", _markBasic);
            _objectIcon.SendMessage("OnColliderEnabled", false);
            _objectIcon.SendMessage("SetUniqueIndex", (uint)_markBasic._index);

            if (_guildInfo != null)
            {
                _objectIcon.SendMessage("SetMarkLine", _guildInfo._markLineName);
            }
        }

        _labelName.text = _data.GetName();
        _labelLevel.text = string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _data.GetLevel());
        _objectLevelSort.SendMessage("Sort");

        if (_guildInfo != null)
        {
            if (_objectExp != null)
            {
                // No experience bar is shown at or above the top level.
                if (_data.GetLevel() >= GuildInfoData.GetMaxGuildLevel())
                {
                    _objectExp.SetActive(false);
                }
                else
                {
                    _objectExp.SetActive(true);
                    // Format order: {3} white, {0} caption, {1} current exp, {5} close, {4} gray,
                    // {2} exp for the level, {5} close. For example, 120 of 500 reads
                    // "[FFFFFFFF]caption 120/[-][A9A9A9FF]500[-]".
                    _objectExp.SendMessage("SetText", string.Format("{3}{0} {1}/{5}{4}{2}{5}", LocalTextData.GetLocalText(3098), _data.GetEXP(), GuildInfoData.GetGuildExpertByLevel(_data.GetLevel()), _bbWhite, _bbGray, _bbend));
                }
            }
        }

        if (string.IsNullOrEmpty(_data.GetIntroduction()))
        {
            _labelIntroduction.text = LocalTextData.GetLocalText(1174);
        }
        else
        {
            // Stored text passes through LocalTextData.CheckChatText before it is displayed.
            _labelIntroduction.text = LocalTextData.CheckChatText(_data.GetIntroduction());
        }

        if (string.IsNullOrEmpty(_data.GetNotice()))
        {
            _labelNotice.text = LocalTextData.GetLocalText(1139);
        }
        else
        {
            _labelNotice.text = LocalTextData.CheckChatText(_data.GetNotice());
        }
    }

    void ShowAdmissionType(bool _isEnable)
    {
        // The marker is hidden first, so a disabled call or a non-zero admission type leaves it
        // off.
        _objectType.SetActive(false);

        if (_isEnable == false)
            return;

        // 0이면 자유가입 1이면 승인가입
        if (((int)_data.GetAdmissionType()) == 0)
        {
            _objectType.SetActive(true);
        }
    }
}
