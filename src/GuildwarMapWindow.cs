using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild war's map (GuildWarObjectManager's map window): a castle marker (GuildWarsCastle) for each castle
/// of GuildwarMapManager's own and enemy lists, this window their event trigger; a castle's tap opens the
/// castle info (whose formation button opens the castle owner's guild war deck on the player card), and the day's
/// first entry shows the match effect.
/// </summary>
public class GuildwarMapWindow : MonoBehaviour
{
    public GameObject _objectCastleItem;
    public GameObject _objectCastleInfo;
    public GameObject _objectMatchEffect;

    List<GameObject> _castleList = new List<GameObject>();

    void OnEnable()
    {
        List<GuildWarCastleBasic> _basicList = new List<GuildWarCastleBasic>(GuildwarMapManager.GetOwnerGuildwarObjectBasicList());
        _basicList.AddRange(GuildwarMapManager.GetEnemyGuildwarObjectBasicList());

        // Markers are made once from the scene's marker and kept; those past the castle count are hidden.
        for (int i = _castleList.Count; i < _basicList.Count; ++i)
        {
            GameObject _castle = Instantiate(_objectCastleItem) as GameObject;
            Transform _castleTransform = _castle.transform;
            _castleTransform.parent = _objectCastleItem.transform.parent;
            _castleTransform.localScale = Vector3.one;
            _castle.SetActive(true);
            _castle.SendMessage("SetEventTrigger", gameObject);
            _castleList.Add(_castle);
        }

        for (int i = 0; i < _castleList.Count; ++i)
        {
            _castleList[i].SetActive(i < _basicList.Count);

            if (i < _basicList.Count)
            {
                _castleList[i].SendMessage("SetCastleBasic", _basicList[i]);
            }
        }

        _objectCastleInfo.SetActive(false);
    }

    void FirstEnterMatchEffect()
    {
        if (GuildwarMapManager.IsFirstEnter())
        {
            _objectMatchEffect.SetActive(true);
        }
    }

    void OnItemClick(GuildWarCastleBasic _basic)
    {
        for (int i = 0; i < _castleList.Count; ++i)
        {
            if (_castleList[i].activeSelf)
            {
                _castleList[i].SendMessage("SetSelectObject", _basic);
            }
        }

        _objectCastleInfo.SetActive(true);
        _objectCastleInfo.SendMessage("SetOwnerWindow", gameObject);
        _objectCastleInfo.SendMessage("SetInfo", _basic);
    }

    /// <summary>The castle info's formation button: the castle owner's card on its guild war tab.</summary>
    void OnClickShowPlayerFormation(uint _ownerIndex)
    {
        gameObject.SendMessage("ShowPlayerInfoCardByGuildWar", _ownerIndex);
    }

    void OnCloseCastleInfo()
    {
        for (int i = 0; i < _castleList.Count; ++i)
        {
            if (_castleList[i].activeSelf)
            {
                _castleList[i].SendMessage("OnCloseCastleInfo");
            }
        }
    }
}
