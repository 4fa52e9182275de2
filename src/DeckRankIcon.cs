/*
 * Shows a deck rank value with group separators, only when the score label is assigned.
 */
using UnityEngine;

public class DeckRankIcon : MonoBehaviour 
{
    public UISprite _spriteRankBack;
    public UISprite _spriteRankNumber;
    public UILabel _labelRankScore;

	void SetDeckRankValue(int _value) 
	{
        if (_labelRankScore)
        {
            _labelRankScore.text = string.Format("{0:n0}", _value);
        }
	}
}
