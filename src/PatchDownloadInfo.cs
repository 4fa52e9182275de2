/*
 * Times one named bundle's download: Start stores DateTime.Now ticks, and Finish divides the
 * elapsed ticks by 10,000,000 ticks per second for GetTotalSec.
 */
using UnityEngine;

public class PatchDownloadInfo
{

	public string _bundleName;
	private long _patchStartTick;
	private float _totalSec;

	public float _contentLength;

	public PatchDownloadInfo(string _name) {
		_bundleName = _name;
	}

	public void Start() {
		_patchStartTick = System.DateTime.Now.Ticks;
	}

	public void Finish() {
		_totalSec = (System.DateTime.Now.Ticks - _patchStartTick) / 10000000.0f;
	}

	public float GetTotalSec() {
		return _totalSec;
	}
}
