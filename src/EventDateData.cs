/*
 * Describes one timed event whose start and end are second offsets from the moment the object is
 * created, so every time query measures elapsed seconds from the stored creation ticks.
 * CheckChangeEvent refreshes the cached live and ended flags that IsLiveEvent and IsEndEvent
 * return; both flags stay false until it first runs. The class also parses its stored date strings
 * and builds a web event link.
 */
using System;
using System.Text;
using UnityEngine;

public class EventDateData
{
	private uint _index;

	private int _type;

	private uint _code;

	private int _count;

	private int _startSeconds;

	private int _endSeconds;

	private bool _liveEvent;

	private long _eventDateDataTicks;

	private string _startDate;

	private string _endDate;

	private string _webEventUrl;

	private bool _endEvent;

	public EventDateData(uint _ei, int _et, uint _ec, int _pc, int _esrs, int _eers, string _sd, string _ed, string _url)
	{
		this._index = _ei;
		this._type = _et;
		this._code = _ec;
		this._count = _pc;
		this._startSeconds = _esrs;
		this._endSeconds = _eers;
		// This is the baseline for all elapsed-time math; 10000000 ticks make one second.
		this._eventDateDataTicks = DateTime.Now.Ticks;
		this._startDate = _sd;
		this._endDate = _ed;
		this._webEventUrl = _url;
	}

	public uint GetCode()
	{
		return this._code;
	}

	public uint GetIndex()
	{
		return this._index;
	}

	public int GetEventType()
	{
		return this._type;
	}

	public bool IsEndEvent()
	{
		return this._endEvent;
	}

	public bool IsLiveEvent()
	{
		return this._liveEvent;
	}

	public int GetEventRemainSec()
	{
		// Example: an end offset of 3600 with 600 seconds elapsed gives 3000; once past the end it
		// stays at 0.
		return Mathf.Max(0, this._endSeconds - (int)((DateTime.Now.Ticks - this._eventDateDataTicks) / 10000000L));
	}

	public int GetEventStartSec()
	{
		// Seconds since the event started, or 0 before the start; GetEventStartRemainSec below is
		// the unclamped opposite and goes negative after the start.
		return Mathf.Max(0, -(this._startSeconds - (int)((DateTime.Now.Ticks - this._eventDateDataTicks) / 10000000L)));
	}

	public int GetEventStartRemainSec()
	{
		return this._startSeconds - (int)((DateTime.Now.Ticks - this._eventDateDataTicks) / 10000000L);
	}

	public bool CheckEvent(bool _isLiveCheck = true)
	{
		int elapsedSeconds = (int)((DateTime.Now.Ticks - this._eventDateDataTicks) / 10000000L);
		// Live means the start offset has passed and the end offset has not; with _isLiveCheck
		// false the result is inverted, so it is also true before the start.
		if (this._startSeconds - elapsedSeconds <= 0 && this._endSeconds - elapsedSeconds > 0)
		{
			return _isLiveCheck;
		}
		return !_isLiveCheck;
	}

	public bool CheckChangeEvent()
	{
		bool liveEvent = this._liveEvent;
		bool endEvent = this._endEvent;
		// _endEvent always ends up as the opposite of _liveEvent.
		this._liveEvent = this.CheckEvent(true);
		this._endEvent = this.CheckEvent(false);
		return liveEvent != this._liveEvent || endEvent != this._endEvent;
	}

	public DateTime GetStartDate()
	{
		if (string.IsNullOrEmpty(this._startDate))
		{
			return DateTime.MinValue;
		}
		char[] separator = new char[]
		{
			'-',
			':',
			' '
		};
		// Expects year-month-day hour:minute:second with these separators; fewer than six parts or
		// non-numeric text throws.
		string[] dateParts = this._startDate.Split(separator);
		return new DateTime(Convert.ToInt32(dateParts[0]), Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateParts[2]), Convert.ToInt32(dateParts[3]), Convert.ToInt32(dateParts[4]), Convert.ToInt32(dateParts[5]));
	}

	public DateTime GetEndDate()
	{
		if (string.IsNullOrEmpty(this._endDate))
		{
			return DateTime.MinValue;
		}
		char[] separator = new char[]
		{
			'-',
			':',
			' '
		};
		string[] dateParts = this._endDate.Split(separator);
		return new DateTime(Convert.ToInt32(dateParts[0]), Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateParts[2]), Convert.ToInt32(dateParts[3]), Convert.ToInt32(dateParts[4]), Convert.ToInt32(dateParts[5]));
	}

	public string GetWebEventUrl()
	{
		if (string.IsNullOrEmpty(this._webEventUrl))
		{
			return string.Empty;
		}
		StringBuilder stringBuilder = new StringBuilder();
		if (AppLocaleData.IsGlobal())
		{
			// StringBuilder.Replace acts on the whole buffer, which at this point holds only the
			// URL, so the access token appended afterwards is not touched by the @ and #
			// substitutions.
			stringBuilder.Append(this._webEventUrl).Replace("@", AppLocaleData.GetSelectRegion().ToString()).Replace("#", AppLocaleData.ConvertLanguegeTypeByBribevelLocale(GameSettingManager.GameSettingData.GetLanguegeType()));
		}
		else
		{
			stringBuilder.Append(this._webEventUrl);
		}
		stringBuilder.Append(UserDataManager.UserData.GetAccessToken());
		// This final Replace does cover the token, turning every pipe into its percent-encoded
		// form.
		return stringBuilder.ToString().Replace("|", "%7c");
	}

	public int GetPopulerCount()
	{
		return this._count;
	}
}
