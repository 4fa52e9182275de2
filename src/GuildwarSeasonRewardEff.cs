/*
 * Builds the season-end reward screen. SetGuildwarSeasonReward registers the window with
 * BackButtonManager and fills the season title, points, rank, guild name and guild mark. It then
 * rebuilds the row of reward icons and turns on the animation parent. Each icon is created from a
 * prefab picked by ElementType, configured through SendMessage and laid out centred in a
 * horizontal row; the next fill destroys it. The guild mark is created once and reused. OnClose
 * unregisters the window, notifies the event trigger stored by SetEventTrigger if it is active,
 * and hides this object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GuildwarSeasonRewardEff : MonoBehaviour
{
    public GameObject _objectAimationParent;
    public UILabel _labelSeasonEndTitle;
    public UILabel _labelSeasonPoint;
    public UILabel _labelSeasonRank;
    public UILabel _labelGuildName;
    public Transform _rewardParent;
    public Vector3 _guildIconPos;
    public Vector3 _guildIconScale;

    /// <summary>
    /// Created by the first SetSeasonInfo call that finds a mark, then kept and reused.
    /// </summary>
    GameObject _objectGuildMark;
    /// <summary>
    /// Set only through SetEventTrigger; OnClose notifies it only while it is active in the
    /// hierarchy.
    /// </summary>
    GameObject _objectEventTrigger;
    /// <summary>
    /// Horizontal spacing between reward icons, in local units.
    /// </summary>
    public float _distance = 100;
    /// <summary>
    /// Icons from the previous fill, destroyed at the start of SetGoodsList.
    /// </summary>
    List<GameObject> _rewardIcons = new List<GameObject>();

    /// <summary>
    /// Prefab names under Prefabs/Icon, indexed by the integer value of ElementType. CreateIcon
    /// only loads the named slots.
    /// </summary>
    string[] _stringIconName = {
        string.Empty, "CharIcon" , "EquipIcon" , string.Empty ,
            string.Empty , "ItemIcon", string.Empty, "CurrencyIcon",
            string.Empty , string.Empty , string.Empty , string.Empty ,
            string.Empty , string.Empty , string.Empty , string.Empty ,
            string.Empty , string.Empty , string.Empty , "SoulItemIcon" ,
            string.Empty
    };

    public void OnClose()
    {
        BackButtonManager.CloseWindow(gameObject);
        // The window is unregistered first, then the trigger is notified, then this object is
        // deactivated.
        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
        {
            _objectEventTrigger.SendMessage("OnCompleteSeasonRewardRecive");
        }
        gameObject.SetActive(false);
    }
    void SetGuildwarSeasonReward(GuildWarObjectRewardData _data)
    {
        // Registers the window before filling it; SetSeasonInfo and SetGoodsList each read their
        // own part of the same data.
        BackButtonManager.OpenWindow(gameObject);
        SetSeasonInfo(_data);
        SetGoodsList(_data._goodsBasicList);

    }
    void SetGoodsList(List<RandomGoodsBasic> _rewardGoodList)
    {
        // Old icons are destroyed and forgotten before new ones are made, so repeated fills don't
        // pile up icons.
        foreach (GameObject _oldIcon in _rewardIcons)
        {
            if (_oldIcon != null)
                Destroy(_oldIcon);
        }
        _rewardIcons.Clear();

        int i = 0;
        int _goodsCount = _rewardGoodList.Count;

        // Centres the row on 0 using startPos = (n-1) * (-distance/2). With 3 rewards and distance
        // 100, startPos is -100 and the icons sit at -100, 0 and 100; a single reward sits at 0.
        float _startPos = (_goodsCount - 1) * (-_distance * 0.5f);
        for (i = 0; i < _goodsCount; i++)
        {
            GameObject _object = CreateIcon(_rewardGoodList[i]);
            // A null icon is skipped but i still advances, so its slot stays empty in the row.
            if (_object != null)
            {
                Transform _transform = _object.transform;
                _transform.parent = _rewardParent;
                _transform.localScale = Vector3.one;
                _transform.localPosition = new Vector3(_startPos + (_distance * i), 0.0f, 0.0f);
                _rewardIcons.Add(_object);
            }
        }

        _objectAimationParent.SetActive(true);
    }
    GameObject CreateIcon(RandomGoodsBasic _goods)
    {
        GameObject _object = null;
        // Only the listed types produce an icon; ET_NONE, ET_END and any other value return null.
        ElementType _iconType = (ElementType)_goods._type;

        switch (_iconType)
        {
            case ElementType.ET_CHAR:
                // The icon is created before the lookup, so an unknown code still returns an icon
                // that was never configured.
                _object = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_CHAR], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                {
                    CharBasic _basic = CharInfoData.GetCharBasicByCode(_goods._code);
                    if (_basic != null)
                    {
                        _object.SendMessage("SetCharPath", _basic.GetCharDesignBasic((int)Grade.BASIC)._uiIconImageName);
                        _object.SendMessage("SetStar", _basic);
                        _object.SendMessage("SetCharType", _basic._type);
                        // The level shown is the reward count, but at least 1, against the
                        // character's max level; for example, a count of 0 shows level 1.
                        _object.SendMessage("SetLevelByData", new IconLevelData(Mathf.Max(1, _goods._count), _basic._growthInfo._maxLevel));
                        _object.SendMessage("OnColliderEnabled", false);
                    }
                    break;
                }

            case ElementType.ET_EQUIP:
                _object = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_EQUIP], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                {
                    EquipmentBasic _basic = EquipmentInfoData.GetEquipmentByCode(_goods._code);
                    if (_basic != null)
                    {
                        _object.SendMessage("SetEquipmentBasic", _basic);
                        _object.SendMessage("SetEquipmentGrade");
                        _object.SendMessage("OnColliderEnabled", false);
                    }
                    break;
                }
            case ElementType.ET_RESOURCES:
            case ElementType.ET_RANDOM_BOX:
                // Resources and random boxes share the prefab in the ET_RANDOM_BOX slot and differ
                // only in the messages sent to it.
                _object = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_RANDOM_BOX], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                if (_goods._type == (int)ElementType.ET_RANDOM_BOX)
                {
                    RandomBoxBasic _basic = RandomBoxData.GetRandomBoxBasic(_goods._code);
                    if (_basic != null)
                    {
                        _object.SendMessage("SetRandomBoxBasic", _basic);
                        _object.SendMessage("OnColliderEnabled", false);
                    }
                }
                else
                {
                    ResourcesBasic _basic = ResourcesData.GetResourcesBasicByCode(_goods._code);
                    if (_basic != null)
                    {
                        _object.SendMessage("SetResourcesInvenBasic", _basic);
                        _object.SendMessage("SetItemCount", _goods._count);
                        _object.SendMessage("OnColliderEnabled", false);
                    }
                }
                break;

            case ElementType.ET_COSTUME:
                {
                    CostumeBasic _basic = CostumeData.GetCostumeBasicByCostumeCode(_goods._code);
                    if (_basic != null)
                    {
                        // Unlike the other cases, the costume icon uses the character icon prefab
                        // and is created only when the costume exists, with star, type and level
                        // hidden.
                        _object = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_CHAR], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                        _object.SetActive(true);
                        _object.SendMessage("SetCharPath", _basic.GetCharDesignBasic()._uiIconImageName);
                        _object.SendMessage("DisableStar");
                        _object.SendMessage("DisableCharTypeIcon");
                        _object.SendMessage("DisableLevel");
                        _object.SendMessage("OnColliderEnabled", false);
                    }
                    break;
                }

            case ElementType.ET_SOUL_ITEM:
                {
                    // Always created, but only activated and filled when the soul item has a basic
                    // entry.
                    _object = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_SOUL_ITEM], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                    SoulItemExtendsData _extendData = new SoulItemExtendsData(_goods._code);
                    if (_extendData.GetBasic() != null)
                    {
                        _object.SetActive(true);
                        _object.SendMessage("SetSoulItemExtendData", _extendData);
                    }
                    break;
                }
            case ElementType.ET_DUELSWORD:
            case ElementType.ET_GOLD:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_ESCORTSTONE:
            case ElementType.ET_ENERGY:
            case ElementType.ET_MOVEMENT:
            case ElementType.ET_MEDAL:
            case ElementType.ET_HONORPOINT:
            case ElementType.ET_ARENASWORD:
            case ElementType.ET_EXP:
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
                // Every currency-like type, including ET_EXP, uses the ET_GOLD slot prefab with a
                // CurrencyIconData built from the type and count.
                _object = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_GOLD], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                _object.SendMessage("SetCurrencyIcon", new CurrencyIconData(_goods._type, _goods._count));
                _object.SendMessage("SetItemCount", _goods._count);
                _object.SendMessage("OnColliderEnabled", false);
                break;
            case ElementType.ET_NONE:
            case ElementType.ET_END:
                break;
        }

        return _object;
    }
    void SetSeasonInfo(GuildWarObjectRewardData _data)
    {
        // Season number 0 uses a separate title text; any other number replaces "@" in text 3072.
        if (_data._seasonNum != 0)
            _labelSeasonEndTitle.text = LocalTextData.GetLocalText(3072).Replace("@", _data._seasonNum.ToString());
        else
            _labelSeasonEndTitle.text = LocalTextData.GetLocalText(2899);

        _labelSeasonPoint.text = string.Format("{0} {1}", LocalTextData.GetLocalText(3071), _data._point);
        _labelSeasonRank.text = LocalTextData.GetLocalText(3073).Replace("@", _data._ranking.ToString());
        // The guild name and mark come from GuildManager.GetMyGuildHomeInfo(); if it returns null,
        // both are left as they were.
        GuildHomeBasic _basic = GuildManager.GetMyGuildHomeInfo();
        if (_basic != null)
        {
            _labelGuildName.text = _basic.GetName();
        }

        GuildMarkBasic _markBasic = _basic != null ? GuildInfoData.GetGuildMarkBasicByIndex(_basic.GetMark()) : null;
        if (_markBasic != null)
        {
            // Created once; later calls only re-activate it and send the new mark.
            if (_objectGuildMark == null)
            {
                _objectGuildMark = Instantiate(Resources.Load("Prefabs/Icon/GuildIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                if (_objectGuildMark != null)
                {
                    Transform _transform = _objectGuildMark.transform;
                    _transform.parent = transform;
                    _transform.localScale = _guildIconScale;
                    _transform.localPosition = _guildIconPos;
                }
            }
            _objectGuildMark.SetActive(true);
            _objectGuildMark.SendMessage("SetGuildMarkBasic", _markBasic);
        }
    }
    /// <summary>
    /// Stores the object that OnClose notifies.
    /// </summary>
    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }
}
