/// <summary>
/// Per-player store of New Star duel standing: overall and weekly rank and rating, end-of-season
/// top rank and rating, best rating, weekly reward state, and total and weekly attack and defence
/// win and loss counts. Only the TopDuelRating setter does more than store; it also reports the new
/// value to MissionManager as rate-reach progress. Clear zeroes the counts and ratings, but it sets
/// WeekRewardAcquire to 1 and leaves EndTopRank and EndTopRating as they are.
/// </summary>
public class NewStarDuelUserInfo
{
    public NewStarDuelUserInfo()
	{
	}

    public int DuelRank
	{
		get
		{
			return _duelRank;
		} 
		set 
		{
			_duelRank = value;
		}
	}

    public int DuelRating
	{
		get
		{
			return _duelRating;	
		} 
		set 
		{
			_duelRating = value;		
		}
	}

    public int WeekRank
	{
		get
		{
			return _weekRank;	
		} 
		set 
		{
			_weekRank = value;		
		}
	}

    public int WeekRating
	{
		get
		{
			return _weekRating;	
		} 
		set 
		{
			_weekRating = value;		
		}
	}	

    // 우승일때
    public int EndTopRank
	{
		get
		{
			return _endTopRank;	
		} 
		set 
		{
			_endTopRank = value;		
		}
	}

    public int EndTopRating
    {
        get
		{
			return _endTopRating;	
		} 
		set 
		{
			_endTopRating = value;		
		}
    }

    public int WeekRewardAcquire
	{
		get
		{
			return _weekRewardAcquire;	
		} 
		set 
		{
			_weekRewardAcquire = value;		
		}
	}

    public int TopDuelRating
    {
        get
        {
			return _topDuelRating;	
		} 
		set 
		{
			_topDuelRating = value;
			// Runs on every assignment through the property, even when the value is unchanged.
			// Clear writes the field directly and so reports nothing.
			MissionManager.CompleteMission( eMissionIndex.MISSION_REACH_RATE, 0, _topDuelRating);		
		}
    }
    
    public int TotalAttackWinCount
	{
		get
		{
			return _totalAttackWinCount;	
		} 
		set 
		{
			_totalAttackWinCount = value;
		}
	}
	
    public int TotalAttackLoseCount
	{
		get
		{
			return _totalAttackLoseCount;	
		} 
		set 
		{
			_totalAttackLoseCount = value;
		}
	}
	
    public int TotalDefenceWinCount
	{
		get
		{
			return _totalDefenceWinCount;	
		} 
		set 
		{
			_totalDefenceWinCount = value;
		}
	}
	
    public int TotalDefenceLoseCount
	{
		get
		{
			return _totalDefenceLoseCount;	
		} 
		set 
		{
			_totalDefenceLoseCount = value;
		}
	}
	
    public int WeekAttackWinCount
	{
		get
		{
			return _weekAttackWinCount;	
		} 
		set 
		{
			_weekAttackWinCount = value;
		}
	}
	
    public int WeekAttackLoseCount
	{
		get
		{
			return _weekAttackLoseCount;	
		} 
		set 
		{
			_weekAttackLoseCount = value;
		}
	}
	
    public int WeekDefenceWinCount
	{
		get
		{
			return _weekDefenceWinCount;	
		} 
		set 
		{
			_weekDefenceWinCount = value;
		}
	}
	
    public int WeekDefenceLoseCount
	{
		get
		{
			return _weekDefenceLoseCount;	
		} 
		set 
		{
			_weekDefenceLoseCount = value;
		}
	}
	
    public void Clear()
	{
		_duelRank = 0;
		_duelRating = 0;
		_weekRank = 0;
		_weekRating = 0;
		_topDuelRating = 0;
		// The reset value is 1, while a new instance holds 0 until Clear runs.
		_weekRewardAcquire = 1;

		_totalAttackWinCount = 0;
		_totalAttackLoseCount = 0;
		_totalDefenceWinCount = 0;
		_totalDefenceLoseCount = 0;
		_weekAttackWinCount = 0;
		_weekAttackLoseCount = 0;
		_weekDefenceWinCount = 0;
		_weekDefenceLoseCount = 0;
	}

    int _duelRank = 0;
    int _duelRating = 0;

    int _weekRank = 0;
    int _weekRating = 0;

    /// <summary>
    /// Clear leaves these two alone; only their setters change them.
    /// </summary>
    int _endTopRank = 0;
    int _endTopRating = 0;
    int _topDuelRating = 0;

    int _weekRewardAcquire = 0;
    
    int _totalAttackWinCount = 0;
	int _totalAttackLoseCount = 0;
	int _totalDefenceWinCount = 0;
	int _totalDefenceLoseCount = 0;
	int _weekAttackWinCount = 0;
	int _weekAttackLoseCount = 0;
	int _weekDefenceWinCount = 0;
	int _weekDefenceLoseCount = 0;
}
