/*
 * Polls battle and resource state on a fixed interval and toggles indicator objects. These are a
 * main/issue pair for each of the duel, challenge and campaign mode groups, a marker for maxed-out
 * movement or swords, and the challenge pair again for background battles. CheckIssueProcess runs
 * while the object is enabled, calls the three checks in a fixed order, then sends Sort to the
 * same GameObject so its other components can react to the changed visibility. The wait uses real
 * time and the chat server ping interval.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SavingGameAlram : MonoBehaviour 
{
	public BattleModeType[] _backgroundBattleModeType = null;
	public GameObject _objectCampaing = null;
	public GameObject _objectCampaingIssue = null;
	public GameObject _objectDueal = null;
	public GameObject _objectDuealIssue = null;
	public GameObject _objectChallenge = null;
	public GameObject _objectChallengeIssue = null;
	public GameObject _objectAp = null;

	/// <summary>
	/// Filled only while zero or less, so the first positive value read on enable is kept for later
	/// enables.
	/// </summary>
	private int _maxMovement = 0;

	void OnEnable()
	{
		// 최대 무브먼트 수치를 받아온다.
		if (_maxMovement <= 0)
		{	
			_maxMovement = UserLevelupInfoData.GetLevelMovement(UserDataManager.UserData.GetLevel());
		}

		gameObject.SendMessage("Sort");
		StartCoroutine("CheckIssueProcess");
	}

	void OnDisable()
	{
		StopCoroutine("CheckIssueProcess");
	}

	IEnumerator CheckIssueProcess()
	{
		while(true)
		{
			SetAPMaxCheck();
			SetBattleStateEnd();
			SetBackGroundBattleState();

			gameObject.SendMessage("Sort");
			// WaitForSecondsRealtime keeps the poll going even when Time.timeScale is zero.
			yield return new WaitForSecondsRealtime(ChatInfoData.Data._chatServerPingSeconds);
		}
	}

	/// <summary>
	/// Checks each mode group in turn. Outside the group, both objects are hidden. Inside it, the
	/// issue object replaces the main one only when no repeat battle runs and the play state is
	/// BPST_BATTLE_RESULT_END; in every other case the main object shows.
	/// </summary>
	void SetBattleStateEnd()
	{
		//-----------------------------------------------------------------------------------------
		// 대전
		//-----------------------------------------------------------------------------------------
		if(BattlePlayManager.IsDuelBattlePlayMode() || BattlePlayManager.IsTerritorialExpansion() || BattlePlayManager.IsGuildWar() || BattlePlayManager.IsNewStarDuelPlayMode() || BattlePlayManager.IsArenaBattleMode())
		{
			if(BattleRepeatManager.IsBattleRepeat() == false)
			{
				// 대전 배틀승인 경우 체크
				if(BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_RESULT_END)
				{
					SetBattleModeObjectOnOff(_objectDueal, _objectDuealIssue, false);   // 결과 배틀씬 연출 완료
				}
				else
				{
					SetBattleModeObjectOnOff(_objectDueal, _objectDuealIssue, true);
				}
			}
			else
			{
				SetBattleModeObjectOnOff(_objectDueal, _objectDuealIssue, true);
			}
		}
		else
		{
			_objectDuealIssue.SetActive(false);
			_objectDueal.SetActive(false);
		}

		//-----------------------------------------------------------------------------------------
		// 챌린지
		//-----------------------------------------------------------------------------------------
		if(BattlePlayManager.IsSpecialRuneMode() || BattlePlayManager.IsSpecialGrowthMode() || BattlePlayManager.IsSpecialEventMode() || BattlePlayManager.IsDevilCastleMode() || BattlePlayManager.IsWorldBossOrTraing() || BattlePlayManager.IsPartyRaidMode())
		{
			if(BattleRepeatManager.IsBattleRepeat() == false)
			{
				// 배틀승인 경우 체크
				if(BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_RESULT_END)
				{
					SetBattleModeObjectOnOff(_objectChallenge, _objectChallengeIssue, false);   // 결과 배틀씬 연출 완료
				}
				else
				{
					SetBattleModeObjectOnOff(_objectChallenge, _objectChallengeIssue, true);
				}
			}
			else
			{
				SetBattleModeObjectOnOff(_objectChallenge, _objectChallengeIssue, true);
			}
		}
		else
		{
			_objectChallengeIssue.SetActive(false);
			_objectChallenge.SetActive(false);
		}

		//-----------------------------------------------------------------------------------------
		// 소탕작전 
		//-----------------------------------------------------------------------------------------
		if(BattlePlayManager.IsCampaignBattleModeAllSeason())
		{
			if(BattleRepeatManager.IsBattleRepeat() == false)
			{
				// 배틀승인 경우 체크
				if(BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_RESULT_END)
				{
					SetBattleModeObjectOnOff(_objectCampaing, _objectCampaingIssue, false);   // 결과 배틀씬 연출 완료
				}
				else
				{
					SetBattleModeObjectOnOff(_objectCampaing, _objectCampaingIssue, true);
				}
			}
			else
			{
				SetBattleModeObjectOnOff(_objectCampaing, _objectCampaingIssue, true);
			}
		}
		else
		{
			_objectCampaingIssue.SetActive(false);
			_objectCampaing.SetActive(false);
		}
	}

	/// <summary>
	/// Exactly one of the pair is active: true shows the main object, false shows the issue object.
	/// Callers pass false when the result has ended.
	/// </summary>
	void SetBattleModeObjectOnOff(GameObject _objectMain, GameObject _objectIssue, bool _isResultEnd)
	{
		_objectMain.SetActive(_isResultEnd);
		_objectIssue.SetActive(!_isResultEnd);
	}
	
	void SetAPMaxCheck()
	{
		// Any one of movement, duel swords or new-star duel swords at or above its maximum turns
		// the marker on.
		if(UserDataManager.UserData.GetMovement() >= _maxMovement
			|| UserDataManager.UserData.GetDuelSword() >= DuelModeData.GetData()._maxDuelSword
			|| UserDataManager.UserData.GetNewStarDuelSword() >= NewStarDuelData.GetData()._maxNewStarDuelSword) 
		{
			_objectAp.SetActive(true);
		}
		else
		{
			_objectAp.SetActive(false);
		}
	}

	/// <summary>
	/// Runs after SetBattleStateEnd, so its settings for the challenge pair take precedence while a
	/// live background battle exists.
	/// </summary>
	void SetBackGroundBattleState()
	{
		if(BackgroundBattleManager.Instance == null)
			return;

		if(BackgroundBattleManager.Instance.IsLiveBackgroundBattle() == false)
			return;

		bool isResultEnd = false;
		bool isBattle = false;
		int resultCount = 0;
		int i=0;
		int max = _backgroundBattleModeType.Length;

		// A configured mode counts as a result only if it has data, has not reached BBET_END and
		// has at least one repeat result. isResultEnd needs the count to reach the array length,
		// so with three modes all three must qualify; with only two of three, the challenge object
		// just follows isBattle.
		for(; i<max; ++i)
		{
			BackgroundBattleRepeatData battleData = BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode((int)_backgroundBattleModeType[i]);
			if(battleData != null)
			{
				isBattle = true;
				if(battleData.GetEndType() == BackgroundBattleEndType.BBET_END ||
				   battleData.GetRepeatResultList().Count == 0)
				{
					continue;
				}

				++resultCount;
				if(resultCount >= max)
				{
					isResultEnd = true;
				}
			}
		}

		// If no configured mode has data, isBattle stays false and the challenge object is hidden,
		// overriding what SetBattleStateEnd set.
		_objectChallenge.SetActive(isBattle);
		if(isResultEnd)
		{
			_objectChallenge.SetActive(false);
			_objectChallengeIssue.SetActive(isResultEnd);
		}
	}
}
