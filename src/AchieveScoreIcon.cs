/*
 * Shows a score next to an icon for element type 34; on click it opens a card viewer for that
 * element and score through FindObjectManager, if an instance exists.
 */
using UnityEngine;

public class AchieveScoreIcon : MonoBehaviour 
{
    public GameObject _objectIcon;

    public UILabel _labelScore;

    int _score = 0;

	void SetScore(int _score) 
    {
        _objectIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(34, 0));
        this._score = _score;

        _labelScore.text = _score.ToString();
	}

    public void OnClick()
    {
        if (FindObjectManager.instance != null)
        {
            FindObjectManager.instance.SetViewer(new ViewerCardInfo(34, 0, _score, 0, 0, null, null, "OnCompleteClose", false, 0));
        }
    }
}
