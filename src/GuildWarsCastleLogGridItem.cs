/*
 * Fills one row of a castle's defence history. It colours the name by team, formats the name
 * according to the castle type, and shows exactly one of three result markers chosen by the
 * winning team.
 */
using UnityEngine;

public class GuildWarsCastleLogGridItem : MonoBehaviour
{
    public UILabel _labelname;
    public GameObject _objectPoint;
    public GameObject _objectDefenceSuccess;
    public GameObject _objectResultEmpty;
    public Color[] _teamColor = new Color[2];

    void SetData(SimpleGuildwarCastleHistory _history)
    {
        // _teamColor needs two entries: index 0 for the owner team and index 1 for every other
        // history row.
        if (_history.IsOwnerTeam())
        {
            _labelname.color = _teamColor[0];
        }
        else
        {
            _labelname.color = _teamColor[1];
        }

        GuildWarCastleBasic _data = GuildwarMapManager.GetUserObject(_history._guildIndex, _history._ownerIndex);
        if (_data != null)
        {
            // Castle type 1 shows "objectIndex.userId"; any other type shows just the user id.
            // When no castle is found, only a log line is written and the label text is left as it
            // was.
            if (_data._castleType == 1)
            {
                _labelname.text = string.Format("{0}.{1}", _history._objectIndex, _history._userId);
            }
            else
            {
                _labelname.text = _history._userId;
            }
        }
        else
        {
            GameUtil.Log("GuildWarsCastleLogGridItem Error  not Found CastleBasic!! " + _history._guildIndex.ToString() + " " + _history._ownerIndex.ToString());
        }
        // A _winTeam of 1 shows the point marker with the points lost; for example, point 30 gives
        // local text 145 followed by " -30". A value of 2 shows defence success, and any other
        // value shows the empty marker.
        if (_history._winTeam == 1)
        {
            _objectDefenceSuccess.SetActive(false);
            _objectResultEmpty.SetActive(false);
            _objectPoint.SetActive(true);
            _objectPoint.SendMessage("SetText", string.Format("{0} -{1}", LocalTextData.GetLocalText(145), _history._point));
        }
        else if (_history._winTeam == 2)
        {
            _objectDefenceSuccess.SetActive(true);
            _objectPoint.SetActive(false);
            _objectResultEmpty.SetActive(false);
        }
        else
        {
            _objectResultEmpty.SetActive(true);
            _objectPoint.SetActive(false);
            _objectDefenceSuccess.SetActive(false);
        }
    }
}
