/*
 * Keeps a fixed pool of stage item objects for one chapter. Awake builds the pool, CampaignContain
 * sends SetCampaignLevel and then SetCampaignList to fill it, and OnStageSelectGridItem moves the
 * focus effect and forwards the selection to _ownerWindow.
 */
using UnityEngine;
using System.Collections.Generic;

public class CampaignItemList : MonoBehaviour {
	
	public Vector3 _itemScale = new Vector3(0.8f, 0.8f, 1 );
	/// <summary>
	/// The pool is never grown, so a chapter must have no more battles than this size.
	/// </summary>
	private int _maxGridItem = 10;
	
	public UIPanel _uiPanel;
	public GameObject _ownerWindow;
	List<GameObject> _objectList = new List<GameObject>();
	private StageLevelValue _stageLevel;
	private List<CampaignModeBattleBasic> _itemBasicList;
	public GameObject _objectFocusEffect;
	
	public Vector3 _startPos;
	public float _distance;
	
	CampaignModeChapterBasic _chapterBasic;
	
	void Awake () {		
		// Centers the row on x = 0. With a _distance of 100 and 10 items, _midPosition is 50 + 100
		// × 4 = 450, so the items run from -450 to 450 in steps of 100.
		float _midPosition = _distance * 0.5f + _distance * ( _maxGridItem * 0.5f - 1);
		
		Transform _parentTransform = gameObject.transform;
		for ( int i = 0; i < _maxGridItem; i++ ) {
			GameObject _gridItem = Instantiate(Resources.Load("Prefabs/CampaignGUI/CampaignListItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;			
			Transform _transform = _gridItem.transform;
			_transform.parent = _parentTransform;
			_transform.localScale = _itemScale;
			_transform.localPosition = new Vector3( -_midPosition + i * _distance, _startPos.y, _startPos.x);
			_gridItem.SendMessage( "SetEventTrigger", gameObject);
			_gridItem.SendMessage( "SetChildParent", _ownerWindow );
			_objectList.Add(_gridItem);
		}
		
	}
	
	private void OnEnable () {
		_uiPanel.alpha = 1.0f;
		transform.localPosition = Vector3.zero;
	}
	
	void SetCampaignLevel ( StageLevelValue _level ) {
		_stageLevel = _level;
	}
	
	void SetCampaignList ( CampaignModeChapterBasic _basic ) {
		
		_chapterBasic = _basic;
		
		_itemBasicList = _chapterBasic._campaignModeBattleList;
		int _lastSelectIndex = UserCampaignManager.GetStageNumber(_chapterBasic._seasonType, (int)_stageLevel);
		int _levelLimit = _chapterBasic.GetLevelLimit(_stageLevel);
		int _lockLevel = UserCampaignManager.LockLevel(_chapterBasic);
		
		// Pooled items beyond this chapter's battle count are hidden.
		for ( int i = _itemBasicList.Count; i < _objectList.Count; i++ ) {
			_objectList[i].SetActive(false);
		}
		
		// Only items up to the battle count are activated; unused pooled items are deactivated
		// above.
		for ( int i = 0, _count = _itemBasicList.Count; i < _count; i++ ) {
			_objectList[i].SetActive(true);
			_objectList[i].SendMessage("SetItemIndex", i );
			_objectList[i].SendMessage( "CreateStageItemInfo", _itemBasicList[i] );
			
			// Uses the same open rule as CampaignContain's battle button. Items that fail it get
			// SSV_CLEAR_LIMIT along with the chapter's level limit.
			if ( _lockLevel >= (int)_stageLevel 
				&& _itemBasicList[i]._index <= _lastSelectIndex  ) {
				_objectList[i].SendMessage("SetStageItem", new StageItemButtonInfo(StageButtonValue.SSV_OPEN, _levelLimit));
			}
			else {
				_objectList[i].SendMessage("SetStageItem", new StageItemButtonInfo(StageButtonValue.SSV_CLEAR_LIMIT, _levelLimit));
			}
			
		}
	}
	
	private void OnStageSelectGridItem ( CampaignModeBattleBasic _targetBattleBasic ) {
		
		// This guard covers the case where no chapter list has been set yet.
		if ( _itemBasicList == null ) {
			GameUtil.Log("_itemBasicList is null");
			return;
		}
		
		// The focus is hidden first, so it stays hidden if the target is not in this chapter. The
		// owner is notified either way.
		_objectFocusEffect.SetActive(false);
		
		for ( int i = 0, _count = _itemBasicList.Count; i < _count; i++ ) {
			if ( _itemBasicList[i]._index == _targetBattleBasic._index ) {
				Transform _transform = _objectFocusEffect.transform;
				_transform.parent = _objectList[i].transform;
				_transform.localPosition = Vector3.zero;				
				_objectFocusEffect.SetActive(true);
				break;
			}
		}
		
		_ownerWindow.SendMessage(  "OnStageSelect", _targetBattleBasic );
		
	}
	
	/// <summary>
	/// Resets the chapter and falls back to LEVEL1.
	/// </summary>
	public void OnClose () {
		_chapterBasic = null;
		_stageLevel = StageLevelValue.SLV_LEVEL1;
	}
	
}
