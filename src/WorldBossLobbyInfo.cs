/*
 * Fills the world boss lobby panel from the boss and user state held by WorldBossManager and the
 * WorldBossData tables, and counts the event's remaining time down once a second. SetInfo caches
 * the boss info, user info and boss table row in fields, and runs the Set* steps in order only
 * when all three are found. The level, progress, point and grade steps and the help tooltip read
 * those cached fields. Widgets are driven by SendMessage with method names such as "SetText". When
 * time is up, either at start or when the countdown ends, CloseProcess passes the window a new
 * lobby message type and shows a message box; pausing stops the countdown and resuming restarts
 * it.
 */
using UnityEngine;
using System.Text;
using System.Collections;

public class WorldBossLobbyInfo : MonoBehaviour
{
	public GameObject _objectWorldBossWindow = null;
	public GameObject _objectHelpTooltip = null;
	public Transform _transformHelpTooltipButton = null;
	public GameObject _objectBossLevel = null;
	public GameObject _objectBossName = null;
	public UIProgressBar _uiProgressBar = null;
	public GameObject _objectProgressTitle = null;
	public GameObject _objectProgressCount = null;
	public GameObject _objectProgressBarIcon = null;
	public GameObject _objectProgressBarImage = null;
	public GameObject _objectRemainTime = null;
	public GameObject _objectTotalPoint = null;
	public GameObject _objectMyPointCotain = null;
	public GameObject _objectNextGradePoint = null;
	public GameObject _objectMyTopPoint = null;
	public GameObject _objectWorldTopPoint = null;
	public GameObject _objectWorldTopUserId = null;
	public GameObject _objectWorldTopUserInfoIcon = null;
	public GameObject[] _objectSortArray = null;

	private WorldBossInfo _worldBossInfo = null;
	private WorldBossBasic _worldBossBasic = null;
	private WorldBossUserInfo _worldBossUserInfo = null;

	public void OnClickBossHelpTooltip()
	{
		// The boss's char code comes from the cached boss row, so a completed SetInfo is needed
		// before this click; the card data goes out only if FindObjectManager finds the window.
		BattleCharData charData = new BattleCharData(GameUtil.ConvertSimpleByCharCode(_worldBossBasic._bossCharCode, 1, 0));
		GameObject obj = FindObjectManager.instance.GetObject("CharCardSimpleWindow");
		if(obj != null)
		{
			obj.SetActive(true);
			obj.SendMessage("SetWorldBossSimpleData", charData);
		}
	}

	public void OnClickWorldTopPointUserInfo()
	{
		// The top scorer is matched by user index: the local player opens their own card, and any
		// other index is passed on. Both messages go to this GameObject, so a component on it must
		// handle them.
		if(WorldBossManager.BossInfo.TopPointOwnerIndex == UserDataManager.UserData.GetUserIndex())
		{
			gameObject.SendMessage("OpenMyInfoCard");
		}
		else
		{
			gameObject.SendMessage("ShowPlayerInfoCard", WorldBossManager.BossInfo.TopPointOwnerIndex);
		}
	}

	private void SetInfo()
	{
		_worldBossInfo = WorldBossManager.BossInfo;
		if(_worldBossInfo == null)
			return;

		_worldBossUserInfo = WorldBossManager.UserInfo;
		if(_worldBossUserInfo == null)
			return;

		_worldBossBasic = WorldBossData.GetWorldBossBasic(_worldBossInfo.BossCode);
		if(_worldBossBasic == null)
			return;

		SetLevelName();
		SetProgressBar();
		SetRemainTime();
		SetTotalPoint();
		SetMyPointContain();
		SetNextGradePoint();
		SetMyTopPoint();
		SetWorldTopPoint();
		SetSortObject();
	}

	private void SetLevelName()
	{
		int level = WorldBossData.GetBossLevel(_worldBossBasic._bossLevelConst);
		_objectBossLevel.SendMessage("SetText", string.Format("Lv.{0}", level));

		CharBasic charBasic = CharInfoData.GetCharBasicByCode(_worldBossBasic._bossCharCode);
		if(charBasic != null)
			_objectBossName.SendMessage("SetText", charBasic._name);
	}

	private void SetProgressBar()
	{
		WorldBossTypeBasic typeBasic = WorldBossData.GetWorldBossTypeBasic(_worldBossBasic._bossType);
		// With no type row, the title, gauge sprites and bar keep whatever they showed before.
		if(typeBasic == null)
			return;

		_objectProgressTitle.SendMessage("SetText", typeBasic._bossProgressHelpText);
		_objectProgressBarIcon.SendMessage("ChangeSpriteByPath", typeBasic._bossProgressGaugeIconPath);
		_objectProgressBarImage.SendMessage("ChangeSpriteByPath", typeBasic._bossProgressGaugeImagePath);

		// The bar gets the rate as is, and the label truncates it to a whole percent: 0.456 shows
		// 45% and 0.999 shows 99%.
		float rate = _worldBossInfo.GetHealthRate();
		_uiProgressBar.value = rate;
		_objectProgressCount.SendMessage("SetText", string.Format("{0}%", (int)(rate * 100f)));
	}

	private void SetRemainTime()
	{
		if(WorldBossManager.RemainSeconds > 0)
		{
			// Started by name so OnApplicationPause can stop it by the same name.
			StartCoroutine("ProcessRemainSeconds");
		}
		else
		{
			CloseProcess();
		}
	}

	private void SetTotalPoint()
	{
		// n0 groups digits with no decimals, so 1234567 shows as 1,234,567 under an English
		// culture.
		_objectTotalPoint.SendMessage("SetText", _worldBossUserInfo.TotalPoint.ToString("n0"));
	}

	private void SetMyPointContain()
	{
		_objectMyPointCotain.SendMessage("SetData", _worldBossBasic);
	}

	private void SetNextGradePoint()
	{
		int nextGradeScore = WorldBossData.GetNextGradeScore(_worldBossUserInfo.TotalPoint);
		// A result of zero or less shows local text 2737 instead of a number.
		if(nextGradeScore > 0)
		{
			_objectNextGradePoint.SendMessage("SetText", nextGradeScore.ToString("n0"));
		}
		else
		{
			_objectNextGradePoint.SendMessage("SetText", LocalTextData.GetLocalText(2737));
		}
	}

	private void SetMyTopPoint()
	{
		_objectMyTopPoint.SendMessage("SetText", _worldBossUserInfo.TopPoint.ToString("n0"));
	}

	private void SetWorldTopPoint()
	{
		// Read from the manager, not the cached info. A top score of zero or less shows 0 and
		// hides the top user's name and info icon.
		int topPoint = WorldBossManager.BossInfo.TopPoint;
		if(topPoint > 0)
		{
			_objectWorldTopUserId.SetActive(true);
			_objectWorldTopUserInfoIcon.SetActive(true);
			_objectWorldTopPoint.SendMessage("SetText", topPoint.ToString("n0"));
			_objectWorldTopUserId.SendMessage("SetText", WorldBossManager.BossInfo.TopPointUserID);
		}
		else
		{
			_objectWorldTopPoint.SendMessage("SetText", "0");
			_objectWorldTopUserId.SetActive(false);
			_objectWorldTopUserInfoIcon.SetActive(false);
		}
	}

	private void SetSortObject()
	{
		int count = _objectSortArray.Length;
		for(int i = 0; i < count; ++i)
		{
			_objectSortArray[i].SendMessage("Sort");
		}
	}

	private void CloseProcess()
	{
		// Without a FindObjectManager instance nothing happens here, not even the message type
		// change.
		if(FindObjectManager.instance)
		{
			_objectWorldBossWindow.SendMessage("SetLobbyMessageType",
				GameUtil.ParseInt(2));

			FindObjectManager.instance.SetMessageBox(new MessageBoxData(
				LocalTextData.GetLocalText(4001),
				_objectWorldBossWindow,
				MsgBoxType.MSG_SHADOW_OK,
				0,
				MsgCommandType.MCT_NONE,
				string.Empty,
				string.Empty,
				"GUI1*textbar_char1"));
		}
	}

	// Usecoroutine - ProcessRemainSeconds
	private IEnumerator ProcessRemainSeconds()
	{
		int _sec = 0;
		int _min = 0;
		int _hour = 0;
		int _day = 0;
		StringBuilder _sb = new StringBuilder();
		// The remaining time is split once into day, hour, minute and second counters, each
		// clamped at zero; after that the loop counts them down locally and does not reread the
		// manager.
		int _remainSec = WorldBossManager.RemainSeconds;

		_day = (int)(_remainSec / 86400f);
		if(_day <= 0)
			_day = 0;

		_hour = GameUtil.GetRemainHour(_remainSec);
		if(_hour <= 0)
			_hour = 0;

		_min = GameUtil.GetRemainMin(_remainSec);
		if(_min <= 0)
			_min = 0;

		_sec = GameUtil.GetRemainSec(_remainSec);
		if(_sec <= 0)
			_sec = 0;

		_objectRemainTime.SetActive(true);

		while(true)
		{
			_sb.Length = 0;

			if(0 > _day && 0 > _hour && 0 > _min && 0 > _sec)
			{
				break;
			}

			_sb.Append(LocalTextData.GetLocalText(4004));
			// Days and hours appear only when positive and seconds never do; with no minutes,
			// hours or days left, text 1418 is shown instead.
			if(_day > 0)
				_sb.Append(_day.ToString()).Append(LocalTextData.GetLocalText(11));

			if(_hour > 0)
				_sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10));

			if(_min > 0)
				_sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));
			else if(_day <= 0 && _hour <= 0)
				_sb.Append(LocalTextData.GetLocalText(1418));

			_objectRemainTime.SendMessage("SetText", _sb.ToString());

			yield return new WaitForSeconds(1.0f);

			// Borrowing treats seconds and minutes as 0 to 59 and hours as 0 to 23. When all
			// counters are at zero, the next tick borrows through every unit, drops the day below
			// zero and ends the loop.
			--_sec;
			if(0 > _sec)
			{
				_sec += 60;
				--_min;
				if(0 > _min)
				{
					_min += 60;
					--_hour;
					if(0 > _hour)
					{
						_hour += 24;
						--_day;

						if(0 > _day)
							break;
					}
				}
			}
		}

		CloseProcess();
	}

	private void OnApplicationPause(bool pause)
	{
		// Stopping on pause means the restart on resume, which rereads
		// WorldBossManager.RemainSeconds, never leaves two countdowns running on stale counters.
		if(pause)
		{
			StopCoroutine("ProcessRemainSeconds");
		}
		else
		{
			SetRemainTime();
		}
	}
}
