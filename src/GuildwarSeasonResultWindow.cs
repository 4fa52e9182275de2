/*
 * Plays out a guild-war season reward one item per click. SetGuildwarSeasonReward keeps the reward
 * list and starts the result effect. OnEnable blocks the back button and starts a real-time timer.
 * Each click the timer accepts pops the first reward and shows it in a card viewer chosen by
 * reward type, with text built from a local template; once the list is empty, a click sends
 * OnClose instead. Viewers are created lazily per type and cached. Disabling hides the card and
 * effect, releases the back button and notifies the guild object manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GuildwarSeasonResultWindow : MonoBehaviour
{
    public GameObject _objectGuildObjectManager;
    public GameObject _objectResultEffect;
    public Transform _transformCardParent;
    public GameObject _objectCardParent;
    public GameObject _objectDummyFlashing;

    /// <summary>
    /// Holds the same list object as the reward data, so removing shown rewards also shrinks that
    /// data's list.
    /// </summary>
    List<RandomGoodsBasic> _rewardGoodList;
    /// <summary>
    /// Real seconds counted since enable or since the last accepted click; OnClick compares it
    /// against _delayTime.
    /// </summary>
    float _currentEscapeTime;
    /// <summary>
    /// The inspector value is overwritten with 5 each time Process starts, and with 0.5 after each
    /// accepted click.
    /// </summary>
    public float _delayTime = 5f;
    /// <summary>
    /// Indexed by the integer value of ElementType, with 21 slots matching _objectViewer. A
    /// string.Empty slot has no viewer prefab.
    /// </summary>
    string[] _stringItemViewerName = {
        string.Empty, "CharacterViewer", "EquipmentViewer", string.Empty,
        string.Empty, "RandomBoxViewer", "ResourcesViewer", "CurrencyViewer",
        string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty,
        "CostumeViewer", string.Empty, string.Empty, "SoulItemViewer",
        string.Empty, 
    };

    /// <summary>
    /// Cache of instantiated viewers, one per ElementType slot, filled lazily by GetViewer.
    /// </summary>
    GameObject[] _objectViewer = new GameObject[21];

    void OnEnable()
    {
        BackButtonManager.BackButtonBlock(true);
        // Started by name; the coroutine loops forever and only accumulates elapsed time.
        StartCoroutine("Process");
    }

    IEnumerator Process()
    {
        _currentEscapeTime = 0;
        _delayTime = 5;
        // Uses realtimeSinceStartup differences, so the timer keeps counting while Time.timeScale
        // is 0.
        float _realTime = Time.realtimeSinceStartup;
        while (true)
        {
            _currentEscapeTime += UnityEngine.Time.realtimeSinceStartup - _realTime;
            _realTime = Time.realtimeSinceStartup;
            yield return null;
        }
    }
    void OnDisable()
    {
        _objectCardParent.SetActive(false);
        _objectResultEffect.SetActive(false);
        BackButtonManager.BackButtonBlock(false);
        // Sent on every disable, however many rewards were shown.
        _objectGuildObjectManager.SendMessage("OnCompleteSeasonRewardRecive");
    }

    public void SetGuildwarSeasonReward(GuildWarObjectRewardData _data)
    {
        _rewardGoodList = _data._goodsBasicList;

        _objectResultEffect.SetActive(true);
        _objectResultEffect.SendMessage("SetGuildwarSeasonReward", _data);
    }
    /// <summary>
    /// The first click must come more than 5 seconds after enable; after that, clicks need more
    /// than 0.5 seconds between them. For example, with three rewards, accepted clicks 1 to 3 show
    /// them in order and click 4 sends OnClose. Requires SetGuildwarSeasonReward to have been
    /// called first.
    /// </summary>
    public void OnClick()
    {
        if (_currentEscapeTime > _delayTime)
        {
            _currentEscapeTime = 0;
            _delayTime = 0.5f;
            if (_rewardGoodList.Count > 0)
            {
                RandomGoodsBasic _goods = _rewardGoodList[0];

                SoundManager.instance.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaWeekReward);

                CreateViewer(_goods);

                _rewardGoodList.Remove(_goods);
            }
            else
            {
                gameObject.SendMessage("OnClose");
            }
        }
    }

    GameObject GetViewer(int _type)
    {
        // Returns the cached viewer. For a type whose name is string.Empty, nothing is created and
        // null is returned.
        if (_objectViewer[_type] == null && _stringItemViewerName[_type] != string.Empty)
        {
            _objectViewer[_type] = Instantiate(Resources.Load("Prefabs/ViewerGUI/" + _stringItemViewerName[_type], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _transform = _objectViewer[_type].transform;
            _transform.transform.parent = _transformCardParent;
            // New viewers sit 20 units below the card parent's origin, at unit scale.
            _transform.localPosition = new Vector3(0, -20, 0);
            _transform.localScale = new Vector3(1, 1, 1);
        }
        return _objectViewer[_type];
    }

    void CreateViewer(RandomGoodsBasic _basic)
    {
        // The flashing dummy is turned off here and only back on at the end, so an early return
        // from a failed lookup leaves it off and the card text unchanged.
        _objectDummyFlashing.SetActive(false);
        string msg = string.Empty;
        _objectCardParent.SetActive(true);

        // Hides every cached viewer so only the one for this reward shows.
        for(int i = 0; i < _objectViewer.Length; i++)
        {
            if (_objectViewer[i] == null)
                continue;
            _objectViewer[i].SetActive(false);
        }

        GameObject _viewer = null;
        ElementType _basicType = (ElementType)_basic._type;
        switch (_basicType)
        {
            case ElementType.ET_RANDOM_BOX:
                RandomBoxBasic _randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_basic._code);
                if (_randomBoxBasic == null)
                {
                    GameUtil.Log("_randomBoxBasic null :" + _basic._code);
                    return;
                }

                // Templates replace "@" with the item name and "#" with the count; with a template
                // of "@ x#", a name "Box" and a count of 2 give "Box x2".
                msg = LocalTextData.GetLocalText(1586);
                msg = msg.Replace("@", _randomBoxBasic._nameNoneBB);
                msg = msg.Replace("#", _basic._count.ToString());

                _viewer = GetViewer((int)ElementType.ET_RANDOM_BOX);
                _viewer.SetActive(true);
                _viewer.SendMessage("SetRandomBoxBasic", _randomBoxBasic);
                break;
            case ElementType.ET_RESOURCES:
                ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_basic._code);
                if (_resourcesBasic == null)
                {
                    GameUtil.Log("_resourcesBasic null :" + _basic._code);
                    return;
                }

                msg = LocalTextData.GetLocalText(1587);
                msg = msg.Replace("@", _resourcesBasic._nameNoneBB);
                msg = msg.Replace("#", _basic._count.ToString());

                _viewer = GetViewer((int)ElementType.ET_RESOURCES);
                _viewer.SetActive(true);
                _viewer.SendMessage("SetResourcesBasic", _resourcesBasic);
                _viewer.SendMessage("SetItemCount", _basic._count);
                break;
            case ElementType.ET_CHAR:
                CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_basic._code);
                if (_charBasic == null)
                {
                    GameUtil.Log("_charBasic null :" + _basic._code);
                    return;
                }

                msg = LocalTextData.GetLocalText(1587);
                msg = msg.Replace("@", _charBasic._name);
                msg = msg.Replace("#", _basic._count.ToString());

                _viewer = GetViewer((int)ElementType.ET_CHAR);
                _viewer.SetActive(true);
                // The viewer type is set before the character data is sent.
                _viewer.SendMessage("SetViewerType", GameUtil.ParseInt(5));
                _viewer.SendMessage("SetOtherCharBasic", _charBasic);
                break;
            case ElementType.ET_EQUIP:
                EquipmentBasic _equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_basic._code);
                if (_equipmentBasic == null)
                {
                    GameUtil.Log("_equipmentBasic null :" + _basic._code);
                    return;
                }

                msg = LocalTextData.GetLocalText(1587);
                msg = msg.Replace("@", _equipmentBasic._mainBasic._name);
                msg = msg.Replace("#", _basic._count.ToString());

                _viewer = GetViewer((int)ElementType.ET_EQUIP);
                _viewer.SetActive(true);
                _viewer.SendMessage("SetEquipmentBasic", _equipmentBasic);
                break;
            case ElementType.ET_COSTUME:
                CostumeBasic _costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_basic._code);
                if (_costumeBasic == null)
                {
                    GameUtil.Log("_costumeBasic null : " + _basic._code);
                    return;
                }

                // Costume and soul item rewards leave msg empty, so SetText receives an empty
                // string for them.
                _viewer = GetViewer((int)ElementType.ET_COSTUME);
                _viewer.SetActive(true);
                _viewer.SendMessage("SetCharaterImage", _costumeBasic);
                break;

            case ElementType.ET_SOUL_ITEM:
                SoulItemExtendsData _item = new SoulItemExtendsData(_basic._code);
                if (_item.GetBasic() == null)
                {
                    GameUtil.Log("_soulItemBasic null : " + _basic._code);
                    return;
                }

                _viewer = GetViewer((int)ElementType.ET_SOUL_ITEM);
                _viewer.SetActive(true);
                _viewer.SendMessage("SetSoulItemExtendData", _item);
                break;
            // All currency-like types share the viewer in the ET_GOLD slot; the actual type and
            // count go in through CurrencyIconData.
            case ElementType.ET_DUELSWORD:
            case ElementType.ET_GOLD:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_ESCORTSTONE:
            case ElementType.ET_ENERGY:
            case ElementType.ET_MOVEMENT:
            case ElementType.ET_MEDAL:
            case ElementType.ET_HONORPOINT:
            case ElementType.ET_ARENASWORD:
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
                msg = LocalTextData.GetLocalText(1587);
                msg = msg.Replace("@", LocalTextData.GetCurrencyNameNoneBB(_basic._type));
                msg = msg.Replace("#", _basic._count.ToString());

                _viewer = GetViewer((int)ElementType.ET_GOLD);
                _viewer.SetActive(true);
                _viewer.SendMessage("SetCurrencyData", new CurrencyIconData(_basic._type, _basic._count));
                break;
        }

        // Reached after any case that didn't return early. For a type not listed in the switch, no
        // viewer is shown and the text is empty.
        _objectDummyFlashing.SetActive(true);
        _objectCardParent.SendMessage("SetText", msg);
    }
}
