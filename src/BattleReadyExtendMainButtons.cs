/*
 * Arranges the main buttons of the battle-ready screen. SetMainButtons checks the
 * BattlePlayManager mode predicates in a fixed order and shows or hides each button for the first
 * mode that matches. It then stacks the visible buttons from _startPosition in steps of
 * _nextPosition. SetButtonSelect highlights the button that matches a ready state and shows the
 * extra main-state buttons. It also turns button colliders off and lets the ColliderAutoEnable
 * coroutine turn them back on 0.2 seconds later. For the duel, territory and guild deck setting
 * modes, the save and revert buttons are enabled and highlighted from
 * CharDeckManager.IsDeckChange.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleReadyExtendMainButtons : MonoBehaviour
{
	// ボタン
	public Transform[] _transformButtons;
	// 押されているボタン
	public GameObject[] _objectSelectedButtons;

	// キャラ変更
	public GameObject _objectCharChange;
	// 順序
	public GameObject _objectSequence;
	// セットエフェクト
	public GameObject _objectSetEffect;
	// 友達変更
	public GameObject _objectFriend;
	// 一括
	public GameObject _objectCustomBatch;
	// 編成を保存
	public GameObject _objectSaveDeck;
	// 開始ボタン
	public GameObject _objectStartButton;


	//追加
	public GameObject _objectDuelDeckSave;
	public GameObject _objectDuelDeckRevert;
	public GameObject _objectTerritorialDefenceSave;
	public GameObject _objectTerritorialDefenceRevert;
	public GameObject _objectGuildwarDefenceSave;
	public GameObject _objectGuildwarDefenceRevert;
	public GameObject _objectAutoDeckBatchButton;
	public GameObject _objectBattleRepeatButton;
	/// <summary>
	/// Shown only in party raid mode, both by SetMainButtons and by the main state of
	/// SetButtonSelect.
	/// </summary>
	public GameObject _objectPartyRaidRefreshButton;

	
	// 開始位置
	public Vector3 _startPosition;
	// 次の位置
	public Vector3 _nextPosition;

	/**
	 * 戦闘モードに応じてボタンを変更
	 */
	private void SetMainButtons()
	{
		// SetDisable true goes to every component on this GameObject. Only the territorial defence
		// allocate branch sends false afterwards, so every other mode ends with SetDisable true.
		base.gameObject.SendMessage("SetDisable", true);

		// The first predicate that holds wins, so a mode that satisfies several checks takes the
		// earliest branch. If none holds, no button changes visibility, but the layout loop still
		// repositions the active ones.
		if (BattlePlayManager.IsCampaignBattleModeAllSeason())
		{
			_objectStartButton.SetActive( true );
			// SetActive(true) comes first so that the SetButton message reaches an active object.
			_objectStartButton.SendMessage( "SetButton" );
			_objectCharChange.SetActive( true );
			_objectSequence.SetActive( true );
			_objectSetEffect.SetActive( true );
			_objectFriend.SetActive( true );
			_objectCustomBatch.SetActive( true );
			_objectSaveDeck.SetActive( true );
			_objectAutoDeckBatchButton.SetActive(true);
			_objectBattleRepeatButton.SetActive( true );
			
			_objectDuelDeckSave.SetActive( false );
			_objectDuelDeckRevert.SetActive( false );
			_objectTerritorialDefenceSave.SetActive( false );
			_objectTerritorialDefenceRevert.SetActive( false );
			_objectGuildwarDefenceSave.SetActive( false );
			_objectGuildwarDefenceRevert.SetActive( false );

			_objectPartyRaidRefreshButton.SetActive(false);
		}
		else if (BattlePlayManager.IsTerritorialExpansion())
		{
			_objectStartButton.SetActive( true );
			_objectStartButton.SendMessage( "SetButton" );
			_objectCharChange.SetActive( true );
			_objectSequence.SetActive( true );
			_objectSetEffect.SetActive( true );
			_objectFriend.SetActive( false );		// 陣地拡張は挑戦者が所持するキャラしか使えないので友達を選べないようにした
			_objectCustomBatch.SetActive( true );
			_objectSaveDeck.SetActive( true );
			_objectAutoDeckBatchButton.SetActive(true);
			_objectDuelDeckSave.SetActive( false );
			_objectDuelDeckRevert.SetActive( false );
			_objectBattleRepeatButton.SetActive( false );
			
			_objectTerritorialDefenceSave.SetActive( false );
			_objectTerritorialDefenceRevert.SetActive( false );
			_objectGuildwarDefenceSave.SetActive( false );
			_objectGuildwarDefenceRevert.SetActive( false );

			_objectPartyRaidRefreshButton.SetActive(false);
		}
		else if (BattlePlayManager.IsEscortMode())
		{
			_objectStartButton.SetActive( true );
			_objectStartButton.SendMessage( "SetButton" );
			_objectCharChange.SetActive( true );
			_objectSequence.SetActive( true );
			_objectSetEffect.SetActive( true );
			_objectFriend.SetActive( true );
			_objectCustomBatch.SetActive( false );
			_objectSaveDeck.SetActive( false );
			_objectAutoDeckBatchButton.SetActive(true);
			_objectDuelDeckSave.SetActive( false );
			_objectDuelDeckRevert.SetActive( false );
			_objectBattleRepeatButton.SetActive( false );
			
			_objectTerritorialDefenceSave.SetActive( false );
			_objectTerritorialDefenceRevert.SetActive( false );
			_objectGuildwarDefenceSave.SetActive( false );
			_objectGuildwarDefenceRevert.SetActive( false );

			_objectPartyRaidRefreshButton.SetActive(false);
		}
		else if (BattlePlayManager.IsArena())
		{
			// Arena hides every button, including start, so the layout loop places none of them.
			_objectCharChange.SetActive( false );
			_objectSequence.SetActive( false);
			_objectSetEffect.SetActive( false );
			_objectFriend.SetActive( false );
			_objectCustomBatch.SetActive( false );
			_objectSaveDeck.SetActive( false );
			_objectStartButton.SetActive( false );
			_objectAutoDeckBatchButton.SetActive(false);
			_objectDuelDeckSave.SetActive( false );
			_objectDuelDeckRevert.SetActive( false );
			_objectBattleRepeatButton.SetActive( false );
			
			_objectTerritorialDefenceSave.SetActive( false );
			_objectTerritorialDefenceRevert.SetActive( false );
			_objectGuildwarDefenceSave.SetActive( false );
			_objectGuildwarDefenceRevert.SetActive( false );

			_objectPartyRaidRefreshButton.SetActive(false);
		}
		else if (BattlePlayManager.IsSpecialTotalMode())
		{
			_objectStartButton.SetActive( true );
			_objectStartButton.SendMessage( "SetButton" );
			_objectCharChange.SetActive( true );
			_objectSequence.SetActive( true );
			_objectSetEffect.SetActive( true );
			_objectFriend.SetActive( true );
			_objectCustomBatch.SetActive( true );
			_objectSaveDeck.SetActive( true );
			_objectAutoDeckBatchButton.SetActive(true);
			_objectDuelDeckSave.SetActive( false );
			_objectDuelDeckRevert.SetActive( false );
			_objectBattleRepeatButton.SetActive( false );
			
			_objectTerritorialDefenceSave.SetActive( false );
			_objectTerritorialDefenceRevert.SetActive( false );
			_objectGuildwarDefenceSave.SetActive( false );
			_objectGuildwarDefenceRevert.SetActive( false );

			_objectPartyRaidRefreshButton.SetActive(false);
		}
		else if (BattlePlayManager.IsDuelBattleSettingMode() || BattlePlayManager.IsNewStarDuelSettingMode())
		{
			// Duel setting shows deck save and revert in place of the start button.
			_objectDuelDeckRevert.SetActive( true );
			_objectDuelDeckSave.SetActive( true );
			_objectAutoDeckBatchButton.SetActive(true);
			_objectStartButton.SetActive( false );
			_objectCharChange.SetActive( true );
			_objectSequence.SetActive( true );
			_objectSetEffect.SetActive( true );
			_objectFriend.SetActive( false );
			_objectCustomBatch.SetActive( true );
			_objectSaveDeck.SetActive( true );
			_objectBattleRepeatButton.SetActive( false );
			
			_objectTerritorialDefenceSave.SetActive( false );
			_objectTerritorialDefenceRevert.SetActive( false );
			_objectGuildwarDefenceSave.SetActive( false );
			_objectGuildwarDefenceRevert.SetActive( false );

			_objectPartyRaidRefreshButton.SetActive(false);

			// This runs after activation so that the enable and select messages reach the
			// now-visible save and revert buttons.
			OnUpdateDuelDeckButton();
		}
		else if (BattlePlayManager.IsTerritorialDefenceRelocate())
		{
			// Relocation shows only the sequence button and the territorial defence save and
			// revert buttons.
			_objectSequence.SetActive( true );
			_objectTerritorialDefenceSave.SetActive( true );
			_objectTerritorialDefenceRevert.SetActive( true );
			_objectCharChange.SetActive( false );
			_objectSetEffect.SetActive( false );
			_objectFriend.SetActive( false );
			_objectCustomBatch.SetActive( false );
			_objectSaveDeck.SetActive( false );
			_objectStartButton.SetActive( false );
			_objectDuelDeckSave.SetActive( false );
			_objectDuelDeckRevert.SetActive( false );
			_objectAutoDeckBatchButton.SetActive(false);
			_objectBattleRepeatButton.SetActive( false );
			_objectGuildwarDefenceSave.SetActive( false );
			_objectGuildwarDefenceRevert.SetActive( false );
			_objectPartyRaidRefreshButton.SetActive(false);
			
			OnUpdateTerritoryDeckButton();
		}
		else if (BattlePlayManager.IsDevilCastleMode()) 
		{
			_objectStartButton.SetActive( true );
			_objectStartButton.SendMessage( "SetButton" );
			_objectCharChange.SetActive( true );
			_objectSequence.SetActive( true );
			_objectSetEffect.SetActive( true );
			_objectCustomBatch.SetActive( true );
			_objectSaveDeck.SetActive( true );
			_objectAutoDeckBatchButton.SetActive(true);
			// Devil castle keeps the start button but hides the friend button.
			_objectFriend.SetActive(false);
			
			_objectBattleRepeatButton.SetActive( false );
			
			_objectDuelDeckSave.SetActive( false );
			_objectDuelDeckRevert.SetActive( false );
			
			_objectTerritorialDefenceSave.SetActive( false );
			_objectTerritorialDefenceRevert.SetActive( false );
			
			_objectGuildwarDefenceSave.SetActive( false );
			_objectGuildwarDefenceRevert.SetActive( false );

			_objectPartyRaidRefreshButton.SetActive(false);
		}
		else if (BattlePlayManager.IsGuildDeckSetting())
		{
			// Guild deck setting swaps the start button for guild war defence save and revert,
			// which OnUpdateGuildWarDeckButton then enables from the deck change state.
			_objectGuildwarDefenceSave.SetActive( true );
			_objectGuildwarDefenceRevert.SetActive( true );
			_objectCharChange.SetActive( true );
			_objectSequence.SetActive( true );
			_objectSetEffect.SetActive( true );
			_objectCustomBatch.SetActive( true );
			_objectAutoDeckBatchButton.SetActive(true);
			_objectSaveDeck.SetActive( true );
			_objectDuelDeckRevert.SetActive( false );
			_objectDuelDeckSave.SetActive( false );
			_objectStartButton.SetActive( false );
			_objectFriend.SetActive( false );
			
			_objectBattleRepeatButton.SetActive( false );
			_objectTerritorialDefenceSave.SetActive( false );
			_objectTerritorialDefenceRevert.SetActive( false );
			
			
			_objectPartyRaidRefreshButton.SetActive(false);
			OnUpdateGuildWarDeckButton();
		}
		else if (BattlePlayManager.IsGuildWar())
		{
			_objectStartButton.SetActive( true );
			_objectStartButton.SendMessage( "SetButton" );
			_objectCharChange.SetActive( true );
			_objectSequence.SetActive( true );
			_objectSetEffect.SetActive( true );
			_objectFriend.SetActive( false );
			_objectCustomBatch.SetActive( true );
			_objectSaveDeck.SetActive( true );
			_objectAutoDeckBatchButton.SetActive(true);

			_objectBattleRepeatButton.SetActive( false );
			_objectDuelDeckSave.SetActive( false );
			_objectDuelDeckRevert.SetActive( false );
			_objectTerritorialDefenceSave.SetActive( false );
			_objectTerritorialDefenceRevert.SetActive( false );
			_objectGuildwarDefenceSave.SetActive( false );
			_objectGuildwarDefenceRevert.SetActive( false );

			_objectPartyRaidRefreshButton.SetActive( false );
		}
		else if (BattlePlayManager.IsTerritorialDefenceAllocate())
		{
			// Allocation shares the territory save and revert buttons with relocation but also
			// keeps the character, effect, batch and deck-save buttons.
			_objectSequence.SetActive( true );
			_objectCharChange.SetActive( true );
			_objectSetEffect.SetActive( true );
			_objectCustomBatch.SetActive( true );
			_objectSaveDeck.SetActive( true );
			_objectTerritorialDefenceSave.SetActive( true );
			_objectTerritorialDefenceRevert.SetActive( true );
			
			_objectFriend.SetActive( false );
			_objectStartButton.SetActive( false );
			_objectDuelDeckSave.SetActive( false );
			_objectDuelDeckRevert.SetActive( false );
			_objectAutoDeckBatchButton.SetActive(false);
			_objectBattleRepeatButton.SetActive( false );
			_objectPartyRaidRefreshButton.SetActive( false );
			_objectGuildwarDefenceSave.SetActive( false );
			_objectGuildwarDefenceRevert.SetActive( false );
			
			OnUpdateTerritoryDeckButton();
			// This is the only branch that undoes the SetDisable true sent at the top of the
			// method.
			base.gameObject.SendMessage("SetDisable", false);
		}
		else if (BattlePlayManager.IsWorldBossOrTraing())
		{
			_objectStartButton.SetActive( true );
			_objectStartButton.SendMessage( "SetButton" );
			_objectCharChange.SetActive( true );
			_objectSequence.SetActive( true );
			_objectSetEffect.SetActive( true );
			_objectCustomBatch.SetActive( true );
			_objectSaveDeck.SetActive( true );
			_objectAutoDeckBatchButton.SetActive(true);

			_objectFriend.SetActive( false );			// ワールドボスの時、友達は出さない
			_objectBattleRepeatButton.SetActive( false );
			_objectDuelDeckSave.SetActive( false );
			_objectDuelDeckRevert.SetActive( false );
			_objectTerritorialDefenceSave.SetActive( false );
			_objectTerritorialDefenceRevert.SetActive( false );
			
			_objectGuildwarDefenceSave.SetActive( false);
			_objectGuildwarDefenceRevert.SetActive( false );

			_objectPartyRaidRefreshButton.SetActive(false);
		}
		else if (BattlePlayManager.IsPartyRaidMode())
		{
			_objectStartButton.SetActive( true );
			_objectStartButton.SendMessage( "SetButton" );
			_objectCharChange.SetActive( true );
			_objectSequence.SetActive( true );
			_objectSetEffect.SetActive( true );
			_objectCustomBatch.SetActive( true );
			_objectSaveDeck.SetActive( true );
			_objectAutoDeckBatchButton.SetActive(true);
			// Party raid is the only mode in SetMainButtons that shows the refresh button.
			_objectPartyRaidRefreshButton.SetActive(true);

			_objectFriend.SetActive(false);
			_objectBattleRepeatButton.SetActive( false );
			_objectDuelDeckSave.SetActive( false );
			_objectDuelDeckRevert.SetActive( false );
			_objectTerritorialDefenceSave.SetActive( false );
			_objectTerritorialDefenceRevert.SetActive( false );
			_objectGuildwarDefenceSave.SetActive( false );
			_objectGuildwarDefenceRevert.SetActive( false );
		}
		
		// Only buttons whose own active flag is set take a slot, so hidden buttons leave no gap.
		// For example, with a start of (0,0,0), a step of (0,-80,0) and buttons 0, 2 and 3 active,
		// those buttons land at y = 0, -80 and -160.
		Vector3 _position = _startPosition;
		for (int i = 0; i < _transformButtons.Length; i++)
		{
			if (_transformButtons[i].gameObject.activeSelf)
			{
				_transformButtons[i].localPosition = _position;
				_position += _nextPosition;
			}
		}
	}

	/**
	 * ボタンの選択状態をセットする
	 */
	private void SetButtonSelect(BattleReadyState _state)
	{
		// Colliders are off while selections change and come back through ColliderAutoEnable.
		SetAllButtonColliderEnable( false );

		_objectAutoDeckBatchButton.SetActive(false);		// メインに出る判定は各ボタンで
		_objectBattleRepeatButton.SetActive(false);
		_objectPartyRaidRefreshButton.SetActive(false);
		
		int i = 0;
		GameObject _object = null;

		// Any state not listed leaves _object null, so every active button is sent SetSelected
		// false.
		switch (_state)
		{
		case BattleReadyState.BRS_MAIN:
			_object = _objectStartButton;
			
			// On the main state the auto batch button returns except in relocation and arena,
			// which hide it in SetMainButtons too.
			if(!BattlePlayManager.IsTerritorialDefenceRelocate() && !BattlePlayManager.IsArena())
			{
				_objectAutoDeckBatchButton.SetActive(true);
			}

			if( BattlePlayManager.IsPartyRaidMode() ) {
				_objectPartyRaidRefreshButton.SetActive( true );
			}

			// 連戦ストーリー中のみ、連戦ボタンを出す
			if (AppMonitor.instance.GetCurrentLevel() == 7 && BattleRepeatManager.IsSupportRepeatPlayMode()) {
				_objectBattleRepeatButton.SetActive(true);
			}
			break;
		case BattleReadyState.BRS_CHAR_CHANGE:
		case BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT:
		case BattleReadyState.BRS_CHAR_CHANGE_SELECT:
			_object = _objectCharChange;
			break;
		case BattleReadyState.BRS_CHAR_SEQUENCE:
			_object = _objectSequence;
			break;
		case BattleReadyState.BRS_SET_EFFECT:
			_object = _objectSetEffect;
			break;
		case BattleReadyState.BRS_FRIEND_CHANGE:
		case BattleReadyState.BRS_FRIEND_CHANGE_SELECT:
			_object = _objectFriend;
			break;
		case BattleReadyState.BRS_SAVE_DECK_SELECT:
			_object = _objectSaveDeck;
			break;
		case BattleReadyState.BRS_CUSTOM_BATCH_SELECT:
			_object = _objectCustomBatch;
			break;
		}

		for (i = 0; i < _objectSelectedButtons.Length; i++)
		{
			// Inactive buttons are skipped rather than messaged.
			if (!_objectSelectedButtons[i].activeInHierarchy)
			{
				continue;
			}
			if (_objectSelectedButtons[i] == _object)
			{
				_objectSelectedButtons[i].SendMessage("SetSelected", true);
			}
			else
			{
				_objectSelectedButtons[i].SendMessage("SetSelected", false);
			}
		}

		// Cost checking is on only in the main state and off in every sub-screen.
		if( _objectCharChange.activeInHierarchy ) {
			_objectCharChange.SendMessage( "SetCostCheck", ( _state == BattleReadyState.BRS_MAIN ) );
		}

		if( _objectFriend.activeInHierarchy ) {
			_objectFriend.SendMessage( "SetCostCheck", ( _state == BattleReadyState.BRS_MAIN ) );
		}
	}

	/**
	 * コライダーの有効無効を切り替える。
	 * 無効になった場合は0.2秒で再度有効にする
	 * @param _enable trueで有効に、falseで無効にする
	 */
	private void SetAllButtonColliderEnable( bool _enabled )
	{
		for( int i = 0; i < _transformButtons.Length; i++ ) {
			// Null entries and buttons without a Collider are left as they are.
			if( _transformButtons[i] == null ) {
				continue;
			}

			if( _transformButtons[i].GetComponent< Collider >() == null ) {
				continue;
			}

			_transformButtons[i].GetComponent< Collider >().enabled = _enabled;
		}

		// 無効になった場合は0.2秒後に有効にする
		if( !_enabled ) {
			// The coroutine is started by name, and each call with false starts another one.
			// Calling it again before 0.2 seconds have passed therefore queues more than one
			// re-enable.
			base.StartCoroutine( "ColliderAutoEnable" );
		}
	}

	/**
	 * 開始ボタンをセットする
	 */
	private void SetStartButton()
	{
		// This does the same as the start-button lines in the mode branches of SetMainButtons.
		_objectStartButton.SetActive( true );
		_objectStartButton.SendMessage( "SetButton" );
	}
	
	/*
	 * コライダーを一定時間後に有効にする
	 */
	private IEnumerator ColliderAutoEnable()
	{
		yield return new WaitForSeconds( 0.2f );
		// Passing true re-enables the colliders without starting another coroutine, so the cycle
		// ends here.
		SetAllButtonColliderEnable( true );
	}
	
	/**
	 * デッキ変更可能ボタンに色付け
	 * @param	なし
	 * @return	なし
	 */
	private void OnUpdateDuelDeckButton()
	{
		// Revert and save can be used only when the deck has changed, and save is also highlighted
		// then, prompting the player to save.
		_objectDuelDeckRevert.SendMessage( "SetButtonEnable", CharDeckManager.IsDeckChange() );
		_objectDuelDeckSave.SendMessage( "SetButtonEnable", CharDeckManager.IsDeckChange() );
		
		_objectDuelDeckSave.SendMessage( "SetSelected", CharDeckManager.IsDeckChange() );
		
	}

	private void OnUpdateTerritoryDeckButton( ) {
		_objectTerritorialDefenceRevert.SendMessage( "SetButtonEnable", CharDeckManager.IsDeckChange() );
		
		// During relocation, save follows the deck change state. During allocation, save is always
		// enabled and highlighted while revert still follows the change state.
		if (BattlePlayManager.IsTerritorialDefenceRelocate()) {
			//配置高速時
			_objectTerritorialDefenceSave.SendMessage( "SetButtonEnable", CharDeckManager.IsDeckChange() );
			_objectTerritorialDefenceSave.SendMessage( "SetSelected", CharDeckManager.IsDeckChange() );
		}
		else
		{
			//配置高速→配置
			_objectTerritorialDefenceSave.SendMessage( "SetButtonEnable", true );
			_objectTerritorialDefenceSave.SendMessage( "SetSelected", true );
		}

	}

	/// <summary>
	/// This follows the same rule as OnUpdateDuelDeckButton, applied to the guild war defence save
	/// and revert buttons.
	/// </summary>
	private void OnUpdateGuildWarDeckButton( ) {
		// ギルド戦
		_objectGuildwarDefenceRevert.SendMessage( "SetButtonEnable", CharDeckManager.IsDeckChange() );
		_objectGuildwarDefenceSave.SendMessage( "SetButtonEnable", CharDeckManager.IsDeckChange() );
		
		_objectGuildwarDefenceSave.SendMessage( "SetSelected", CharDeckManager.IsDeckChange() );
	}
}
