/*
 * Only in tournament observer mode, writes the winner's ID into two labels by replacing "@" in
 * text 726. The winner depends on ArenaObserverManager.DetachInfoType: 1 picks the red user, 2 the
 * blue user and 3 none, and any other value falls back to the battle's win team.
 */
using UnityEngine;

public class ArenaObserverResultBattleAnimationEvent : MonoBehaviour
{
	public UILabel _labelWinnerID1;
	public UILabel _labelWinnerID2;

	public void SetWinnerDisplay()
	{
		if ( BattlePlayManager.IsArenaTournamentObserverMode() == true )
		{
			string _winnerID = string.Empty;

			switch ( ArenaObserverManager.DetachInfoType )
			{
			default:
				{
					ResultType _resultType = BattlePlayManager.GetWinTeam();
					if ( _resultType == ResultType.RESULT_BLUE_WIN )
					{
						_winnerID = ArenaObserverManager.BlueUserInfo.UserID;
					}
					else if ( _resultType == ResultType.RESULT_RED_WIN )
					{
						_winnerID = ArenaObserverManager.RedUserInfo.UserID;
					}
					else
					{
						// Any result other than a blue or red win leaves the ID empty, which
						// blanks both labels below.
						GameUtil.LogWarning("ArenaObserverResultBattleAnimationEvent ResultType : " + _resultType);
					}
				}
				break;
			case 1:
				{
					_winnerID = ArenaObserverManager.RedUserInfo.UserID;
				}
				break;
			case 2:
				{
					_winnerID = ArenaObserverManager.BlueUserInfo.UserID;
				}
				break;
			case 3:
				{
					// DO NOTHING
				}
				break;
			}

			// An empty or null ID clears both labels instead of showing the template with an empty
			// name.
			if ( string.IsNullOrEmpty(_winnerID) == true )
			{
				_labelWinnerID1.text = string.Empty;
				_labelWinnerID2.text = string.Empty;
			}
			else
			{
				_labelWinnerID1.text = LocalTextData.GetLocalText(726).Replace("@", _winnerID);
				_labelWinnerID2.text = LocalTextData.GetLocalText(726).Replace("@", _winnerID);
			}
		}
	}
}
