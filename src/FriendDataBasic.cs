/*
 * Holds one friend entry: its inventory index, its friend state, a clamped devil castle stage, two
 * seconds counters and the player info card that GamePlayerInfoManager returns for the friend
 * index. The full constructor writes the friend's ID, level, leader character, duel ranks and last
 * access time into that card. Each seconds counter adds the time elapsed since its check ticks to
 * a base value. Its Init method sets the base to zero and restarts the ticks.
 */
using System;

public class FriendDataBasic
{
	private uint _invenIndex;

	private uint _giftSeconds; // 친구 교감 시간 초
	private uint _useLeaderSeconds; // 친구 캐릭터 사용 시간 초
	// 친구 상태
	private byte _friendState;

	// 친구 데빌성 클리어 스테이지
	private int _devilCastleClearStage;

	// 친구 정보 카드 스트럭쳐
	private GamePlayerInfoCardBasic _playerInfoCardBasic;

	// 시간 체크
	private long _friendShipSecondsCheckTicks;
	private long _friendCharUseSecondsCheckTicks;

	/// <summary>
	/// The short form leaves both counters and both check ticks at zero until InitGiftSeconds or
	/// InitUseLeaderSeconds sets them.
	/// </summary>
	public FriendDataBasic(uint _invenIndex, uint _friendIndex)
	{
		this._invenIndex = _invenIndex;
		_playerInfoCardBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_friendIndex);
	}

	public FriendDataBasic(uint _invenIndex, uint _friendIndex, string _friendID, short _friendLevel, uint _friendLeaderIndex, int _friendLeaderCode, int _friendLeaderFrameCode,
			short _friendLeaderLevel, int _friendLeaderSkillLevel, int _friendLeaderSlot1, int _friendLeaderSlot2,
			int _friendRank, int _friendRating, int _friendNewStarDuelRank, int _friendNewStarDuelRating, uint _friendLoginSeconds,
			uint _friendGiftSeconds, uint _friendUseSeconds, int _friendCastleClearStage, int _friendLeaderCostumeCode, int _friendLeaderSoulItemCode1, int _friendLeaderSoulItemCode2, int _friendLeaderSoulItemCode3)
	 {
		this._invenIndex = _invenIndex;
		_giftSeconds = _friendGiftSeconds;
		_useLeaderSeconds = _friendUseSeconds;
		_friendShipSecondsCheckTicks = DateTime.Now.Ticks;
		_friendCharUseSecondsCheckTicks = DateTime.Now.Ticks;
		// Keeps the stage below the last stage number. Example: with a last stage of 50, 60
		// becomes 49 and 30 stays 30.
		_devilCastleClearStage = _friendCastleClearStage < DevilCastleData.GetLastStageNum() ? _friendCastleClearStage : DevilCastleData.GetLastStageNum() - 1;
		_playerInfoCardBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_friendIndex);
        _playerInfoCardBasic.SetPlayerInfoID(_friendID);
		_playerInfoCardBasic.SetPlayerInfoLevel(_friendLevel);
        // The leader's code, levels, slots, costume, soul items, index and frame code are packed
        // into one SimpleBattleData for the card.
        _playerInfoCardBasic.SetPlayerLeaderChar(new SimpleBattleData(_friendLeaderCode, _friendLeaderLevel, _friendLeaderSkillLevel, _friendLeaderSlot1, _friendLeaderSlot2, 0, 0, _friendLeaderCostumeCode, _friendLeaderSoulItemCode1, _friendLeaderSoulItemCode2, _friendLeaderSoulItemCode3, false, _friendLeaderIndex, _friendLeaderFrameCode));
        _playerInfoCardBasic.SetDuelRank(_friendRank);
		_playerInfoCardBasic.SetDuelRating(_friendRating);
		_playerInfoCardBasic.SetNewStarDuelRank(_friendNewStarDuelRank);
		_playerInfoCardBasic.SetNewStarDuelRating(_friendNewStarDuelRating);
		_playerInfoCardBasic.SetAccessSec(_friendLoginSeconds);
	}

	// 인덱스
	public uint GetIndex()
	{
		return _invenIndex;
	}

	public void SetIndex(uint _index)
	{
		_invenIndex = _index;
	}

	// 정보
	public GamePlayerInfoCardBasic GetPlayerInfoData()
	{
		return _playerInfoCardBasic;
	}

	// 접속 시간 체크
	public int GetConnectSeconds()
	{
		return _playerInfoCardBasic.GetAccessSeconds();
	}

	// 교감 시간
	public long GetGiftSeconds()
	{
		// Integer division drops partial seconds. Example: a base of 100 with 30.7 seconds since
		// the check ticks gives 130.
		return _giftSeconds + ((DateTime.Now.Ticks - _friendShipSecondsCheckTicks) / TimeSpan.TicksPerSecond);
	}

	public void InitGiftSeconds()
	{
		_giftSeconds = 0;
		_friendShipSecondsCheckTicks = DateTime.Now.Ticks;
	}

	public long GetUseLeaderSeconds()
	{
		// Works the same way as GetGiftSeconds, using the leader-use base and its own check ticks.
		return _useLeaderSeconds + ((DateTime.Now.Ticks - _friendCharUseSecondsCheckTicks) / TimeSpan.TicksPerSecond);
	}

	public void InitUseLeaderSeconds()
	{
		_useLeaderSeconds = 0;
		_friendCharUseSecondsCheckTicks = DateTime.Now.Ticks;
	}

	public void SetFriendState(byte _state)
	{
		_friendState = _state;
	}

	public byte GetFriendState()
	{
		return _friendState;
	}

	public int GetDevilCastleStage()
	{
		return _devilCastleClearStage;
	}
}
