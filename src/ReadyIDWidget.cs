/*
 * Fills the ready-screen ID label and deck rank for one team. Owner colours are used when the
 * team's play data belongs to the current user, other colours otherwise. It then sends Sort to
 * this object one frame later.
 */
using UnityEngine;
using System.Collections;

public class ReadyIDWidget : MonoBehaviour {
    public GameObject _objectDeckRank;
    public UILabel _labelID;
    public Color _ownerColorTop;
    public Color _ownerColorBottom;
    public Color _otherColorTop;
    public Color _otherColorBottom;
    public TeamType _teamType;

	void Start ()
    {
        BattlePlayData _playData = BattlePlayManager.GetPlayData(_teamType);
        // Without play data for the team, the label and rank are left as they are and no sort is
        // requested.
        if(_playData == null)
        {
            return;
        }

        bool _isOwner = false;
        if(_playData.GetUniqueIndex() == UserDataManager.UserData.GetUserIndex())
        {
            _isOwner = true;
        }

        if(_isOwner)
        {
            _labelID.gradientTop = _ownerColorTop;
            _labelID.gradientBottom = _ownerColorBottom;
        }
        else
        {
            _labelID.gradientTop = _otherColorTop;
            _labelID.gradientBottom = _otherColorBottom;
        }

        _labelID.text = _playData.GetID();
        _objectDeckRank.SendMessage("SetDeckRankValue", _playData.GetDeckValue(true));

        StartCoroutine("NextSort");
    }

    IEnumerator NextSort()
    {
        // Sort is sent on the next frame, not during Start.
        yield return null;

        gameObject.SendMessage("Sort");
    }
}
