/*
 * The result screen for a replayed duel history battle. On enable, and only in duel history mode,
 * it fills the blue and red sides with leader card, tier icon and name, rank, ID and rating. It
 * also colours the IDs to mark the owner and sets win and lose labels from the winning team.
 * Replay reseeds the shared random generator from the history, reconfigures BattlePlayManager, and
 * loads the battle level after a fade. OK fades out and loads the lobby.
 */
using UnityEngine;

public class DuelHistoryBattleEnd : MonoBehaviour 
{
	public GameObject _objectBlueChar;
	public GameObject _objectRedChar;
	
	public GameObject _objectBlueTierIcon;
	public GameObject _objectRedTierIcon;
	
	public GameObject _objectBlueRank;
	public GameObject _objectRedRank;
	
	public UILabel _labelBlueID;
	public UILabel _labelRedID;
	
	public UILabel _labelBlueTierName;
	public UILabel _labelRedTierName;
	
	public UILabel _labelBlueRating;
	public UILabel _labelRedRating;
	
	public Color _colorOwnerIDTop;
	public Color _colorOwnerIDBottom;
	
	public Color _colorOtherIDTop;
	public Color _colorOtherIDBottom;
	
	public UILabel _labelBlueResult;
	public UILabel _labelRedResult;
	
	public Color _colorWinTop;
	public Color _colorWinBottom;
	
	public Color _colorLoseTop;
	public Color _colorLoseBottom;
	//=========================================================
	// Function
	//=========================================================
	void OnEnable()
	{
		if(BattlePlayManager.IsDuelBattleHistoryMode())
		{
			DuelHistoryBasic _historyBasic = BattlePlayManager.GetDuelHistoryBasic();
			
			SetPlayData(_objectBlueChar, _objectBlueRank, _objectBlueTierIcon, _labelBlueTierName, _labelBlueID, _labelBlueRating, _historyBasic.GetBlueLeaderCode(), _historyBasic.GetBlueRank(), _historyBasic.GetBlueResultRating(), _historyBasic.GetBlueID());
			SetPlayData(_objectRedChar, _objectRedRank, _objectRedTierIcon, _labelRedTierName, _labelRedID, _labelRedRating, _historyBasic.GetRedLeaderCode(), _historyBasic.GetRedRank(), _historyBasic.GetRedResultRating(), _historyBasic.GetRedID());		
		
			
			// For the user's own history, the side whose index matches the user's index gets the
			// owner colours and the other side gets the other colours. For anyone else's history,
			// both IDs use the owner colours.
			if(_historyBasic.IsOwnerHistory())
			{
				if(_historyBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex())
				{
					_labelBlueID.gradientTop = _colorOwnerIDTop;
					_labelBlueID.gradientBottom = _colorOwnerIDBottom;
					
					_labelRedID.gradientTop = _colorOtherIDTop;
					_labelRedID.gradientBottom = _colorOtherIDBottom;
				}
				else
				{
					_labelBlueID.gradientTop = _colorOtherIDTop;
					_labelBlueID.gradientBottom = _colorOtherIDBottom;
					
					_labelRedID.gradientTop = _colorOwnerIDTop;
					_labelRedID.gradientBottom = _colorOwnerIDBottom;
				}
			}
			else
			{
				_labelBlueID.gradientTop = _colorOwnerIDTop;
				_labelBlueID.gradientBottom = _colorOwnerIDBottom;

				_labelRedID.gradientTop = _colorOwnerIDTop;
				_labelRedID.gradientBottom = _colorOwnerIDBottom;
			}
			
			// Team 1 is taken as blue, so any other value shows red as the winner.
			if(_historyBasic.GetWinTeam() == 1)
			{
				_labelBlueResult.text = LocalTextData.GetLocalText(144);
				_labelBlueResult.gradientTop = _colorWinTop;
				_labelBlueResult.gradientBottom = _colorWinBottom;
				
				_labelRedResult.text = LocalTextData.GetLocalText(145);
				_labelRedResult.gradientTop = _colorLoseTop;
				_labelRedResult.gradientBottom = _colorLoseBottom;
			}
			else
			{				
				_labelRedResult.text = LocalTextData.GetLocalText(144);
				_labelRedResult.gradientTop = _colorWinTop;
				_labelRedResult.gradientBottom = _colorWinBottom;
				
				_labelBlueResult.text = LocalTextData.GetLocalText(145);
				_labelBlueResult.gradientTop = _colorLoseTop;
				_labelBlueResult.gradientBottom = _colorLoseBottom;
			}
		}
	}
	
	void OnDisable()
	{
		
	}
	
	/// <summary>
	/// Each lookup stands on its own. A missing character or tier leaves the previous sprite and
	/// tier name in place instead of clearing them.
	/// </summary>
	void SetPlayData(GameObject _objectCharSprite, GameObject _objectRank,
	GameObject _objectTier, UILabel _labelTierName, UILabel _labelName, UILabel _labelRating,
	int _leaderCode, int _rank, int _rating, string _id)
	{
		CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_leaderCode);
		if(_charBasic != null)
		{
			_objectCharSprite.SendMessage("ChangeSpriteByPath",_charBasic.Design._uiCardImageName);
		}
		
		DuelBattleTierBasic _tierBasic = DuelModeData.GetTierBasic(_rank, _rating);
		if(_tierBasic != null)
		{
			_objectTier.SendMessage("ChangeSpriteByPath", _tierBasic._tierIconPath);
		}		
		
		// The rank object is only ever activated here and never hidden. With a rank of 0 it keeps
		// whatever state it had before.
		if(_rank != 0)
		{
			_objectRank.SetActive(true);
			_objectRank.SendMessage("SetText", _rank.ToString() + LocalTextData.GetLocalText(85));
		}		
		
		if(_tierBasic != null) _labelTierName.text = _tierBasic._tierName;
		
		_labelName.text = _id;
				
		// The rating label is the localized prefix, a space and the number, for example "<prefix>
		// 1500".
		_labelRating.text = string.Format("{0} {1}", LocalTextData.GetLocalText(1406), _rating);
	}


	public void OnClickReplay()
	{
		DuelHistoryBasic _historyBasic = BattlePlayManager.GetDuelHistoryBasic();
		// The random generator is recreated from the history's stored seed before the battle is
		// initialized and its data set up.
		PlayRandomManager.CreateRandom(_historyBasic.GetRandSeed());
		BattlePlayManager.Initialize();
		
		BattlePlayManager.SetBackgroundMapIndex(DuelModeData.GetData()._duelBattleMapIndex);
		BattlePlayManager.SetBattleModeType( BattleModeType.BATTLE_MODE_DUEL_HISTORY, true);
		
		BattlePlayManager.SetPlayDataDuelHistory(_historyBasic);
		BattlePlayManager.StartBattle();
				
		// The level load waits until the fade-in finishes, through this callback.
		BlackScene.instance.SetFadeIn(LoadBattleViewScene);
	}
	
	void LoadBattleViewScene()
	{
		GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");
		
		// Uses the duel map index that OnClickReplay set before the fade.
		LoadingManager.LoadLevelAsync(LevelType.LT_BATTLE, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
	}
	
	public void OnClickOk()
	{
		BlackScene.instance.SetFadeIn(LoadLobbyScene);
	}
	
	void LoadLobbyScene()
	{
		GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");
		
		// The lobby needs no map path, so an empty string is passed.
		LoadingManager.LoadLevelAsync(LevelType.LT_LOBBY, string.Empty);
	}
	
}
