/*
 * Drives the turn guide during arena placement steps ARS_STEP1 through ARS_STEP6. StartTurn resets
 * every guide element. It then shows whose turn it is in observer mode, or else either the
 * opponent's-turn notice or a timed my-turn banner. UpdateGuide refreshes the remaining-placement
 * text during the player's own turn. SetProgressGuideText uses the manager's placement counts to
 * switch between that text and the turn-end button.
 */
using UnityEngine;
using System.Collections;

public class ArenaBattleGuideContain : MonoBehaviour 
{
	public GameObject _objectBattleReadyExtendWindow;
	public GameObject _objectMyTurn;
	public GameObject _objectProgressGuideText;
	public GameObject _objectTurnEndButton;
	public GameObject _objectEnemyTurnProgress;
	public float _myTurnEnableSeconds = 1.0f;

	public void OnClickTurnEnd()
	{
		if (ArenaBattleManager.instance)
		{
			// Turn ending is ignored once the room is past ARS_STEP6.
			if (ArenaBattleManager.instance.GetState() > ArenaRoomState.ARS_STEP6)
			{
				return;
			}

			// 터치 메시지 보내기
			_objectBattleReadyExtendWindow.SendMessage("OnArenaTurnEnd");

			ArenaBattleManager.instance.OnArenaTurnClick();
		}
	}

	private void Awake()
	{
		Clear();
	}

	private void Clear()
	{
		// Stopping coroutines cancels a pending StartMyTurn, so an earlier turn's timer cannot
		// hide the banner or show guide text after the reset.
		StopAllCoroutines();
		_objectMyTurn.SetActive(false);
		_objectProgressGuideText.SetActive(false);
		_objectTurnEndButton.SetActive(false);
		_objectEnemyTurnProgress.SetActive(false);
	}

	private void StartTurn()
	{
		Clear();

		if (ArenaBattleManager.instance == null)
		{
			return;
		}

		ArenaBattleUIUpdateInfo updateInfo = ArenaBattleManager.instance.GetUIUpdateInfo();
		if (updateInfo == null)
		{
			return;
		}

		if (updateInfo._arenaRoomState < ArenaRoomState.ARS_STEP1 || updateInfo._arenaRoomState > ArenaRoomState.ARS_STEP6)
		{
			return;
		}

		if (BattlePlayManager.IsArenaTournamentObserverMode())
		{
			// 현재 턴 유저 공지 보여주기.
			_objectEnemyTurnProgress.SetActive(true);
			// The "@" in the localized text is replaced with the user ID of the team whose turn
			// the manager reports.
			_objectEnemyTurnProgress.SendMessage("SetText"
												, LocalTextData.GetLocalText(723)
												.Replace("@", ArenaObserverManager.GetUserIDByTeamType(ArenaBattleManager.instance.GetCurrentTeamType())));
		}
		else
		{
			if (BattlePlayManager.GetOwnerTeam() == updateInfo._teamType)
			{
				// 숨기기.
				_objectEnemyTurnProgress.SetActive(false);

				// The guide text appears only after the banner's delay, when StartMyTurn calls
				// SetProgressGuideText.
				StartCoroutine("StartMyTurn");
			}
			else
			{
				_objectEnemyTurnProgress.SetActive(true);
				_objectEnemyTurnProgress.SendMessage("SetText", LocalTextData.GetLocalText(1823));
			}
		}
	}

	private void UpdateGuide()
	{
		if (BattlePlayManager.IsArenaTournamentObserverMode())
		{
			return;
		}

		// This hides the banner early but leaves StartMyTurn running, and that coroutine will
		// still call SetProgressGuideText when its wait ends.
		if (_objectMyTurn.activeInHierarchy)
		{
			_objectMyTurn.SetActive(false);
		}

		ArenaBattleUIUpdateInfo updateInfo = ArenaBattleManager.instance.GetUIUpdateInfo();
		if (updateInfo == null)
		{
			return;
		}

		if (updateInfo._arenaRoomState < ArenaRoomState.ARS_STEP1 || updateInfo._arenaRoomState > ArenaRoomState.ARS_STEP6)
		{
			return;
		}

		if (BattlePlayManager.GetOwnerTeam() == updateInfo._teamType)
		{
			SetProgressGuideText();
		}
	}

	private IEnumerator StartMyTurn()
	{
		_objectMyTurn.SetActive(true);
		// Steps are paired for the sound: steps 1 and 2 use the first clip, 3 and 4 the second,
		// and 5 and 6 the third. Other states play nothing.
		switch (ArenaBattleManager.instance.GetState())
		{
			case ArenaRoomState.ARS_STEP1:
			case ArenaRoomState.ARS_STEP2:
				{
					GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMyTurn1);
				}
				break;

			case ArenaRoomState.ARS_STEP3:
			case ArenaRoomState.ARS_STEP4:
				{
					GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMyTurn2);
				}
				break;

			case ArenaRoomState.ARS_STEP5:
			case ArenaRoomState.ARS_STEP6:
				{
					GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMyTurn3);
				}
				break;
		}

		// 진동.
		GameSettingManager.DiviceVibration();

		yield return new WaitForSeconds(_myTurnEnableSeconds);
		_objectMyTurn.SetActive(false);
		SetProgressGuideText();
	}

	private void SetProgressGuideText()
	{
		int batchCount = ArenaBattleManager.instance.GetBattleCharNewBatchCountByOwner();

		int maxCount = ArenaBattleManager.instance.GetStateTurnMaxCharCount();

		// With a max of 3 and 1 placed, remainCount is 2, so the text shows with "@" as 2 and the
		// button is hidden. At 3 or more placed, only the button shows.
		int remainCount = maxCount - batchCount;

		_objectTurnEndButton.SetActive(remainCount <= 0);
		_objectProgressGuideText.SetActive(remainCount > 0);

		if (remainCount > 0)
		{
			_objectProgressGuideText.SendMessage("SetText", LocalTextData.GetLocalText(1810).Replace("@", remainCount.ToString()));
		}
	}
}
