/*
 * Shows a timed announcement. AnnounceBoxData stamps the time it was created and reports when its
 * seconds have run out. AnnounceBox sizes the window to the message, centres an icon and the text
 * as one row, and checks once a second whether to hide itself.
 */
using System.Collections;
using UnityEngine;
public class AnnounceBoxData
{
	public string _message;
	public int _remainSeconds;
	private long _currentTicks;
	public AnnounceBoxData(string _m, int _rs)
	{
		_message = _m;
		_remainSeconds = _rs;
		_currentTicks = System.DateTime.Now.Ticks;
	}
	public bool IsEnd()
	{
		if (_message == string.Empty)
		{
			return true;
		}
		// Ticks are 100 ns, so 1E+07 make a second. The cast truncates: with _remainSeconds 5 the
		// box is still live at 5.9 s and ends once 6 s have passed.
		int elapsedSeconds = (int)((float)(System.DateTime.Now.Ticks - _currentTicks) / 1E+07f);
		if (elapsedSeconds > _remainSeconds)
		{
			return true;
		}
		return false;
	}
}
public class AnnounceBox : MonoBehaviour
{
	public UILabel _labelText;
	public Transform _transformText;
	public Transform _transformPoint;
	public UISprite _spritePoint;
	public UISprite _spriteWindow;
	public int _windowHeight;

	private AnnounceBoxData _announceBoxData;
	private int _textWidth;
	private void SetAnnounce(AnnounceBoxData _data)
	{
		_announceBoxData = _data;
		if (_announceBoxData.IsEnd())
		{
			base.gameObject.SetActive(false);
			return;
		}
		if (_textWidth == 0)
		{
			_textWidth = _labelText.width;
		}
		_labelText.width = _textWidth;
		_labelText.text = _announceBoxData._message;
		_labelText.AssumeNaturalSize();
		// The window grows by the label height beyond one line: a base of 60, font size 20 and
		// label height 44 give 84.
		_spriteWindow.height = _windowHeight + (_labelText.height - _labelText.fontSize);
		float rowWidth = (float)_spritePoint.width + (float)_labelText.width + 3f;
		float rowLeft = 0f - rowWidth * 0.5f;
		float pointX = rowLeft + (float)(_spritePoint.width * 0.5);
		_transformPoint.localPosition = new Vector3(pointX, _transformPoint.localPosition.y, _transformPoint.localPosition.z);
		// An icon width of 20 and a label width of 200 give a row of 223, icon centre -101.5 and
		// text centre 11.5, so the row spans -111.5 to 111.5.
		float x = pointX + (float)(_spritePoint.width * 0.5) + 3f + (float)(_labelText.width * 0.5);
		_transformText.localPosition = new Vector3(x, _transformText.localPosition.y, _transformText.localPosition.z);
		StopAllCoroutines();
		StartCoroutine("InActiveSeconds");
	}
	private IEnumerator InActiveSeconds()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			if (_announceBoxData == null || _announceBoxData.IsEnd())
			{
				break;
			}
		}
		base.gameObject.SetActive(false);
	}
}
