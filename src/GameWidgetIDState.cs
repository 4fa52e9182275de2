/*
 * Shows the ID and level of the team set in _team, then asks this object's components to sort.
 */
using UnityEngine;
using System.Collections;


public class GameWidgetIDState : MonoBehaviour {

    public UILabel _labelID;
    public UILabel _levelLabel;

    public TeamType _team;
    // Use this for initialization
    void Start () {

        BattlePlayData data = BattlePlayManager.GetPlayData(_team);
        // Without play data, the labels stay unchanged and no sort is sent.
        if(data == null)
        {
            return;
        }

        _labelID.text = data.GetID();
        _levelLabel.text = data.GetLevel().ToString();

        // 정렬
        this.gameObject.SendMessage("Sort");

    }

    IEnumerator NextSort()
    {
        yield return null;
        this.gameObject.SendMessage("Sort");

    }
}
