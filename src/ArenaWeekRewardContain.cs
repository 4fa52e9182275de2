/*
 * Fills the weekly reward panel with the owner's current tier icon and name, current rating,
 * current rank and best rating. It then sends Sort to the sort object. Nothing changes when no
 * current tier is found, and UnSelectWindow does nothing.
 */
using UnityEngine;
using System.Text;

public class ArenaWeekRewardContain : MonoBehaviour 
{
	public GameObject 	_objectTierIcon;
	public UILabel 		_labelTierName;
	public UILabel 		_labelCurrentRating;
	public UILabel 		_labelCurrentRank;
	public GameObject 	_objectSort;
	public UILabel 		_labelTopRecord;
	public GameObject 	_objectGrid;

	/// <summary>
	/// A single builder is reused for each label, with its Length set to 0 between them.
	/// </summary>
	StringBuilder		_sb = new StringBuilder();
	
	void SelectWindow()
	{
		ArenaBattleTierBasic _tierbasic	= ArenaManager.GetCurrentArenaTierBasic();
		if( _tierbasic != null )
		{
			_sb.Length = 0;

			// Icon And TName
			_objectTierIcon.SendMessage( "ChangeSpriteByPath", _tierbasic._tierIcon );
			_labelTierName.text = _tierbasic._tierName;
			
            // Rating
			_sb.Append( ArenaManager.GetArenaRating() ).Append( LocalTextData.GetLocalText(173) );
			_labelCurrentRating.text = _sb.ToString();
			_sb.Length = 0;
			
			// CurrentRank
			if( ArenaManager.GetArenaRank() != 0 )
			{
				_sb.Append( ArenaManager.GetArenaRank() ).Append( LocalTextData.GetLocalText(85) );
			}

			_labelCurrentRank.text = _sb.ToString();
			_sb.Length = 0;
			
			// TopRecord
			_sb.Append( LocalTextData.GetLocalText(1663) ).Append(" ").Append( ArenaManager.GetArenaTopRating() ).Append( LocalTextData.GetLocalText(173) );
			_labelTopRecord.text = _sb.ToString();

			// Sort
			_objectSort.SendMessage( "Sort" );
		}
	}

	void UnSelectWindow()
	{
	}
}
