/*
 * Shows the weekly win and lose counts and win rate for attack or defence history in the active
 * duel mode. It lets the player reset them after a yes/no message box, and a completed reset
 * request refreshes the labels using the stored history type.
 */
using UnityEngine;

public class WeekOddsWidget : MonoBehaviour {
	public UILabel _labelWinAndLose;
	public UILabel _labelRate;                  // 숫자만 
	public UILabel _labelPercentText;           // %
    public Color _colorGreen;
    public Color _colorRed;
    public Color _default;
	
	/// <summary>
	/// Remembered so OnClickReset, OnMsgOk and the post-reset refresh all use the same history
	/// type.
	/// </summary>
	DuelHistoryContaionType _widgetType;
	
	void SetWeekOddsWidget(DuelHistoryContaionType _type)
	{
		_widgetType = _type;

		if (BattlePlayManager.IsDuelBattleMainMode ()) {
			// Any type other than DHCT_ATT_HISTORY reads the defence counts.
			if (_widgetType == DuelHistoryContaionType.DHCT_ATT_HISTORY) {
				SetLabel (DuelModeManager.GetDuelWeekAttackWinCount (), DuelModeManager.GetDuelWeekAttackLoseCount ());
			} else {
				SetLabel (DuelModeManager.GetDuelWeekDefenceWinCount (), DuelModeManager.GetDuelWeekDefenceLoseCount ());
			}
		} else if (BattlePlayManager.IsNewStarDuelMainMode ()) {
			if (_widgetType == DuelHistoryContaionType.DHCT_ATT_HISTORY) {
				SetLabel (NewStarDuelManager.UserInfo.WeekAttackWinCount, NewStarDuelManager.UserInfo.WeekAttackLoseCount);
			} else {
				SetLabel (NewStarDuelManager.UserInfo.WeekDefenceWinCount, NewStarDuelManager.UserInfo.WeekDefenceLoseCount);
			}
		}
	}
    
	void SetLabel(int _win, int _lose)
	{
		string _text = string.Empty;

		if (_win == 0 && _lose == 0)
		{
			_text = "-";
            _labelRate.color = _default;
            _labelPercentText.gameObject.SetActive(false);
            _labelPercentText.color = _default;
        }
        else
        {
			// Truncates to one decimal, adds 0.01, then rounds to a whole percent. For 2 wins and
			// 1 loss: 666.67, then 66.6, 66.61 and 67. For 1 win and 7 losses: 12.5, then 12.51
			// and 13.
			float _per = ( (float)_win / (float)(_win + _lose) ) * 1000;
			_per = Mathf.Floor(_per) / 10.0f;
			_per += 0.01f;
			_per = Mathf.RoundToInt(_per);

            _labelPercentText.gameObject.SetActive(true);
            // 50 or more is green, so 1 win and 1 loss (50) shows green.
            if (_per >= 50) {
                _labelRate.color = _colorGreen;
                _labelPercentText.color = _colorGreen;
            }
            else {
                _labelRate.color = _colorRed;
                _labelPercentText.color = _colorRed;
            }

			_text = _per.ToString();
		}

		_labelRate.text = _text;
		// Shows the win count with its localized suffix, a space, then the lose count with its
		// suffix.
		_labelWinAndLose.text = string.Format ("{0}{2} {1}{3}", _win, _lose, LocalTextData.GetLocalText (14), LocalTextData.GetLocalText (15));
	}
	
	/// <summary>
	/// Returns when the selected counts sum to zero. Otherwise it asks for confirmation with this
	/// GameObject as the message box target.
	/// </summary>
	public void OnClickReset () {

		if (BattlePlayManager.IsDuelBattleMainMode ()) {
			if (_widgetType == DuelHistoryContaionType.DHCT_ATT_HISTORY) {
				if (DuelModeManager.GetDuelWeekAttackWinCount () + DuelModeManager.GetDuelWeekAttackLoseCount () == 0)
					return;
			} else {
				if (DuelModeManager.GetDuelWeekDefenceWinCount () + DuelModeManager.GetDuelWeekDefenceLoseCount () == 0)
					return;
			}
		} else if (BattlePlayManager.IsNewStarDuelMainMode ()) {
			if (_widgetType == DuelHistoryContaionType.DHCT_ATT_HISTORY) {
				if (NewStarDuelManager.UserInfo.WeekAttackWinCount + NewStarDuelManager.UserInfo.WeekAttackLoseCount == 0)
					return;
			} else {
				if (NewStarDuelManager.UserInfo.WeekDefenceWinCount + NewStarDuelManager.UserInfo.WeekDefenceLoseCount == 0)
					return;
			}
		}

		if ((bool)FindObjectManager.instance) {
			// 초기화 하시겠습니까?
			FindObjectManager.instance.SetMessageBox (new MessageBoxData (LocalTextData.GetLocalText (6900), gameObject, MsgBoxType.MSG_YESNO, 0f, 2176, 1693));
		}
	}
	
	void OnMsgOk () {

		if (BattlePlayManager.IsDuelBattleMainMode ()) {
			// Both requests pass OnCompleteRequest, which rereads the counts for the stored type.
			WebServerModule.instance.Request (new UserDuelWeekWinLoseResetRequest (_widgetType, OnCompleteRequest));
		} else if (BattlePlayManager.IsNewStarDuelMainMode ()) {
			WebServerModule.instance.Request (new UserNewStarDuelWeekWinLoseResetRequest (_widgetType, OnCompleteRequest));
		}
	}
	
	void OnMsgX () {
		
	}
	
	void OnCompleteRequest () {
		SetWeekOddsWidget (_widgetType);
	}
}
