/*
 * Tracks whether a level-up reward package was bought and a claim state for each reward step,
 * sized from the basic list for the given package type. Indices outside that range are logged; for
 * them, SetState does nothing and GetState returns LRS_NONE.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 레벨업 보상 패키지 구매 정보 클래스
/// </summary>
public class LevelupPackageInfo
{
	private bool								_isPurchase			= false;
	private List<LevelupRewardState>			_listRewardState	= new List<LevelupRewardState>();

	
	// 생성자
	public LevelupPackageInfo(FestivalPackageType _type)
	{
		Init(LevelupPackageData.GetBasicList(_type).Count);
	}

	public bool IsPurchase
	{ 
		get																						{ return _isPurchase; }
		set																						{ _isPurchase = value; }
	}

	public void Init(int _maxCount)
	{
		// Clearing first lets Init be called again to resize, and every step restarts at LRS_NONE.
		_listRewardState.Clear();

		for (int i = 0; i < _maxCount; ++i )
		{
			_listRewardState.Add(LevelupRewardState.LRS_NONE);
		}
	}

	public void SetState(int _index, LevelupRewardState _state)
	{
		if(_listRewardState.Count <= _index || 0 > _index)
		{
			GameUtil.Log("LevelupPackageBasic - SetState() Index Out of Range");
			return;
		}

		_listRewardState[_index] = _state;
	}

	public LevelupRewardState GetState(int _index)
	{
		if (_listRewardState.Count <= _index || 0 > _index)
		{
			GameUtil.Log("LevelupPackageBasic - SetState() Index Out of Range");
			return LevelupRewardState.LRS_NONE;
		}

		return _listRewardState[_index];
	}

	/// <summary>
	/// True only when every step is LRS_ALL; an empty list, as from a type with no basic entries,
	/// also yields true.
	/// </summary>
	public bool CheckGetRewardComplete()
	{
		for (int i = 0; i < _listRewardState.Count; ++i )
		{
			if(_listRewardState[i] != LevelupRewardState.LRS_ALL)
			{
				return false;
			}
		}
		return true;
	}
}
