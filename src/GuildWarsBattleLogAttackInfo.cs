/*
 * Carries one attack of a battle log row and renders it into a slot. SetData fills the order
 * caption, a team-colored "objectIndex.id" label and the point, while NoData shows only the order
 * caption with placeholder text and hides the point objects.
 */
using UnityEngine;


public struct GuildWarsAttackInfo
{
    public bool _isMyTeam;
    public int _order;
    public uint _objectIndex;
    public int _point;
    public string _id;

    public GuildWarsAttackInfo(bool _isMyTeam, int _order, uint _objectIndex, int _point, string _id)
    {
        this._isMyTeam = _isMyTeam;
        this._order = _order;
        this._objectIndex = _objectIndex;
        this._point = _point;
        this._id = _id;
    }
}


public class GuildWarsBattleLogAttackInfo : MonoBehaviour
{
    public UILabel _labelAttackCount;
    public UILabel _labelText;
    public Color[] _teamColor;
    public Color _noneColor;
    public GameObject _objectPointIcon;
    public GameObject _objectPoint;

    void SetData(GuildWarsAttackInfo _attackInfo)
    {
        // The "@" in text 3046 is replaced by the 1-based order, so order 2 puts "2" where "@"
        // was.
        _labelAttackCount.SendMessage("SetText", LocalTextData.GetLocalText(3046).Replace("@", _attackInfo._order.ToString()) );

        // Index 0 of _teamColor is used for my team and index 1 otherwise, so the array needs at
        // least two entries.
        _labelText.color = _attackInfo._isMyTeam ? _teamColor[0] : _teamColor[1];
        _labelText.text = string.Format("{0}.{1}", _attackInfo._objectIndex, _attackInfo._id) ;
        _objectPointIcon.SetActive(true);
        _objectPoint.SetActive(true);
        _objectPoint.SendMessage("SetText", _attackInfo._point.ToString());
    }

    void NoData(int _order)
    {
        _labelAttackCount.SendMessage("SetText", LocalTextData.GetLocalText(3046).Replace("@",_order.ToString()));
        _labelText.color = _noneColor;
        _labelText.text = LocalTextData.GetLocalText(3047);
        _objectPointIcon.SetActive(false);
        _objectPoint.SetActive(false);
    }
}
