/*
 * Counts a package's remaining seconds down from the last SetRemainTime, subtracting truncated
 * elapsed seconds and never going below 0.
 */
using UnityEngine;
using System;

public class PackageRemainTime
{
	public long	_syncTick = 0;
	public int	_packageRemainTime = 0;
	
	public PackageRemainTime(int _remainTime)
	{
		SetRemainTime(_remainTime);
	}

	public int GetRemainTime()
	{
		int passSec = Mathf.Max(0, (int)((DateTime.Now.Ticks - _syncTick) / 10000000f));
		return Mathf.Max(0, _packageRemainTime - passSec);
	}
	public void SetRemainTime(int _remainTime)
	{
		_syncTick = DateTime.Now.Ticks;
		_packageRemainTime = _remainTime;
	}
}
