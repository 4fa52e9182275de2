/*
 * Holds a push value and an in-game alarm value, both set by the constructor.
 */
using UnityEngine;

public	class NotificationSettingData
{
	public	int		_pushValue		= 0;
	public	int		_inGameAlarmValue	= 0;

	public	NotificationSettingData(int _pushValue, int _inGameAlarmValue)
	{
		this._pushValue = _pushValue;
		this._inGameAlarmValue = _inGameAlarmValue;
	}
}
