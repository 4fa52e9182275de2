/*
 * Shows attack and defence win and loss tallies for the duel or new star duel mode.
 * SetBattleCountWindow is reached by SendMessage and picks the data source; SetInfo then formats
 * two colored label lines. Any other mode hides the window.
 */
using System.Text;
using UnityEngine;

public class BattleCountWindow : MonoBehaviour 
{
	public UILabel _labelTitle;
	public UILabel _labelATTCount;
	public UILabel _labelDEFCount;
	
	public string _bbCodeWin;
	public string _bbCodeLose;

	StringBuilder _sb = new StringBuilder();
	
	void SetBattleCountWindow(BattleModeType _showType)
	{
		switch(_showType)
		{
		case BattleModeType.BATTLE_MODE_DUEL_PLAY:
			SetInfo( LocalTextData.GetLocalText(6901), 
			        DuelModeManager.GetDuelTotalAttackWinCount(),
			        DuelModeManager.GetDuelTotalAttackLoseCount(),
			        DuelModeManager.GetDuelTotalDefenceWinCount(),
			        DuelModeManager.GetDuelTotalDefenceLoseCount() );
			break;
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY:
			SetInfo( LocalTextData.GetLocalText(6902),
			        NewStarDuelManager.UserInfo.TotalAttackWinCount,
			        NewStarDuelManager.UserInfo.TotalAttackLoseCount,
			        NewStarDuelManager.UserInfo.TotalDefenceWinCount,
			        NewStarDuelManager.UserInfo.TotalDefenceLoseCount );
			break;
		default:
			// This window has no tally source for other modes.
			gameObject.SetActive(false);
			break;
			
		}
	}
	
	/// <summary>
	/// Each line wraps wins in _bbCodeWin and losses in _bbCodeLose, each closed by "[-]". For
	/// example, with 12 wins and 3 losses the line reads: win code, 12, space, win text, space,
	/// [-], lose code, 3, space, lose text, [-].
	/// </summary>
	void SetInfo(string _title, int _winCount_ATT, int _loseCount_ATT, int _winCount_DEF, int _loseCount_DEF)
	{
		string _unitText = " ";
		string _winText = LocalTextData.GetLocalText(14);
		string _loseText = LocalTextData.GetLocalText(15);
		string _bbCodeEnd = "[-]";
		
		_labelTitle.text = _title;
		
		_sb.Length = 0;
		_sb.Append(_bbCodeWin).Append(_winCount_ATT).Append(_unitText).Append(_winText).Append(_unitText).Append(_bbCodeEnd);
		_sb.Append(_bbCodeLose).Append(_loseCount_ATT).Append(_unitText).Append(_loseText).Append(_bbCodeEnd);
		
		_labelATTCount.text = _sb.ToString();
		
		_sb.Length = 0;
		_sb.Append(_bbCodeWin).Append(_winCount_DEF).Append(_unitText).Append(_winText).Append(_unitText).Append(_bbCodeEnd);
		_sb.Append(_bbCodeLose).Append(_loseCount_DEF).Append(_unitText).Append(_loseText).Append(_bbCodeEnd);
		
		_labelDEFCount.text = _sb.ToString();
	}
}
