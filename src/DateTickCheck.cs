using UnityEngine;

/// <summary>
/// Measures the time from construction to WriteLog and logs it after the given label.
/// </summary>
public class DateTickCheck
{
	private string _label;
	private long _startTicks;

	public DateTickCheck(string _text)
	{
		_label = _text;
		_startTicks = System.DateTime.Now.Ticks;
	}

	public void WriteLog(TickCheckLog _level)
	{
		string _message = _label + ((System.DateTime.Now.Ticks - _startTicks) / 10000L) + " ms";
		if (_level == TickCheckLog.TCL_WARNING)
			GameUtil.LogWarning(_message);
		else
			GameUtil.Log(_message);
	}
}
