/*
 * Popup listing a stage's three score-tier rewards. SetData works out each tier's state from the
 * player's score and claim count, and turns on the reward button if any tier is ready.
 * OnClickReward then either sends a claim request or shows one of two messages. When a claim
 * completes, the popup reloads itself from the stored stage. It then sends "RefreshScoreInfo" to
 * the info window and "OnCompleteScoreReward" to the grid list. The window is registered with
 * BackButtonManager while it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class DevilCastleScoreRewardInfo : MonoBehaviour {

	public GameObject _objectTitle;
	public GameObject _objectRewardButton;
	public GameObject _objectRewardInfoWindow;
	public GameObject _objectGridItemList;

	public Transform _transformScoreIcon;
	public Transform[] _transformScoreRewardInfoItems;

	private GameObject _objectScoreIcon;
	
	/// <summary>
	/// True when at least one tier is ready to claim. SetData resets it to false at its start.
	/// </summary>
	private bool _isRewardButton = false;
	/// <summary>
	/// True when the record shows all three tiers claimed.
	/// </summary>
	private bool _isGetAllReward = false;

	private DevilCastleModeBasic _devilCastleModeBasic;
	private List<GameObject> _scoreRewardInfoItemList = new List<GameObject>();

	private void OnEnable()
	{
		BackButtonManager.OpenWindow (gameObject);
	}

	private void OnDisable()
	{
		BackButtonManager.CloseWindow (gameObject);
	}

	/// <summary>
	/// Does nothing until SetData has stored stage data. A claim request is sent only when a tier
	/// is ready. Otherwise the message shown depends on whether every reward has already been
	/// claimed.
	/// </summary>
	public void OnClickReward()
	{
		if (_devilCastleModeBasic == null) {
			return;
		}

		if (_isRewardButton) {

			WebServerModule.instance.Request (new DevilCastleScoreRewardRequest(_devilCastleModeBasic._index, OnCompleteScoreReward));
		} else {
			
			if (_isGetAllReward) {
				if (FindObjectManager.instance) {
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3141), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			
			else {				
				if (FindObjectManager.instance) {
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3142), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}				
			}

		}
	}

	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}

	private void OnCompleteScoreReward()
	{
		// The popup is refreshed first, so its record lookup sees the result of the claim before
		// the other windows are told.
		SetData (_devilCastleModeBasic);
		_objectRewardInfoWindow.SendMessage ("RefreshScoreInfo");
		_objectGridItemList.SendMessage ("OnCompleteScoreReward");
	}

	private void SetData(DevilCastleModeBasic _basic)
	{
		_isRewardButton = false;

		// A null argument returns here after clearing the flag. The stored stage and the button
		// state are left unchanged.
		if (_basic == null) {
			return;
		}

		_devilCastleModeBasic = _basic;

		_objectTitle.SendMessage("SetText", string.Format("{0} {1} {2}", LocalTextData.GetLocalText(3124), _devilCastleModeBasic._stageName, LocalTextData.GetLocalText(3129)));

		CreateScoreIcon ();
		CreateRewardIcon ();

		DevilCastleInvenBasic _invenBasic = DevilCastleManager.GetCastleInvenBasic (_devilCastleModeBasic._index);

		if (_invenBasic != null) {

			_objectScoreIcon.SendMessage("SetScore", _invenBasic._castleClearScore);
			_objectScoreIcon.SendMessage("SetIcon", _invenBasic._getScoreRewardCount);
		}
		else {
			_objectScoreIcon.SendMessage("SetScore", GameUtil.ParseInt(0));
			_objectScoreIcon.SendMessage("SetIcon", GameUtil.ParseInt(0));
		}

		// With no record, every tier is treated as NORMAL and the button stays off.
		DevilCastleScoreRewardState _scoreRewardState = (_invenBasic == null) ? DevilCastleScoreRewardState.DCSRS_NORMAL : GetRewardState (0, _invenBasic._castleClearScore, _invenBasic._getScoreRewardCount);

		if (!_isRewardButton && _scoreRewardState == DevilCastleScoreRewardState.DCSRS_GET_READY) {
			_isRewardButton = true;
		}

		// Rows 0 to 2 are used directly, so at least three row anchors must exist.
		_scoreRewardInfoItemList [0].SendMessage ("SetData", 
		                                          new DevilCastleScoreRewardData (_devilCastleModeBasic._devilPoint1,
		                                          								_devilCastleModeBasic._devilPointRewardType1,
		                                                                        _devilCastleModeBasic._devilPointRewardCode1,
		                                                                        _devilCastleModeBasic._devilPointRewardCount1,
		                                          								_scoreRewardState));

		_scoreRewardState = (_invenBasic == null) ? DevilCastleScoreRewardState.DCSRS_NORMAL : GetRewardState (1, _invenBasic._castleClearScore, _invenBasic._getScoreRewardCount);

		if (!_isRewardButton && _scoreRewardState == DevilCastleScoreRewardState.DCSRS_GET_READY) {
			_isRewardButton = true;
		}

		_scoreRewardInfoItemList [1].SendMessage ("SetData", 
		                                          new DevilCastleScoreRewardData (_devilCastleModeBasic._devilPoint2,
		                                          								_devilCastleModeBasic._devilPointRewardType2,
		                                                                        _devilCastleModeBasic._devilPointRewardCode2,
		                                                                        _devilCastleModeBasic._devilPointRewardCount2,
		                                          								_scoreRewardState));

		_scoreRewardState = (_invenBasic == null) ? DevilCastleScoreRewardState.DCSRS_NORMAL : GetRewardState (2, _invenBasic._castleClearScore, _invenBasic._getScoreRewardCount);

		if (!_isRewardButton && _scoreRewardState == DevilCastleScoreRewardState.DCSRS_GET_READY) {
			_isRewardButton = true;
		}

		_scoreRewardInfoItemList [2].SendMessage ("SetData", 
		                                          new DevilCastleScoreRewardData (_devilCastleModeBasic._devilPoint3,
		                                          								  _devilCastleModeBasic._devilPointRewardType3,
		                                                                          _devilCastleModeBasic._devilPointRewardCode3,
		                                                                          _devilCastleModeBasic._devilPointRewardCount3,
		                                          								  _scoreRewardState));


		// With no record this stays false, which selects the second message in OnClickReward.
		_isGetAllReward = (_invenBasic != null) && _invenBasic._getScoreRewardCount >= 3;

		_objectRewardButton.SendMessage ("SetButtonEnable", _isRewardButton);
		// The button's collider is always turned on; SetButtonEnable carries the ready state.
		_objectRewardButton.SendMessage ("SetColliderEnable", true);
	}

	/// <summary>
	/// For example, with tiers 100/200/300, score 250 and 1 claim: tier 0 is ALREADY_GET (250 ≥ 100
	/// and 1 &gt; 0), tier 1 is GET_READY (250 ≥ 200 and 1 &gt; 1 is false), and tier 2 is NORMAL
	/// (250 &lt; 300). Any index other than 0 to 2 keeps a goal of 0.
	/// </summary>
	private DevilCastleScoreRewardState GetRewardState(int _itemIndex, int _clearScore, int _getRewardCount)
	{
		int	_goalScore = 0;

		if (_itemIndex == 0) {
			_goalScore = _devilCastleModeBasic._devilPoint1;
		}
		else
		if (_itemIndex == 1) {
			_goalScore = _devilCastleModeBasic._devilPoint2;
		}
		else
		if (_itemIndex == 2) {
			_goalScore = _devilCastleModeBasic._devilPoint3;
		}

		return (_clearScore >= _goalScore) ? ((_getRewardCount > _itemIndex) ? DevilCastleScoreRewardState.DCSRS_ALREADY_GET : DevilCastleScoreRewardState.DCSRS_GET_READY) : DevilCastleScoreRewardState.DCSRS_NORMAL;
	}

	private void OnClose()
	{
		OnClickClose();
	}

	/// <summary>
	/// The icon is created once and its collider is turned off, so it only displays.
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

	/// <summary>
	/// Creates one row per anchor, and only while the list is empty.
	/// </summary>
	private void CreateRewardIcon()
	{
		if (_scoreRewardInfoItemList.Count == 0) {
			if(_transformScoreRewardInfoItems == null)
			{
				return;
			}
			
			for(int i = 0, iMax = _transformScoreRewardInfoItems.Length; i < iMax; i++)
			{
				GameObject _objectItem = Instantiate(Resources.Load("Prefabs/DevilCastle/DevilCastleScoreRewardInfoItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
				
				_objectItem.transform.parent = _transformScoreRewardInfoItems[i];
				_objectItem.transform.localScale = Vector3.one;
				_objectItem.transform.localPosition = Vector3.zero;
				
				_scoreRewardInfoItemList.Add(_objectItem);
			}
		}
	}
}

/// <summary>
/// Data for one score tier row, passed through SendMessage to
/// DevilCastleScoreRewardInfoItem.SetData.
/// </summary>
public struct DevilCastleScoreRewardData
{
	public int _goalScore;
	public int _type;
	public int _code;
	public int _count;
	public DevilCastleScoreRewardState _state;

	public DevilCastleScoreRewardData(int _goalScore, int _type, int _code, int _count, DevilCastleScoreRewardState _state)
	{
		this._goalScore = _goalScore;
		this._type = _type;
		this._code = _code;
		this._count = _count;
		this._state = _state;
	}
}
