/*
 * Holds ranking rows for the arena, duel and new-star duel boards, plus a request that cancels
 * leaving the game. Each row wraps the GamePlayerInfoCardBasic that GamePlayerInfoManager returns
 * for an owner index. Each constructor fetches that card and writes name and level only for users
 * other than the local one, the leader character only for non-friends, and then the mode's rating.
 * The update and rank setters fetch the card again and write into it. The getters read name, level
 * and index back from the card.
 */
using System;
using LitJson;
using UnityEngine;

public class ArenaRankingDataBasic
{
	/// <summary>
	/// Rank values are the only ranking state kept on the row itself; everything else is read from
	/// the card.
	/// </summary>
	private int _userRank;
	private int _userPrevRank;
	private GamePlayerInfoCardBasic _playerInfoBasic;

	public ArenaRankingDataBasic( uint _ownerIndex, int _userRank, int _userPrevRank, string _userID, short _userLevel, int _userLeaderCode, int _userLeaderFrameCode, int _userCostumeCode, int _rating )
	{
		this._userRank = _userRank;
		this._userPrevRank = _userPrevRank;

		//유저 정보 싱글톤 픽꺼냄
		_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _ownerIndex );

		// The local user's own card keeps its name, level and leader; only the rating below is
		// written for it.
		if ( _playerInfoBasic.GetUserIndex() != UserDataManager.UserData.GetUserIndex())
		{
			_playerInfoBasic.SetPlayerInfoID( _userID );
			_playerInfoBasic.SetPlayerInfoLevel( _userLevel );

			// Friends keep the leader already on their card; for anyone else, a new leader built
			// from code, frame and costume replaces it.
			if (!FriendManager.IsFriend(_ownerIndex))
			{
				_playerInfoBasic.SetPlayerLeaderChar( GameUtil.CreateSimpleByLeaderInfo( _userLeaderCode , _userLeaderFrameCode, _userCostumeCode ));
			}
		}

		//유저 투기장 정보 처리
		_playerInfoBasic.SetArenaRating( _rating );
	}

	public uint GetOwnerIndex()
		{ return _playerInfoBasic.GetUserIndex(); }

	public int GetUserRank()
		{ return _userRank; }

	public int GetUserPrevRank()
		{ return _userPrevRank; }

	public string GetUserID()
		{ return _playerInfoBasic.GetPlayerName(); }

	public short GetUserLevel()
		{ return _playerInfoBasic.GetPlayerLevel(); }

	/// <summary>
	/// Unlike the constructor, this writes the level even for the local user and edits the leader
	/// in place: the char code and _magicValue1, the frame, change on the existing leader data.
	/// </summary>
	public void UpdatePlayerInfoBasic( uint _ownerIndex, string _userID, short _userLevel, int _userLeaderCode, int _userLeaderFrameCode, int _userRating )
	{
		//유저 정보 싱글톤 픽꺼냄
		_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _ownerIndex );

		_playerInfoBasic.SetPlayerInfoLevel( _userLevel );

		if (!FriendManager.IsFriend(_ownerIndex))
		{
			SimpleBattleData _simpleData = _playerInfoBasic.GetLeaderCharData();
			_simpleData.SetCharCode( _userLeaderCode );

			_playerInfoBasic.GetLeaderCharData().SetMagicValue1( _userLeaderFrameCode );
		}

		//유저 투기장 정보 처리
		_playerInfoBasic.SetArenaRating( _userRating );
	}

	/// <summary>
	/// Fetches the card again for the given index before writing, so this can point the row at a
	/// different user's card.
	/// </summary>
	public void SetUserArenaRank( uint _ownerIndex, int _rank, int _rating )
	{
		//유저 정보 싱글톤 픽꺼냄
		_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _ownerIndex );

		_playerInfoBasic.SetArenaRank( _rank );
		_playerInfoBasic.SetArenaRating( _rating );
	}

	public GamePlayerInfoCardBasic GetPlayerInfoBasic()
		{ return _playerInfoBasic; }

	/// <summary>
	/// Returns 0 when no card is held.
	/// </summary>
	public int GetUserArenaRating()
	{
		int nUserRating = 0;
		if( _playerInfoBasic != null )
		{
			nUserRating = _playerInfoBasic.GetPlayerArenaRating();
		}
		return nUserRating;
	}
}

public class DuelRankingDataBasic
{
	private int _userRank;
	private GamePlayerInfoCardBasic _playerInfoBasic;

	/// <summary>
	/// Same flow as the arena row, but callers pass the costume code before the frame code here;
	/// the order is swapped back when calling CreateSimpleByLeaderInfo.
	/// </summary>
	public DuelRankingDataBasic( uint _ownerIndex, int _userRank, string _userID, short _userLevel, int _userLeaderCode, int _userLeaderCostumeCode, int _userLeaderFrameCode, int _rating )
	{
		this._userRank = _userRank;

		//유저 정보 싱글톤 픽꺼냄
		_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _ownerIndex );

		if ( _playerInfoBasic.GetUserIndex() != UserDataManager.UserData.GetUserIndex() )
		{
			_playerInfoBasic.SetPlayerInfoID( _userID );
			_playerInfoBasic.SetPlayerInfoLevel( _userLevel );

			if (!FriendManager.IsFriend(_ownerIndex))
			{
				_playerInfoBasic.SetPlayerLeaderChar(GameUtil.CreateSimpleByLeaderInfo(_userLeaderCode, _userLeaderFrameCode, _userLeaderCostumeCode));
			}
		}

		//유저 듀얼 정보 처리
		_playerInfoBasic.SetDuelRating(_rating);
	}

	public uint GetOwnerIndex()
		{ return _playerInfoBasic.GetUserIndex(); }

	public int GetUserRank()
		{ return _userRank; }

	public string GetUserID()
		{ return _playerInfoBasic.GetPlayerName(); }

	public short GetUserLevel()
		{ return _playerInfoBasic.GetPlayerLevel(); }

	/// <summary>
	/// Same in-place leader update as the arena row, writing the duel rating instead.
	/// </summary>
	public void UpdatePlayerInfoBasic(uint _ownerIndex, string _userID, short _userLevel, int _userLeaderCode, int _userLeaderFrameCode, int _userRating)
	{
		//유저 정보 싱글톤 픽꺼냄
		_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _ownerIndex );

		_playerInfoBasic.SetPlayerInfoLevel( _userLevel );

		if (!FriendManager.IsFriend(_ownerIndex))
		{
			SimpleBattleData _simpleData = _playerInfoBasic.GetLeaderCharData();
			_simpleData.SetCharCode( _userLeaderCode );

			_playerInfoBasic.GetLeaderCharData().SetMagicValue1( _userLeaderFrameCode );
		}

		//유저 듀얼 정보 처리
		_playerInfoBasic.SetDuelRating( _userRating );
	}


	//유저 듀얼 랭크 셋팅
	public void SetUserDuelRank(uint _ownerIndex, int _rank, int _rating)
	{
		//유저 정보 싱글톤 픽꺼냄
		_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _ownerIndex );

		_playerInfoBasic.SetDuelRank( _rank );
		_playerInfoBasic.SetDuelRating( _rating );
	}

	//플레이어 카드정보 가져옴
	public GamePlayerInfoCardBasic GetPlayerInfoBasic()
		{ return _playerInfoBasic; }

	//유저 듀얼 점수
	public int GetUserDuelRating()
	{
		// Returns 0 when no card is held.
		int nUserRating = 0;
		if( _playerInfoBasic != null )
		{
			nUserRating = _playerInfoBasic.GetPlayerDuelRating();
		}
		return nUserRating;
	}
}


public class NewStarDuelRankingDataBasic
{
	private int _userRank;
	private GamePlayerInfoCardBasic _playerInfoBasic;

	/// <summary>
	/// Like the duel row, this takes the costume code before the frame code; ratings go to the
	/// new-star duel fields.
	/// </summary>
	public NewStarDuelRankingDataBasic(uint _ownerIndex, int _userRank, string _userID, short _userLevel, int _userLeaderCode, int _userLeaderCostumeCode, int _userLeaderFrameCode, int _rating )
	{
		this._userRank = _userRank;

		//유저 정보 싱글톤 픽꺼냄
		_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _ownerIndex );

		if ( _playerInfoBasic.GetUserIndex() != UserDataManager.UserData.GetUserIndex() )
		{
			_playerInfoBasic.SetPlayerInfoID( _userID );
			_playerInfoBasic.SetPlayerInfoLevel( _userLevel );

			if ( FriendManager.IsFriend(_ownerIndex) == false )
			{
				_playerInfoBasic.SetPlayerLeaderChar(GameUtil.CreateSimpleByLeaderInfo(_userLeaderCode, _userLeaderFrameCode, _userLeaderCostumeCode));
			}
		}

		//유저 듀얼 정보 처리
		_playerInfoBasic.SetNewStarDuelRating(_rating);
	}

	public uint GetOwnerIndex()
	{
		return _playerInfoBasic.GetUserIndex();
	}

	public int GetUserRank()
	{
		return _userRank;
	}

	public string GetUserID()
	{
		return _playerInfoBasic.GetPlayerName();
	}

	public short GetUserLevel()
	{
		return _playerInfoBasic.GetPlayerLevel();
	}

	public void UpdatePlayerInfoBasic(uint _ownerIndex, string _userID, short _userLevel, int _userLeaderCode, int _userLeaderFrameCode, int _userRating)
	{
		//유저 정보 싱글톤 픽꺼냄
		_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _ownerIndex );

		_playerInfoBasic.SetPlayerInfoLevel( _userLevel );

		if (!FriendManager.IsFriend(_ownerIndex))
		{
			SimpleBattleData _simpleData = _playerInfoBasic.GetLeaderCharData();
			_simpleData.SetCharCode( _userLeaderCode );

			_playerInfoBasic.GetLeaderCharData().SetMagicValue1( _userLeaderFrameCode );
		}

		//유저 듀얼 정보 처리
		_playerInfoBasic.SetNewStarDuelRating( _userRating );
	}


	//유저 듀얼 랭크 셋팅
	public void SetUserDuelRank(uint _ownerIndex, int _rank, int _rating)
	{
		//유저 정보 싱글톤 픽꺼냄
		_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _ownerIndex );

		// Despite the method name, this writes the new-star duel rank and rating.
		_playerInfoBasic.SetNewStarDuelRank( _rank );
		_playerInfoBasic.SetNewStarDuelRating( _rating );
	}

	//플레이어 카드정보 가져옴
	public GamePlayerInfoCardBasic GetPlayerInfoBasic()
	{
		return _playerInfoBasic;
	}

	//유저 듀얼 점수
	public int GetUserNewStarDuelRating()
	{
		// Returns 0 when no card is held.
		int nUserRating = 0;
		if( _playerInfoBasic != null )
		{
			nUserRating = _playerInfoBasic.GetPlayerNewStarDuelRating();
		}
		return nUserRating;
	}
}

public class CancelGameLeaveUserRequest : WebRequestBasic
{
    GameObject _object;

    /// <summary>
    /// Posts to the 'cancelLeaveUser' endpoint; _obj receives OnCompleteFailed on the two handled
    /// failure results.
    /// </summary>
    public CancelGameLeaveUserRequest(GameObject _obj, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("cancelLeaveUser", _onDelegate)
    {
        _object = _obj;
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = Convert.ToInt32(GetJsonToString(_json, "result"));

        // Results 1 and 2 each show their own message and notify _object only if it exists and is
        // active, then return without calling RequestComplete. Any other result goes to
        // RequestComplete.
        switch ((CancelGameLeaveUserRequestResult)_result)
        {
            case CancelGameLeaveUserRequestResult.CGLURR_ALREADY_CANCEL:
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6773), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }

                if (_object != null && _object.activeInHierarchy == true)
                    _object.SendMessage("OnCompleteFailed");
                return _result;
            }
            case CancelGameLeaveUserRequestResult.CGLURR_ALREADY_LEAVE:
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6774), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }

                if (_object != null && _object.activeInHierarchy == true)
                    _object.SendMessage("OnCompleteFailed");
                return _result;
            }
        }

        return RequestComplete(_result);
    }
}

/// <summary>
/// Result codes that OnRequestParse handles as failures.
/// </summary>
public enum CancelGameLeaveUserRequestResult : int
{
    CGLURR_ALREADY_CANCEL = 1,
    CGLURR_ALREADY_LEAVE = 2,
}
