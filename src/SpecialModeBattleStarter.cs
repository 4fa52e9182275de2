using UnityEngine;

public class SpecialModeBattleStarter : MonoBehaviour
{
	public	GameObject				_objectMsgBox;
	public	GameObject				_objectLargeTalkWindow;			// 대화 창.

	private	StoryDataBasic			_storyBasic;

	#region Private
	//===========================================================================================================
	// Battle Mode Ready
	//===========================================================================================================
	/// <summary>
	/// 스토리 모드 전투에 진입하기 전에 준비와 초기화 과정.
	/// </summary>
	private	void		SetSpecialModeBattleReady(SpecialModeBattleBasic _battleBasic)
	{
		BattlePlayManager.SetBackgroundMapIndex(_battleBasic._battleMapIndex);
		BattlePlayManager.SetSimulationSeconds(0);

		// 특수 배틀 모드에 따른 세팅.
		BattleModeType battleModeType = BattleModeType.BATTLE_MODE_RUNE_DUNGEON;
		switch(SpecialModeManager.GetCurrentModeType())
		{
			case SpecialModeType.SMT_RUNE:
				{
					battleModeType = BattleModeType.BATTLE_MODE_RUNE_DUNGEON;
				}
				break;

			case SpecialModeType.SMT_EVENT:
				{
					battleModeType = BattleModeType.BATTLE_MODE_EVENT_DUNGEON;
				}
				break;

			case SpecialModeType.SMT_GROWTH:
				{
					battleModeType = BattleModeType.BATTLE_MODE_GROWTH_DUNGEON;
				}
				break;
		}
		// The mode and play data must be set before StartBattle reads them.
		BattlePlayManager.SetBattleModeType(battleModeType, true);

		// 배틀 관련 타워 파라미터 세팅
		BattlePlayManager.SetPlayDataBySpecialMode(_battleBasic);

		// 배틀 시작
		BattlePlayManager.StartBattle();

		// 배틀 시작 후, 스토리 존재 체크 및 페이드인-스토리-페이드아웃-시작
		CheckSpecialModeStoryTalk(_battleBasic);
	}
	#endregion

	#region Battle Step Talk
	/// <summary>
	/// 전투 시작 전에 스토리가 필요하면 스토리 모드로 전환.
	/// </summary>
	/// <param name="_battleBasic"></param>
	private	void		CheckSpecialModeStoryTalk(SpecialModeBattleBasic _battleBasic)
	{
		if(_battleBasic != null)
		{
			// The story plays only the first time a battle index is entered in a mode; it is
			// marked as played before the story begins, so quitting part way does not show it
			// again.
			if(SpecialModeManager.IsPlayIndexCheck(SpecialModeManager.GetCurrentModeType(), _battleBasic._index) == false)
			{
				SpecialModeManager.AddPlayIndexListByType(SpecialModeManager.GetCurrentModeType(), _battleBasic._index);

				_storyBasic = StoryData.GetStoryDataBasicByCode(_battleBasic._storyCode);

				// A story with no opening dialogue goes straight to OnEndTalk, like a battle that
				// has no story.
				if (_storyBasic != null && _storyBasic.GetStartTalkList() != null && _storyBasic.GetStartTalkList().Count > 0)
				{
					// 대화창 들어가기 전에 FadeIn 한다.
					BlackScene.instance.SetFadeIn(OnCompleteFadeIn);
					return;
				}
			}
		}

		// 전투 시작전 파티 대화가 없으면 타워 배경이나 타워 클리어 팝업을 처리함.
		OnEndTalk();
	}

	// 페이드인 완료
	private	void		OnCompleteFadeIn( )
	{
		_objectLargeTalkWindow.SetActive(true);
		// The talk window calls OnEndTalk on this object when it finishes, which leads into the
		// scene load.
		_objectLargeTalkWindow.SendMessage("SetTalkValue", new LargeTalkValue( _storyBasic.GetStartTalkList(), gameObject, "OnEndTalk", false, false));
	}

	// 대화 종료시.
	private	void		OnEndTalk()
	{
		// 대화창 끝난 후 FadeIn 한다.
		BlackScene.instance.SetFadeIn(LoadBattleViewScene);
	}
	#endregion

	private void LoadBattleViewScene()
	{
		// The battle view is loaded only after the last fade completes.
		LoadingManager.LoadLevelAsync(7, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
	}
}
