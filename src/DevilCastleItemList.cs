/*
 * Runs the scrolling castle floor list on an NGUI UIWrapContent. Awake pre-creates the rows.
 * UIWrapContent calls OnInitializeItem whenever a row is recycled, and that fills the row through
 * SetData and SetOwnerObject. Initialize places the panel on a stage, and the briefing scrolls
 * smoothly from the last stage down to offset 0 before re-initializing on stage 1. The CheckScroll
 * coroutine watches the panel offset every frame. While the panel moves, it updates the current
 * index and the background and tells the window to move out. Once the panel settles, ProcessMoveIn
 * waits, tells the window to move in, and snaps to the nearest row.
 */
using System;
using System.Collections;
using UnityEngine;

public class DevilCastleItemList : MonoBehaviour
{
	public GameObject _objectPanel;
	public GameObject _objectParent;
	public GameObject _objectMoveBackground;
	public GameObject _objectDevilCastleWindow;
	public GameObject _objectScoreRewardWindow;
	public GameObject _objectFriendWindow;

	/// <summary>
	/// Seconds to wait after scrolling stops before moving in; the same value is used as the snap
	/// duration.
	/// </summary>
	public float _checkStopTime = 0.15f;
	public float _briefingMoveTime = 1.5f;
	/// <summary>
	/// Offset tolerance, in panel units, within which the panel counts as not moving.
	/// </summary>
	public float _correctionOffset = 5.0f;
	/// <summary>
	/// Duration of a shortcut scroll; three times this value is also the minimum gap between
	/// shortcuts.
	/// </summary>
	public float _moveShortCutTime = 0.2f;

	private UIPanel _uiPanel;
	private UIWrapContent _uiWrapContent;
	/// <summary>
	/// At least 10 rows; Awake may raise this.
	/// </summary>
	private int _maxGridItem = 10;

	/// <summary>
	/// Zero-based row index; the stage number is this value plus one.
	/// </summary>
	private int _curItemIndex = 0;
	private bool _isStop = true; // 처음에 동작을 하지 않고 있으니까 IsStop
	private float _prevPanelOffset = 0.0f;
	private bool _isBriefing = false;
	private bool _isInitialize = false;
	private bool _isMoveByIndex = false;
	/// <summary>
	/// True while a snap started by CheckMoveIn is running, so touching the list can cancel it.
	/// </summary>
	private bool _isTargetSmoothMove = false;

	//만약 2번누르면 동작을 skip 해버림
	// 방지용 ticks
	private long _moveShortCutTicks = 0;

	// Methods
	private void Awake()
	{
		_uiPanel = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(this.gameObject);
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		// Rows equal 60% of the last stage, with a floor of 10: last stage 50 gives 30 rows, and
		// last stage 12 gives max(10, 7) = 10.
		_maxGridItem = Mathf.Max(_maxGridItem, (int)(DevilCastleData.GetLastStageNum() * 0.6f));

		Transform trans = this.transform;
		
		for(int i=0; i<_maxGridItem; ++i)
		{
			GameObject obj = Instantiate((GameObject)Resources.Load("Prefabs/DevilCastle/DevilCastleGridItem", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			Transform objTrans = obj.transform;
			objTrans.parent = trans;
			objTrans.localScale = Vector3.one;
			objTrans.localPosition = Vector3.zero;
			// Rows start inactive; OnInitializeItem activates the ones that hold a stage.
			obj.SetActive(false);
		}
	}
	
	/// <summary>
	/// _focusPosition is a one-based stage and is stored as a zero-based index.
	/// </summary>
	private void Initialize(int _focusPosition)
	{
		// Set before repositioning so that OnInitializeItem fills rows during the WrapContent call
		// in SetPosition.
		_isInitialize = true;

		if(_uiWrapContent != null)
		{
			_uiWrapContent.minIndex = 0;
			_uiWrapContent.maxIndex = Mathf.Max(DevilCastleData.GetLastStageNum(), _maxGridItem); // 부모페이지+최대갯수로 설정 (다를 수 있으니)
			
			_curItemIndex = _focusPosition - 1;
			SetPosition(_curItemIndex);
		}
	}
	
	private void SetPosition(int _position)
	{
		this.gameObject.SendMessage("ResetChildPositions");
		_objectPanel.SendMessage("Init");
		// The panel offset is minus itemSize times the position, clamped so that it never goes
		// above zero.
		_objectPanel.SendMessage("SetMovePanel", -Mathf.Max(0.0f, _uiWrapContent.itemSize * _position));

		// Background fraction example: position 25 of 50 stages gives 0.5.
		float pos = (float)_position / (float)DevilCastleData.GetLastStageNum();
		_objectMoveBackground.SendMessage("Move", pos);

		_uiWrapContent.WrapContent();
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		// Rows are ignored before the first Initialize call and while the list is inactive.
		if(_isInitialize == false) return;
		if(this.gameObject.activeInHierarchy == false) return;
		
		// Real index 0 becomes stage 1. Negative indices are hidden. The index equal to the last
		// stage number (for example 50) sends stage 51, which the row draws as the empty end.
		int realIndex = Mathf.Abs(_realIndex);
		int lastStageIndex = DevilCastleData.GetLastStageNum() + 1;

		if(realIndex < lastStageIndex && _realIndex >= 0)
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetData", realIndex + 1);
			// The owner is _objectParent rather than this object, so row clicks go to the parent's
			// handlers.
			_objectGrid.SendMessage("SetOwnerObject", _objectParent);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}

	private void OnFriendList(int _stage)
	{
		if(_objectFriendWindow != null)
		{
			_objectFriendWindow.SetActive(true);
			_objectFriendWindow.SendMessage("SetData", _stage);
		}
	}

	private void ShowScoreRewardWindow(int _stage)
	{
		if(_objectScoreRewardWindow != null)
		{
			_objectScoreRewardWindow.SetActive(true);
			_objectScoreRewardWindow.SendMessage("SetData", DevilCastleData.GetDevilCastleModeBasicByIndex(_stage));
		}
	}

	private void OnCompleteScoreReward()
	{
		// Redraws every row so reward icons reflect the new reward count.
		_uiWrapContent.UpdateAllItem();
	}

	#region Briefing
	private void OnBriefingMove()
	{
		// Jumps to the last stage, then scrolls to offset 0 over _briefingMoveTime while the
		// background moves in step.
		_isBriefing = true;
		Initialize(DevilCastleData.GetLastStageNum());
		_objectPanel.SendMessage("SetSmoothMovePanel", new CustomScrollMoveInfo(_briefingMoveTime, 0.0f, OnCompleteBriefing));
		_objectMoveBackground.SendMessage("SetBriefingMove", _briefingMoveTime);
	}

	private void OnBriefingSkip()
	{
		// Stops the tween and jumps straight to 0, then completes just as a finished tween would.
		_objectPanel.SendMessage("StopSmoothMovePanel");
		_objectPanel.SendMessage("SetMovePanel", 0.0f);

		_objectMoveBackground.SendMessage("SetBriefingSkipPosition", 0.0f);

		OnCompleteBriefing();
	}

	private void OnCompleteBriefing()
	{
		// The guard makes completion run once, whether it comes from the skip or from the tween
		// callback.
		if(_isBriefing == false)
			return;

		_isBriefing = false;

		_objectDevilCastleWindow.SendMessage("OnCompleteBriefing");
		// After the briefing, the list is reset onto stage 1.
		Initialize(1);
	}
	#endregion
	#region Scroll
	private void OnCheckScroll()
	{
		// Started by name so that StopCoroutine by name can end it.
		StartCoroutine("CheckScroll");
	}

	private void ProcessMoveIn()
	{
		// Stop!
		if(_isStop == false)
		{
			_isStop = true;
			StartCoroutine("CheckMoveIn");
		}
	}
	
	private IEnumerator CheckScroll()
	{
		_prevPanelOffset = _uiPanel.clipOffset.y;

		while(true)
		{
			#region 보정 스크롤
			// Still means within plus or minus _correctionOffset of the last recorded offset: with
			// a previous offset of 100 and a tolerance of 5, any value from 95 to 105 counts as
			// still.
			if(_prevPanelOffset + _correctionOffset >= _uiPanel.clipOffset.y &&
			   _prevPanelOffset - _correctionOffset <= _uiPanel.clipOffset.y)
			{
				// Stop handling is held back during a shortcut move and while the UI is being
				// touched.
				if(_isMoveByIndex == false)
				{
					if(DevilCastleManager.IsTouchUI == false)
					{
						ProcessMoveIn();
					}
				}
			}
			else
			{
				_isStop = false;
				// The reference offset updates only on movement past the tolerance, so slow drift
				// builds up until it crosses the band.
				_prevPanelOffset = _uiPanel.clipOffset.y;

				// The index is the offset divided by itemSize, rounded and clamped to 0 through
				// the last stage: an offset of 230 with itemSize 100 gives index 2.
				int index = Mathf.Max(0, Mathf.Min(Mathf.RoundToInt(_uiPanel.clipOffset.y / _uiWrapContent.itemSize), DevilCastleData.GetLastStageNum()));

				if(_curItemIndex != index)
				{
					// A touch that arrives during a snap cancels the snap.
					if(DevilCastleManager.IsTouchUI == true && _isTargetSmoothMove == true)
					{
						_isTargetSmoothMove = false;
						_objectPanel.SendMessage("StopSmoothMovePanel");
					}

					_curItemIndex = index;

					//	카드를 빨리 숨기고 싶을떄
					_objectDevilCastleWindow.SendMessage("StartMoveOut");
					// A move-in that is still waiting is cancelled because the row changed.
					StopCoroutine("CheckMoveIn");
				}

				float pos = (float)(_uiPanel.clipOffset.y / _uiWrapContent.itemSize) / (float)DevilCastleData.GetLastStageNum();
				_objectMoveBackground.SendMessage("Move", pos);
			}
			#endregion
			// The panel is checked once per frame, with no exit.
			yield return null;
		}
	}

	private IEnumerator CheckMoveIn()
	{
		// Once the delay ends, the window is told the index, and the panel snaps to index times
		// itemSize.
		yield return new WaitForSeconds(_checkStopTime);

		_objectDevilCastleWindow.SendMessage("StartMoveIn", _curItemIndex);

		_isTargetSmoothMove = true;
		_objectPanel.SendMessage("SetSmoothMovePanel", 
		                         new CustomScrollMoveInfo(_checkStopTime, _curItemIndex * _uiWrapContent.itemSize, OnCompleteSmoothMove));
	}

	private void MoveByIndex(int _itemIndex)
	{
		// Shortcuts are ignored during the briefing.
		if(_isBriefing == true)
			return;

		DateTime currentTime = DateTime.Now;
		// There are 10,000,000 ticks per second, so a shortcut time of 0.2 s blocks repeats for
		// 0.6 s.
		if((currentTime.Ticks - _moveShortCutTicks) < (_moveShortCutTime * 3) * 10000000) // 만약 누른지 movetime * 3 초보다 안됐으면 return
			return;

		_moveShortCutTicks = DateTime.Now.Ticks;
		// Suppresses stop detection in CheckScroll until OnCompleteMoveByIndex runs.
		_isMoveByIndex = true;

		// The stage is one-based, so stage 3 scrolls to 2 times itemSize.
		_objectPanel.SendMessage("SetSmoothMovePanel",
		                         new CustomScrollMoveInfo(_moveShortCutTime, (_itemIndex - 1) * _uiWrapContent.itemSize, OnCompleteMoveByIndex));
	}

	/// <summary>
	/// Clears the snap flag; ProcessMoveIn starts a new move-in only if CheckScroll marked the
	/// panel as moving.
	/// </summary>
	private void OnCompleteSmoothMove()
	{
		_isTargetSmoothMove = false;

		ProcessMoveIn();
	}

	private void OnCompleteMoveByIndex()
	{
		// Re-enables stop detection and lets ProcessMoveIn settle on the reached row.
		_isMoveByIndex = false;

		ProcessMoveIn();
	}
	#endregion
}
