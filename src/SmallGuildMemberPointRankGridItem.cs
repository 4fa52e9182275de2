/*
 * Fills one row of a guild member point ranking list from a GuildMemberPointRankBasic and forwards
 * clicks on it. The list owner sends SetEventTrigger once, then SetGuildMemberPointRankBasic each
 * time the row is reused. That call builds a character icon child on first use, writes the rank,
 * name and point labels, and marks the row if it belongs to the current user. OnClickInfo later
 * reads the stored entry and asks the event trigger object to show that member's player card.
 */
using UnityEngine;

public class SmallGuildMemberPointRankGridItem : MonoBehaviour
{

    public GameObject _objectSelect;
    public UILabel _labelRank;
    public UILabel _labelName;
    public UILabel _labelPoint;
    public Vector3 _iconPos;
    public Vector3 _iconScale;

    /// <summary>
    /// Icon child created once by CreateIcon and reused on every refill of this row.
    /// </summary>
    GameObject _objectIcon;
    GameObject _objectEventTrigger;
    /// <summary>
    /// Entry last passed in; OnClickInfo reads it, and it stays null until a set call, or becomes
    /// null after a null one.
    /// </summary>
    GuildMemberPointRankBasic _basic = null;



    void SetEventTrigger( GameObject _object )
    { _objectEventTrigger = _object; }

    void CreateIcon()
    {
        if (_objectIcon == null)
        {
            _objectIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _transform = _objectIcon.transform;
            _transform.parent = transform;
            _transform.localPosition = _iconPos;
            _transform.localScale = _iconScale;

            // Starts hidden and is shown only once a leader character is found for the member.
            _objectIcon.SetActive( false );
        }
    }


    void SetGuildMemberPointRankBasic(GuildMemberPointRankBasic _guildwarRankingBasic)
    {
        _basic = _guildwarRankingBasic;
        if (_basic == null)
            return;

        CreateIcon();
        GuildMemberBasic _memberBasic = _basic._memberBasic;
        // A member with zero battle points shows "-" instead of the rank computed by the list.
        if (_memberBasic.GetGuildBattlePoint() == 0)
            _labelRank.text = "-";
        else
            _labelRank.text = _basic._rank.ToString();

        if (_memberBasic != null)
        {
            // The select marker is on only for the row whose member index equals the logged-in
            // user's index.
            _objectSelect.SetActive(_memberBasic.GetIndex() == UserDataManager.UserData.GetUserIndex());

            GamePlayerInfoCardBasic _infoCardBasic = _memberBasic.GetPlayerInfoData();
            if (_infoCardBasic != null)
            {
                CharBasic _charBasic;
                SimpleBattleData _entryData = _infoCardBasic.GetLeaderCharData();
                _charBasic = _entryData.GetCharBasic();
                // Without a leader character the icon is hidden, so a reused row does not keep the
                // previous member's icon.
                if (_charBasic == null)
                {
                    _objectIcon.SetActive( false );
                }
                else
                {
                    _objectIcon.SetActive(true);
                    _objectIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(_infoCardBasic.GetLeaderCharData()._costumeCode)._uiIconImageName);
                    _objectIcon.SendMessage("SetStar", _charBasic);
                    _objectIcon.SendMessage("SetCharType", _charBasic._type);
                    _objectIcon.SendMessage("SetFrame", _infoCardBasic.GetLeaderCharData()._magicValue1);
                    _objectIcon.SendMessage("SetLevelByData", new IconLevelData(_infoCardBasic.GetLeaderCharData()._level, _charBasic._growthInfo._maxLevel));
                }

                _labelName.text = _infoCardBasic.GetPlayerName();
            }

            _labelPoint.text = _memberBasic.GetGuildBattlePoint().ToString();
        }

        gameObject.SendMessage("Sort");
    }

    public void OnClickInfo()
    {
        if (_basic == null)
            return;
        if (_basic._memberBasic == null)
            return;

        // The trigger is the guild window passed in by the list; nothing is sent while it is
        // missing or inactive in the hierarchy.
        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
            _objectEventTrigger.SendMessage("ShowPlayerInfoCard", _basic._memberBasic.GetIndex());
    }
}
