/*
 * Fills the owner's tier panel from ArenaManager: tier icon, tier name, current rating and the
 * rating still needed for the next tier. SetOwnerArenaTier drives the three setters. When no
 * current tier is found, every label keeps its old text.
 */
using UnityEngine;

public class ArenaUserRankingInfo : MonoBehaviour 
{
	public GameObject	_objectTierIcon;
	public UILabel		_labelTierName;
	public UILabel		_labelRating;
	public UILabel		_labelRemainRating;

	void SetOwnerArenaTier()
	{
		if( _objectTierIcon == null )
		{
			return;
		}

		ArenaBattleTierBasic _tierBasic = ArenaManager.GetCurrentArenaTierBasic();
		if( _tierBasic != null )
		{
			_objectTierIcon.SendMessage( "ChangeSpriteByPath", _tierBasic._tierIcon );	

			// tierName
			SetTierName( _tierBasic._tierName );

			// rating
			SetArenaRating( ArenaManager.GetArenaRating() );

			// remainRating
			SetArenaRemainRating( _tierBasic );
		}	
	}

	void SetTierName(string _name)
	{
		if( _labelTierName == null )
		{
			return;
		}

		_labelTierName.text = _name;
	}

	void SetArenaRating(int _rating)
	{
		_labelRating.text = string.Format("{0} {1}", LocalTextData.GetLocalText(1406), _rating.ToString() );
	}

	void SetArenaRemainRating(ArenaBattleTierBasic _currentTierBasic)
	{
		if( _labelRemainRating == null )
		{
			return;
		}

		// The tier at _index - 1 is read as the next tier up. For example, a next-tier rating of
		// 1500 and an own rating of 1420 give "+80". At or past that rating, or with no tier at
		// that index, the label is cleared.
		ArenaBattleTierBasic nextTierBasic = ArenaBattleInfoData.GetTierBasicByIndex(_currentTierBasic._index -1);
		string remainRating = string.Empty;
		if( nextTierBasic != null )
		{
			int _value = nextTierBasic._tierRating - ArenaManager.GetArenaRating();		
			if( _value > 0 )
			{
				remainRating = string.Format("{0} +{1}", LocalTextData.GetLocalText(1657), _value);
			}
		}
		_labelRemainRating.text = remainRating;
	}
}
