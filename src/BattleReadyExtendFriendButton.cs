/*
 * Shows how many dummy and friend leaders can be borrowed, and toggles a remaining-count badge.
 * While the component is enabled, ProcessFriendCountCheck recounts once per second and rewrites
 * the label only when the count changes. CheckAbleCount then shows the badge only if no friend is
 * selected and the count is above zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class BattleReadyExtendFriendButton : MonoBehaviour
{
	public GameObject _objectRemainCount;
	public UILabel _labelCount;

	private int _count = 0;

	public string _bbFront = string.Empty;

	
	public string _bbBack = string.Empty;
	
	/// <summary>
	/// Ends the colour opened by the front markup in NGUI label markup, before the back markup and
	/// the count are appended.
	/// </summary>
	private string _bbEnd = "[-]";
	





	private void OnEnable()
	{
		// StartCoroutine runs the body up to its first yield at once, so _count is already
		// recounted before SetCostCheck queues the badge check.
		StartCoroutine("ProcessFriendCountCheck");	
		SetCostCheck(true);
	}
	
	private void OnDisable()
	{
		StopAllCoroutines();
	}
	
	
	void SetCostCheck(bool _check)
	{
		_objectRemainCount.SetActive(false);
		if (_check)
		{
			// Stopping the pending check first keeps a single badge check queued.
			StopCoroutine("CheckAbleCount");
			StartCoroutine("CheckAbleCount");	
		}
	}
	
	int GetRaminSeconds(bool _isDummy, int _useSeconds)
	{
		int _cooltime=0;
		if(_isDummy == true)
		{
			_cooltime = FriendInfoData.Data._dummyCoolTime;
		}
		else
		{
			_cooltime = FriendInfoData.Data._friendCoolTime;
		}
		
		
		// A positive result means the cooldown is still running. A cooldown of 3600 with 3000
		// seconds used gives 600, so that friend is skipped.
		return (int)(_cooltime - _useSeconds);
		
	}

	private IEnumerator CheckAbleCount()
	{
		yield return null;

		FriendCharItemData _friendCharItemData = BattlePlayManager.GetSelectFriendCharItemData();
		if (_friendCharItemData == null && 0 < _count)
		{
			_objectRemainCount.SetActive(true);
		}
		else
		{
			_objectRemainCount.SetActive(false);
		}
	}

	IEnumerator ProcessFriendCountCheck()
	{
		StringBuilder _sb = new StringBuilder();
		_sb.Length = 0;
		_sb.Append(_bbFront).Append(LocalTextData.GetLocalText(102)).Append(_bbEnd).Append(_bbBack).Append(_count);
		_labelCount.text = _sb.ToString();

		
		while(true)
		{
			int _newCount = 0;
			int i = 0;
			List<FriendDummyBasic> _dummyList = FriendManager.GetDummyFriend();
			if (_dummyList != null)
			{
				for(i=0; i<_dummyList.Count;i++)
				{
					if (false == _dummyList[i].IsUseMerc())
						continue;
					
					++_newCount;
				}
			}
			
			
			List<FriendDataBasic> _myFriendList = FriendManager.GetTypeFriendsList(FriendItemType.My);
			for(i=0;i<_myFriendList.Count;i++)
			{
				// A friend counts only when its cooldown has run out, its leader code is nonzero,
				// its CharBasic exists and its _friendCharEnable is not 1.
				if (GetRaminSeconds(false, (int)_myFriendList[i].GetUseLeaderSeconds()) > 0)
					continue;
				
				
				SimpleBattleData _data = _myFriendList[i].GetPlayerInfoData().GetLeaderCharData();
				if (_data._code == 0)
					continue;
				
				CharBasic tempBasic = _myFriendList[i].GetPlayerInfoData().GetLeaderCharData().GetCharBasic();
				if (tempBasic == null)
					continue;
				
				if (tempBasic._friendCharEnable == 1)
					continue;
				
				++_newCount;
			}
			
			if (_newCount != _count)
			{
				_count = _newCount;
				_sb.Length = 0;
				_sb.Append(_bbFront).Append(LocalTextData.GetLocalText(102)).Append(_bbEnd).Append(_bbBack).Append(_count);
				_labelCount.text = _sb.ToString();
			}
			
			yield return new WaitForSeconds(1f);	
		}
	}
}
