/*
 * Matching-start button whose look and click follow whether the arena is open. OnEnable caches the
 * phase info. SetButton picks the enabled or disabled sprite and starts a countdown from the
 * phase's remaining seconds. Clicks go to the arena window while the arena is open and otherwise
 * show a message box. When the countdown runs out, or the app returns from pause, the arena window
 * is sent SetPhaseInfoList.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ArenaMatchingButton : MonoBehaviour
{
	public GameObject _objectArenaWindow = null;

	public GameObject _objectMatchingText = null;
	public GameObject _objectRemainTime = null;
	public GameObject _objectButtonImage = null;

	public string _enableSprite = string.Empty;
	public string _disableSprite = string.Empty;

	private ArenaPhaseInfo _arenaPhaseInfo = null;

	public void OnClickMatchingStart()
	{
		if ( _arenaPhaseInfo.IsArenaOpen() )
		{
			if ( _objectArenaWindow != null )
			{
				_objectArenaWindow.SendMessage("OnClickMatchingStart");
			}
		}
		else
		{
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1849), null,
                    MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
		}
	}

	private void OnEnable()
	{
		_arenaPhaseInfo = ArenaManager.GetArenaPhaseInfo();
	}

	// 아레나 오픈 상태에 따라서 버튼 상태 변경
	private void SetButton()
	{
		if ( _arenaPhaseInfo.IsArenaOpen() )
		{
			_objectRemainTime.SetActive(false);
			_objectMatchingText.SetActive(true);
			_objectButtonImage.SendMessage("ChangeSpriteByName", _enableSprite);
		}
		else
		{
			_objectRemainTime.SetActive(true);
			_objectMatchingText.SetActive(false);
			_objectButtonImage.SendMessage("ChangeSpriteByName", _disableSprite);
		}

		StopAllCoroutines();
		// The countdown starts in both states, but it only writes text while the remaining-time
		// object is active.
		StartCoroutine("ProcessRemainTime", _arenaPhaseInfo.GetCurrentRemainSeconds());
	}

	private IEnumerator ProcessRemainTime(int _remainSeconds)
	{
		int _sec = 0;
		int _min = 0;
		int _hour = 0;

		StringBuilder _sb = new StringBuilder();

		// Negative helper results are clamped to zero, so the countdown never starts below zero.
		_hour	= GameUtil.GetRemainHour(_remainSeconds);
		if ( _hour <= 0 )
		{
			_hour = 0;
		}

		_min	= GameUtil.GetRemainMin(_remainSeconds);
		if ( _min <= 0 )
		{
			_min = 0;
		}

		_sec	= GameUtil.GetRemainSec(_remainSeconds);
		if ( _sec <= 0 )
		{
			_sec = 0;
		}

		while (true)
		{
			if ( _objectRemainTime.activeInHierarchy )
			{
				_sb.Length = 0;

				if ( _hour < 0 && _min < 0 && _sec < 0 ) // 0초 일때 시간 해졌 띄우려고 <0
				{
					break;
				}

				// 남은 시
				if ( _hour > 0 )
				{
					_sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10));	// 시
				}

				// 남은 분
				if ( _min > 0 )
				{
					_sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));		// 분
				}
				else if ( _hour <= 0 )
				{
					// With no hours and no minutes left, text 1418 takes the place of a number;
					// for example, hour 0, minute 0, second 40 shows text 1418, a space and text
					// 1116.
					_sb.Append(LocalTextData.GetLocalText(1418));
				}

				// 후 개시
				_sb.Append(" ").Append(LocalTextData.GetLocalText(1116));

				_objectRemainTime.SendMessage("SetText", _sb.ToString());
			}

			yield return new WaitForSeconds(1f);

			// Borrows like a clock: from 0:01:00, one second later the values are 0:00:59. From
			// 0:00:00, the seconds wrap to 59, the minutes wrap to 59 and the hour drops to -1,
			// which ends the loop.
			_sec--;
			if ( _sec < 0 )
			{
				_sec += 60;
				_min--;

				if ( _min < 0 )
				{
					_min += 60;
					_hour--;
					if ( _hour < 0 )
					{
						break;
					}
				}
			}
		}

		// The arena window rebuilds its phase info after the countdown ends; this matters when the
		// open or closed state flips.
		_objectArenaWindow.SendMessage("SetPhaseInfoList");
	}

    // 어플 백그라운드 갈때 남은 시간 현재 시간으로 동기화
    private void OnApplicationPause(bool pause)
    {
        if(pause == true)
        {
            // Pausing stops the countdown; on resume it is not restarted here, and the arena
            // window is asked to refresh instead.
            StopAllCoroutines();
        }
        else
        {
            _objectArenaWindow.SendMessage("SetPhaseInfoList");
        }
    }
}
