/*
 * Shows a confirmation tip for one of two automatic actions and passes the player's choice to the
 * battle-ready extend window by message. SetAutoDeckBatchTip records the mode and a timestamp.
 * OnClickOk sends the accept message for that mode and then closes through OnGlobalTouchClose,
 * which the block flag or a 100 ms grace period can suppress.
 */
using System;
using UnityEngine;

public class AutoDeckBatchTip : MonoBehaviour
{
	private void SetGlobalTouchBlock(bool _block)
	{
		this._globalTouchBlock = _block;
	}

	private void SetAutoDeckBatchTip(int _type)
	{
		this._autoType = _type;
		// OnGlobalTouchClose checks this timestamp, so a touch that lands as the tip opens does
		// not close it again at once.
		this._globalTouchBlockTicks = DateTime.Now.Ticks;
		if (_type == 1)
		{
			this._labelInfo3.text = LocalTextData.GetLocalText(2215);
			this._objectCharBatchExam.SetActive(false);
		}
		else
		{
			this._labelInfo3.text = LocalTextData.GetLocalText(2213);
			this._objectCharBatchExam.SetActive(true);
		}
	}

	public void OnClickOk()
	{
		if (this._objectBattleReadyExtendWindow.activeInHierarchy)
		{
			// Types 0 and 1 each send their own accept message. Any other type sends nothing but
			// still goes on to the close path.
			if (this._autoType == 0)
			{
				this._objectBattleReadyExtendWindow.SendMessage("OnAcceptAutoDeckBatch");
			}
			else if (this._autoType == 1)
			{
				this._objectBattleReadyExtendWindow.SendMessage("OnAcceptCharSequenceAuto");
			}
		}
		this.OnGlobalTouchClose();
	}

	public void OnGlobalTouchClose()
	{
		if (this._globalTouchBlock)
		{
			return;
		}
		// Ticks are 100 ns units, so dividing by 1E+07 gives seconds. A gap of 500,000 ticks is
		// 0.05 s, and that close is ignored.
		if ((float)(DateTime.Now.Ticks - this._globalTouchBlockTicks) / 1E+07f < 0.1f)
		{
			return;
		}
		this._objectBattleReadyExtendWindow.SendMessage("OnCloseAutoDeckBatchTip");
	}

	public GameObject _objectBattleReadyExtendWindow;

	public GameObject _objectCharBatchExam;

	public UILabel _labelInfo3;

	private bool _globalTouchBlock;

	private long _globalTouchBlockTicks;

	private int _autoType;
}
