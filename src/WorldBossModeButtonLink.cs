/*
 * Sets up the world boss entry panel on the menu each time it is enabled. If the boss table marks
 * no world boss open, placeholder art and a caution are shown. Otherwise the current boss's banner
 * and texts appear, and the player's campaign stage chooses between a per-second countdown of the
 * event time and a caution built around the limit stage. When time is up, the timer gives way to
 * caution text. OnClickEnterWorldBoss fades, then opens the world boss window and hides the menu
 * parent.
 */
using UnityEngine;
using System.Text;
using System.Collections;

public class WorldBossModeButtonLink : MonoBehaviour
{
	public GameObject _objectWorldBossWindow = null;
	public GameObject _objectMenuParent = null;
	public GameObject _objectRemainTime = null;
	public GameObject _objectBossImage = null;
	public GameObject _objectBossName = null;
	public GameObject _objectBossInfo = null;
	public GameObject _objectCautionButton = null;
	public GameObject _objectCautionText = null;

	private void OnEnable()
	{
		// Hidden first so each enable starts clean; only the closed and locked cases below show it
		// again.
		_objectCautionButton.SetActive(false);

		WorldBossBasicList basicList = WorldBossData.GetWorldBossBasicList();
		if(basicList == null)
			return;

		// Zero means no open boss: the placeholder image, title and info are shown with caution
		// text 5023, and the timer is hidden.
		if(basicList._openWorldBoss == 0)
		{
			_objectBossImage.SendMessage("ChangeSpriteByPath", basicList._dummyImagePath);
			_objectBossName.SendMessage("SetText", basicList._dummyTitleText);
			_objectBossInfo.SendMessage("SetText", basicList._dummyInfoText);

			_objectCautionButton.SetActive(true);
			_objectCautionText.SendMessage("SetText", LocalTextData.GetLocalText(5023));
			_objectRemainTime.SetActive(false);
		}
		else
		{
			SetBossInfo();

			// Mode and type are fixed at 0 here and in OnApplicationPause, so the stage check and
			// the message use the same campaign.
			int _mode = 0;
			int _type = 0;
			int _limitStage = WorldBossData.GetLimitCampaignStage();
			int currentStage = UserCampaignManager.GetStageNumber(_mode, _type);

			// Access needs a stage strictly past the limit: with a limit of 25, a current stage of
			// 25 still shows the caution.
			if(currentStage > _limitStage)
			{
				SetRemainTime();
			}
			else
			{
				_objectCautionButton.SetActive(true);

				CampaignModeBattleBasic basic = CampaignModeData.Data(_mode).GetCampaignBattleBasicByNumber(_limitStage, false);
				if(basic != null)
				{
					int chapter = basic._chapterIndex;
					int stage = CampaignModeData.Data(_mode).GetChapterStageNumberByNumber(_limitStage);
					System.Text.StringBuilder _message = new System.Text.StringBuilder();
					// Text 1467 gets "$" replaced by the season name and "@" by the stage label,
					// formatted as the bracketed type, then chapter-stage.
					_message.Append(LocalTextData.GetLocalText(1467));
					_message = _message.Replace("$", CampaignModeData.Data(_mode).GetSeasonLocalText());
					string _stageType = string.Empty;

					if(_type == 0)
					{
						_stageType = string.Format("[{0}]", LocalTextData.GetLocalText(1191));
					}
					else
					{
						_stageType = string.Format("[{0}]", LocalTextData.GetLocalText(1192));
					}
					_message = _message.Replace("@", string.Format("{2} {0}-{1}", chapter, stage, _stageType));

					_objectCautionText.SendMessage("SetText", _message.ToString());
				}
				else
				{
					// Without a battle row, the limit is split as ten stages per chapter: 25 gives
					// chapter 3 stage 5, and 30 gives chapter 3 stage 10.
					int chapter = _limitStage / 10;
					int stage = _limitStage % 10;
					if(stage != 0)
					{
						++chapter;
					}
					else
					{
						stage = 10;
					}

					System.Text.StringBuilder _message = new System.Text.StringBuilder();
					_message.Append(LocalTextData.GetLocalText(1467));
					_message = _message.Replace("$", CampaignModeData.Data(_mode).GetSeasonLocalText());
					string _stageType = string.Empty;

					if(_type == 0)
					{
						_stageType = string.Format("[{0}]", LocalTextData.GetLocalText(1191));
					}
					else
					{
						_stageType = string.Format("[{0}]", LocalTextData.GetLocalText(1192));
					}
					_message = _message.Replace("@", string.Format("{2} {0}-{1}", chapter, stage, _stageType));

					_objectCautionText.SendMessage("SetText", _message.ToString());
				}
			}
		}
	}

	private void OnDisable()
	{
		// Stops the countdown while the component is disabled; the next OnEnable starts a fresh
		// one.
		StopAllCoroutines();
	}

	private void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			// Stopped on pause so the restart on resume, which rereads
			// WorldBossManager.RemainSeconds, never leaves two countdowns running; the stage check
			// is repeated before restarting.
			StopCoroutine("ProcessRemainSeconds");
		}
		else
		{
			int _limitStage = WorldBossData.GetLimitCampaignStage();
			int currentStage = UserCampaignManager.GetStageNumber(0, 0);
			if(currentStage > _limitStage)
			{
				SetRemainTime();
			}
		}
	}

	public void OnClickEnterWorldBoss()
	{
		// The window swap waits until the fade calls OnClickProcess.
		BlackScene.instance.SetFadeIn(OnClickProcess);
	}

	private void OnClickProcess()
	{
		_objectWorldBossWindow.SetActive(true);
		_objectMenuParent.SetActive(false);
	}

	private void SetBossInfo()
	{
		// A boss code of 0 falls back to code 1; a missing row only logs a warning and leaves the
		// previous texts and image.
		int _worldBossCode = WorldBossManager.BossInfo.BossCode == 0 ? 1 : WorldBossManager.BossInfo.BossCode;

		WorldBossBasic _worldBossBasic = WorldBossData.GetWorldBossBasic(_worldBossCode);
		if(_worldBossBasic != null)
		{
			_objectBossName.SendMessage("SetText", _worldBossBasic._entranceTitleText);
			_objectBossInfo.SendMessage("SetText", _worldBossBasic._entranceHelpText);
			_objectBossImage.SendMessage("ChangeSpriteByPath", _worldBossBasic._bannerImagePath);
		}
		else
		{
			GameUtil.LogWarning(string.Format("WorldBossModeButtonLink - SetBossInfo _worldBossModeDataBasic is null"));
		}
	}

	private void SetRemainTime()
	{
		if(WorldBossManager.RemainSeconds > 0)
		{
			StartCoroutine("ProcessRemainSeconds");
		}
		else
		{
			CloseEnterButton();
		}
	}

	/// <summary>
	/// Reached when the remaining time is zero or less at start, or when the countdown ends; the
	/// timer is hidden and text 4003 is shown as the caution.
	/// </summary>
	private void CloseEnterButton()
	{
		_objectRemainTime.SetActive(false);
		_objectCautionButton.SetActive(true);
		_objectCautionText.SendMessage("SetText", LocalTextData.GetLocalText(4003));
	}

	// UseCoroutine - ProcessRemainSeconds
	private IEnumerator ProcessRemainSeconds()
	{
		int _sec = 0;
		int _min = 0;
		int _hour = 0;
		int _day = 0;
		StringBuilder _sb = new StringBuilder();
		// Splits the time once into clamped counters and then counts down locally each second.
		// Days and hours are shown only when positive, and minutes likewise; text 1418 is shown
		// once no minutes, hours or days remain. The loop ends after the day counter drops below
		// zero.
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

		CloseEnterButton();
	}
}
