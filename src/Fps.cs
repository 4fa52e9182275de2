/*
 * In development builds, measures the average frame rate over each _updateInterval and each frame
 * sends a text with that rate, the process working set in megabytes and the system memory size to
 * SetText on this object. In other builds the object deactivates itself in Awake, so Update never
 * runs.
 */
using System;
using System.Diagnostics;
using Process = System.Diagnostics.Process;
using UnityEngine;
using Random = UnityEngine.Random;

public class Fps : MonoBehaviour {
	public float _updateInterval = 0.5f;
	
	private float		_accum; // FPS accumulated over the interval
	private int			_frames;
	private float		_timeleft;
	private	float		_fps;
	private long		_memory;
	
	private	Process		_currentprocess;
	
	private void Awake()
	{
		if ( true == GameUtil.IsBuildDevelop() )
		{
			_timeleft = _updateInterval;
		}
		else
		{
			gameObject.SetActive( false );
		}
		
		_currentprocess = Process.GetCurrentProcess();
	}	
	
	
	private void Update()
	{
		if( GameUtil.IsBuildDevelop() )
		{
			_timeleft -= Time.deltaTime;
			// Each frame adds its instantaneous rate, so the average of the rates is taken; at a
			// steady 60 fps a 0.5 s interval sums about 30 values of 60 and yields 60.
			_accum += Time.timeScale / Time.deltaTime;
			++_frames;
			if( _timeleft <= 0.0 )
			{
				_fps = ( _accum / _frames );
				_timeleft = _updateInterval;
				_accum = 0.0f;
				_frames = 0;
			}
			_memory = (_currentprocess.WorkingSet64 / 1024) / 1024;
			gameObject.SendMessage( "SetText" , string.Format("FPS:{0:#0.000}\nMEM:{1}\nMAXMEM{2}", _fps , _memory , SystemInfo.systemMemorySize) );
		}
	}
}
