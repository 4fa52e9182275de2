/*
 * One row of a guild-level preview list, built from one GuildInfoBasic. It shows the level, an
 * experience figure, the member cap, an optional mark-line icon and a reward icon. Awake
 * instantiates the guild and currency icon prefabs under their parent transforms, so
 * SetGuildLevelPrevInfoByBasic only works after Awake has run. SetOwnerGuildLevel then highlights
 * the row whose level matches the player's guild level.
 */
using UnityEngine;
using System;

public class GuildLevelPrevItem : MonoBehaviour
{
    public UILabel _labelLevel;
    public UILabel _labelExp;
    public UILabel _labelMemberCount;
    public GameObject _objectNull;
    public GameObject _objectSelectLine;
    public Transform _guildIconParent;
    public Transform _rewardIconParent;
    public Vector3 _guildIconScale;
    public Vector3 _currencyIconScale;

    private GameObject _objectGuildIcon;
    private GameObject _objectCurrencyIcon;
    private GuildInfoBasic _basic;
    /// <summary>
    /// Fallback prefix, replaced with localized text in Awake.
    /// </summary>
    private string _strLv = "Lv.";
    //---------------------------------------------
    void Awake()
    {
        _strLv = LocalTextData.GetLocalText(eTextCode.eText_Level);

        _objectGuildIcon = Instantiate(Resources.Load("Prefabs/Icon/GuildIcon")) as GameObject;
        _objectGuildIcon.SendMessage("OnColliderEnabled", false);

        Transform cacheTransform = _objectGuildIcon.transform;
        // Reparenting and then resetting the local position, scale and rotation places the icon at
        // the parent's origin with the serialized scale.
        cacheTransform.parent = _guildIconParent;
        cacheTransform.localPosition = Vector3.zero;
        cacheTransform.localScale = _guildIconScale;
        cacheTransform.localRotation = Quaternion.identity;

        _objectCurrencyIcon = Instantiate(Resources.Load("Prefabs/Icon/CurrencyIcon")) as GameObject;
        _objectCurrencyIcon.SendMessage("OnColliderEnabled", false);

        cacheTransform = _objectCurrencyIcon.transform;
        cacheTransform.parent = _rewardIconParent;
        cacheTransform.localPosition = Vector3.zero;
        cacheTransform.localScale = _currencyIconScale;
        cacheTransform.localRotation = Quaternion.identity;
    }

    //------------------------------------------------
    void SetGuildLevelPrevInfoByBasic(GuildInfoBasic _guildInfoBasic)
    {
        _basic = _guildInfoBasic;

        // The highlight is cleared on every refill because rows are reused for different levels;
        // SetOwnerGuildLevel turns it back on for the matching row.
        _objectSelectLine.SetActive(false);

        _labelLevel.text = String.Format("{0}{1}", _strLv, _basic._guildLevel);
        // The experience column reads the table for the level minus one, so a level 3 row shows
        // GetGuildExpertByLevel(2).
        _labelExp.text = GuildInfoData.GetGuildExpertByLevel(_basic._guildLevel - 1).ToString();
        _labelMemberCount.text = GuildInfoData.GetGuildMaxMemberCountByLevel(_basic._guildLevel).ToString();

        // Uses the same empty-or-"none" rule as GuildIcon.SetMarkLine, but here the placeholder
        // _objectNull is shown in place of the icon.
        if (!String.IsNullOrEmpty(_basic._markLineName) && _basic._markLineName != "none")
        {
            _objectNull.SetActive(false);
            _objectGuildIcon.SetActive(true);
            _objectGuildIcon.SendMessage("SetMarkLine", _basic._markLineName);
        }
        else
        {
            _objectGuildIcon.SetActive(false);
            _objectNull.SetActive(true);
        }
        _objectCurrencyIcon.SetActive(true);
        _objectCurrencyIcon.SendMessage("SetCurrencyIcon", new CurrencyIconData(_basic._rewardType, _basic._rewardCode));
        _objectCurrencyIcon.SendMessage("SetItemCount", _basic._rewardCount);
    }

    //------------------------------------------------
    void SetOwnerGuildLevel(int _level)
    {
        // Before any info has been set there is nothing to compare, so the highlight is left
        // unchanged.
        if (_basic == null)
            return;
        
        if (_basic._guildLevel == _level)
            _objectSelectLine.SetActive(true);
        else
            _objectSelectLine.SetActive(false);
    }
}
