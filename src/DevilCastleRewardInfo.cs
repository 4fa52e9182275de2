/*
 * Stage information window. SetData(stage) loads the stage's mode data and the player's record for
 * it. It then sets the title, the enter button or caution, the score text, the score icon, four
 * reward rows and the unclaimed-reward marker. The score icon and reward rows are created from
 * prefabs on first use and reused afterwards. OnClickEnterCastle sets up battle play from the
 * stored mode data and loads the battle scene after a fade. Back button registration and the close
 * object only apply when the current load level is the battle view.
 */
using UnityEngine;
using System.Collections.Generic;

public class DevilCastleRewardInfo : MonoBehaviour {

	public GameObject _objectScoreTooltip;
	public GameObject _objectScoreRewardPopup;

	public	GameObject	_objectTitle;
	public GameObject _objectScore;
	public GameObject _objectIssueIcon;
	public GameObject _objectEnterButton;
	public GameObject _objectCaution;

	public	Transform[]	_transformRewardInfoItems;

	public Transform _transformScoreIcon;

	public GameObject	_objectClose;

	/// <summary>
	/// Created once by CreateScoreIcon and kept for later SetData calls.
	/// </summary>
	private GameObject _objectScoreIcon;
	/// <summary>
	/// Filled once by CreateRewardInfoItem, with one entry per anchor in _transformRewardInfoItems.
	/// </summary>
	private List<GameObject> _rewardInfoItemList = new List<GameObject>();

	/// <summary>
	/// Set by SetData. While it is null, the enter and reward popup clicks do nothing.
	/// </summary>
	private DevilCastleModeBasic _devilCastleModeBasic;
	/// <summary>
	/// Stays null when the player has no record for the stage; the score then reads 0 and rewards
	/// show as not received.
	/// </summary>
	private DevilCastleInvenBasic _devilCastleInvenBasic;

	private void Awake()
	{
		if (LoadingManager.GetLoadLevel () != (int)LevelType.LT_BATTLE_VIEW) {
			return;
		}

		if (_objectClose != null) {

			_objectClose.SetActive(true);
		}
	}

	/// <summary>
	/// OnEnable and OnDisable check the same condition, so every OpenWindow call is paired with a
	/// CloseWindow call.
	/// </summary>
	private void OnEnable()
	{
		if (LoadingManager.GetLoadLevel () != (int)LevelType.LT_BATTLE_VIEW) {
			return;
		}
	
		BackButtonManager.OpenWindow(gameObject);
	}

	private void OnDisable()
	{
		if (LoadingManager.GetLoadLevel () != (int)LevelType.LT_BATTLE_VIEW) {
			return;
		}

		BackButtonManager.CloseWindow(gameObject);
	}

	private void OnClose()
	{
		gameObject.SetActive(false);
	}

	public void OnClickClose()
	{
		OnClose();
	}

	/// <summary>
	/// Needs a successful SetData first. The map index set here is read back later by
	/// LoadBattleViewScene to choose the map path.
	/// </summary>
	public void OnClickEnterCastle()
	{
		if (_devilCastleModeBasic == null) {

			return;
		}

		DevilCastleManager.LastFocusStage = _devilCastleModeBasic._index;

		BattlePlayManager.SetBackgroundMapIndex (_devilCastleModeBasic._battleMapIndex);
		BattlePlayManager.SetBattleModeType (BattleModeType.BATTLE_MODE_DEVIL_CASTLE, true);
		BattlePlayManager.SetPlayDataByDevilCastleMode (_devilCastleModeBasic);

		BattlePlayManager.StartBattle ();

		// The scene load runs as the fade callback, after StartBattle has already prepared the
		// play data.
		BlackScene.instance.SetFadeIn (LoadBattleViewScene);
	}

	private void LoadBattleViewScene()
	{
		GameUtil.Log (" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");
		LoadingManager.LoadLevelAsync ((int)LevelType.LT_BATTLE_VIEW, BackgroundMapData.GetUiMapPath (BattlePlayManager.GetBackgroundMapIndex ()));
	}
	
	public void OnClickScoreTooltip()
	{
		if (_objectScoreTooltip != null) {

			_objectScoreTooltip.SetActive(true);
			_objectScoreTooltip.SendMessage("SetInfo");
		}
	}

	public void OnClickScoreRewardPopup()
	{
		if (_devilCastleModeBasic == null) {

			return;
		}

		if (_objectScoreRewardPopup != null) {

			_objectScoreRewardPopup.SetActive(true);
			// The popup receives this window's stage data through its own SetData.
			_objectScoreRewardPopup.SendMessage("SetData", _devilCastleModeBasic);
		}
	}

	/// <summary>
	/// Builds the rows only while the list is empty, so repeated SetData calls reuse them. If the
	/// anchor array is null, the list stays empty and SetData skips filling the rows.
	/// </summary>
	private void CreateRewardInfoItem()
	{
		if (_rewardInfoItemList.Count == 0) {
			if(_transformRewardInfoItems == null)
			{
				return;
			}

			for(int i = 0; i < _transformRewardInfoItems.Length; i++)
			{
				GameObject _objectItem = Instantiate(Resources.Load("Prefabs/DevilCastle/DevilCastleRewardInfoItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

				// Each row is parented under its anchor, then reset to unit scale and zero local
				// position so it sits exactly on that anchor.
				_objectItem.transform.parent = _transformRewardInfoItems[i];
				_objectItem.transform.localScale = Vector3.one;
				_objectItem.transform.localPosition = Vector3.zero;

				_rewardInfoItemList.Add(_objectItem);
			}
		}
	}

	/// <summary>
	/// The icon's collider is turned off, so it only displays here and does not take clicks.
	/// </summary>
	private void CreateScoreIcon()
	{
		if (_objectScoreIcon == null) {

			if(_transformScoreIcon == null)
			{
				return;
			}

			_objectScoreIcon = Instantiate(Resources.Load("Prefabs/DevilCastle/DevilCastleScoreIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

			_objectScoreIcon.transform.parent = _transformScoreIcon;
			_objectScoreIcon.transform.localScale = Vector3.one;
			_objectScoreIcon.transform.localPosition = Vector3.zero;
			_objectScoreIcon.SendMessage("SetColliderEnable", false);
		}
	}

	private void SetData(int _stage)
	{
		// Both references are cleared first, so a failed lookup leaves no data from a previously
		// shown stage.
		_devilCastleModeBasic = null;
		_devilCastleInvenBasic = null;

		_devilCastleModeBasic = DevilCastleData.GetDevilCastleModeBasicByIndex (_stage);

		if (_devilCastleModeBasic == null) {

			GameUtil.Log("DevilCastleModeBasic is null _stage " + _stage);

			// On a missing stage the method returns early and the labels keep whatever they showed
			// before.
			return;
		}

		SetTitle(_devilCastleModeBasic._stageName);

		if (_objectEnterButton != null) {

			// A stage can be entered up to one past the last cleared stage. For example, with 3
			// cleared, stages up to 4 show the enter button and stage 5 shows the caution. The two
			// objects are always set to opposite states.
			_objectEnterButton.SetActive((UserDataManager.UserData.DevilCastleClearStage + 1) >= _stage);
		}

		if (_objectCaution != null) {

			_objectCaution.SetActive((UserDataManager.UserData.DevilCastleClearStage + 1) < _stage);
		}

		_devilCastleInvenBasic = DevilCastleManager.GetCastleInvenBasic (_stage);

		// This runs after the record lookup because the marker check reads _devilCastleInvenBasic.
		CheckScoreRewardIssue ();

		bool isExistCastleInven = (_devilCastleInvenBasic != null);

		if (isExistCastleInven) {

			_objectScore.SendMessage("SetText", string.Format("{0}{1}",_devilCastleInvenBasic._castleClearScore, LocalTextData.GetLocalText(173)));
		}
		else {

			_objectScore.SendMessage("SetText", string.Format("{0}{1}", 0, LocalTextData.GetLocalText(173)));
		}

		SetScoreInfo ();

		CreateRewardInfoItem ();

		// Rows are filled only when at least four exist. Row 0 counts as received whenever any
		// record exists. Rows 1 to 3 also need the matching special-term flag on the record.
		if (_rewardInfoItemList.Count >= 4) {

			//오브젝트 1
			_rewardInfoItemList[0].SendMessage("SetData", new DevilCastleRewardData(isExistCastleInven,
			                                                                       0,
			                                                                       0,
			                                                                       _devilCastleModeBasic._winRandomBoxCode,
			                                                                       DevilCastleConditionOrder.DCCO_DEFAULT));

			//오브젝트 2
			_rewardInfoItemList[1].SendMessage("SetData", new DevilCastleRewardData(isExistCastleInven && _devilCastleInvenBasic._clearSpecialTerms1,
			                                                                        _devilCastleModeBasic._specialTermsType1,
			                                                                        _devilCastleModeBasic._specialTermsValue1,
			                                                                        _devilCastleModeBasic._specialTermsRandomBoxCode1,
			                                                                        DevilCastleConditionOrder.DCCO_SPECIAL_1));

			//오브젝트 3
			_rewardInfoItemList[2].SendMessage("SetData", new DevilCastleRewardData(isExistCastleInven && _devilCastleInvenBasic._clearSpecialTerms2,
			                                                                        _devilCastleModeBasic._specialTermsType2,
			                                                                        _devilCastleModeBasic._specialTermsValue2,
			                                                                        _devilCastleModeBasic._specialTermsRandomBoxCode2,
			                                                                        DevilCastleConditionOrder.DCCO_SPECIAL_2));

			//오브젝트 4
			_rewardInfoItemList[3].SendMessage("SetData", new DevilCastleRewardData(isExistCastleInven && _devilCastleInvenBasic._clearSpecialTerms3,
			                                                                        _devilCastleModeBasic._specialTermsType3,
			                                                                        _devilCastleModeBasic._specialTermsValue3,
			                                                                        _devilCastleModeBasic._specialTermsRandomBoxCode3,
			                                                                        DevilCastleConditionOrder.DCCO_SPECIAL_3));
		}
	}

	private void SetScoreInfo()
	{
		CreateScoreIcon ();

		// The icon shows the number of score rewards already claimed, or 0 when there is no
		// record.
		_objectScoreIcon.SendMessage("SetIcon", (_devilCastleInvenBasic == null) ? 0 : _devilCastleInvenBasic._getScoreRewardCount);
	}

	/// <summary>
	/// "RefreshScoreInfo" is the message DevilCastleScoreRewardInfo sends to its info window after
	/// a claim. The icon and the marker are redrawn from the current _devilCastleInvenBasic.
	/// </summary>
	private void RefreshScoreInfo()
	{
		SetScoreInfo ();

		CheckScoreRewardIssue ();
	}

	private void SetTitle(string _stageName)
	{
		_objectTitle.SendMessage("SetText", string.Format("{0} {1}", LocalTextData.GetLocalText(3124), _stageName));
	}

	/// <summary>
	/// Shows the marker when any score tier has been reached but not yet claimed. For example, with
	/// tiers 100/200/300, score 250 and 1 claim, tier 2 qualifies because 250 ≥ 200 and 1 &lt; 2.
	/// With 2 claims, nothing qualifies.
	/// </summary>
	private void CheckScoreRewardIssue()
	{
		if (_objectIssueIcon == null) {
			return;
		}

		// The marker is hidden first, so it stays off whenever data is missing.
		_objectIssueIcon.SetActive (false);

		if (_devilCastleInvenBasic == null || _devilCastleModeBasic == null) {
			return;
		}

		if (
			(_devilCastleInvenBasic._castleClearScore >= _devilCastleModeBasic._devilPoint1 && _devilCastleInvenBasic._getScoreRewardCount < 1 ) ||
			(_devilCastleInvenBasic._castleClearScore >= _devilCastleModeBasic._devilPoint2 && _devilCastleInvenBasic._getScoreRewardCount < 2 ) ||
		    (_devilCastleInvenBasic._castleClearScore >= _devilCastleModeBasic._devilPoint3 && _devilCastleInvenBasic._getScoreRewardCount < 3 )
		 ) {

			_objectIssueIcon.SetActive(true);
		}
	}
}

/// <summary>
/// Data for one reward row, passed through SendMessage to DevilCastleRewardInfoItem.SetData.
/// _isGetReward controls that row's received icon.
/// </summary>
public struct DevilCastleRewardData
{
	public bool _isGetReward;
	public int _conditionType;
	public int _conditionValue;
	public int _rewardRandomBoxCode;
	public DevilCastleConditionOrder _conditionOrder;

	public DevilCastleRewardData(bool _getReward, int _type, int _value, int _rewardCode, DevilCastleConditionOrder _order)
	{
		_isGetReward = _getReward;
		_conditionType = _type;
		_conditionValue = _value;
		_rewardRandomBoxCode = _rewardCode;
		_conditionOrder = _order;
	}
}
