/*
 * Draws one floor row of the castle list. SetData takes a stage number and switches between an
 * empty row and a filled row. For a filled row it picks one reward icon, sets the floor text and
 * the boss and active markers, and fills the friend icons. The owning list is stored through
 * SetOwnerObject, and each click handler forwards _curStage to that owner by SendMessage. The item
 * reward icon is instantiated once in Awake, while the score icon is created on first need and
 * then reused.
 */
using UnityEngine;

public class DevilCastleGridItem : MonoBehaviour
{
	public GameObject _objectEmpty;
	public GameObject _objectTop;
	public GameObject _objectGrid;
	public GameObject _objectFloor;
	public GameObject _objectBoss;
	public GameObject _objectActive;
	public GameObject _objectIssueIcon;
	public GameObject _objectFriendCharIcon;
	public GameObject[] _objectFriendsIcon;
	public Transform _transformRewardIcon;
	public Transform _transformScoreIcon;

	/// <summary>
	/// Both icons are children of the anchor transforms below; at most one of them is shown at a
	/// time.
	/// </summary>
	private GameObject _objectItemIcon = null;
	private GameObject _objectScoreRewardIcon = null;

	/// <summary>
	/// 스테이지 기준값
	/// </summary>
	private const int BOSS_STAGE_UNIT = 5;

	// Item Owner
	private GameObject _objectItemList = null;

	/// <summary>
	/// Stage last passed to SetData; the click handlers and SetFriendList read it afterwards.
	/// </summary>
	private int _curStage = 0;
	
	// Methods
	private void Awake()
	{
		// Without a reward anchor the item icon stays null, so SetRewardIcon only hides the score
		// icon.
		if(_transformRewardIcon != null)
		{
			_objectItemIcon = Instantiate((GameObject)Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			// Parenting first and then resetting local scale and position keeps the icon at the
			// anchor's origin, at the anchor's scale.
			_objectItemIcon.transform.parent = _transformRewardIcon;
			_objectItemIcon.transform.localScale = Vector3.one;
			_objectItemIcon.transform.localPosition = Vector3.zero;
		}
	}

	public void OnClickFriendList()
	{
		// Before SetOwnerObject has run, clicks do nothing.
		if(_objectItemList != null)
		{
			_objectItemList.SendMessage("OnFriendList", _curStage);
		}
	}

	public void OnClickMoveShortCut()
	{
		if(_objectItemList != null)
		{
			GameUtil.Log("OnClickMoveShortCut Stage" + _curStage);
			_objectItemList.SendMessage("MoveByIndex", _curStage);
		}
	}

	/// <summary>
	/// Receives the object that click messages are sent to; the list sends this right after
	/// SetData.
	/// </summary>
	private void SetOwnerObject(GameObject _ownerObject)
	{
		_objectItemList = _ownerObject;
	}

	/// <summary>
	/// Example: if the last stage is 50, stage 51 shows only the empty object, and stage 50 shows
	/// the top marker together with the grid.
	/// </summary>
	private void SetData(int _stage)
	{
		_curStage = _stage;

		if(_stage > DevilCastleData.GetLastStageNum())
		{
			_objectEmpty.SetActive(true);
			_objectTop.SetActive(false);
			_objectGrid.SetActive(false);
			return;
		}

		_objectEmpty.SetActive(false);
		_objectTop.SetActive(_stage == DevilCastleData.GetLastStageNum());
		_objectGrid.SetActive(true);

		// Base Data
		var devilCastleModeBasic = DevilCastleData.GetDevilCastleModeBasicByIndex(_stage);

		// Returning here leaves the floor text, markers and friend icons as this object last
		// showed them.
		if(devilCastleModeBasic == null)
		{
			return;
		}

		var castleInvenBasic = DevilCastleManager.GetCastleInvenBasic(_stage);

		// A stage with no inventory entry hides the issue icon and shows the plain win box.
		if(castleInvenBasic == null)
		{
			_objectIssueIcon.SetActive(false);
			SetRewardIcon(devilCastleModeBasic._winRandomBoxCode);
		}
		else
		{
			// Terms are checked in order 1, 2, 3, and the box of the first uncleared one is shown;
			// once all three are cleared, the score reward icon replaces it.
			if(castleInvenBasic._clearSpecialTerms1 == false)
			{
				SetRewardIcon(devilCastleModeBasic._specialTermsRandomBoxCode1);
			}
			else if(castleInvenBasic._clearSpecialTerms2 == false)
			{
				SetRewardIcon(devilCastleModeBasic._specialTermsRandomBoxCode2);
			}
			else if(castleInvenBasic._clearSpecialTerms3 == false)
			{
				SetRewardIcon(devilCastleModeBasic._specialTermsRandomBoxCode3);
			}
			else
			{
				SetScoreRewardIcon(castleInvenBasic._getScoreRewardCount, castleInvenBasic._castleClearScore);
			}

			// The issue icon follows CheckPointReward, evaluated with the rewards already taken
			// and the best score.
			_objectIssueIcon.SetActive(devilCastleModeBasic.CheckPointReward(castleInvenBasic._getScoreRewardCount, castleInvenBasic._castleClearScore));
		}

		// Name Set
		_objectFloor.SendMessage("SetText", _stage.ToString());
		// Every fifth stage is a boss floor: 5, 10, 15 and so on.
		_objectBoss.SetActive(_stage % BOSS_STAGE_UNIT == 0);
		// A stage is active up to one past the cleared stage: with stage 7 cleared, stages 1
		// through 8 are active.
		_objectActive.SetActive(UserDataManager.UserData.DevilCastleClearStage + 1 >= _stage);

		// Friend Set
		SetFriendList();
	}

	/// <summary>
	/// Hides the score icon first so that only one reward icon is visible. A code with no box data
	/// hides the item icon.
	/// </summary>
	private void SetRewardIcon(int _randomBoxCode)
	{
		if(_objectScoreRewardIcon != null)
		{
			_objectScoreRewardIcon.SetActive(false);
		}
		
		if(_objectItemIcon != null)
		{
			var randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_randomBoxCode);
			
			if(randomBoxBasic == null)
			{
				_objectItemIcon.SetActive(false);
				return;
			}
			
			_objectItemIcon.SetActive(true);
            _objectItemIcon.SendMessage("SetRandomBoxBasic", randomBoxBasic);
            // The collider is turned off so the icon in the row does not take clicks.
            _objectItemIcon.SendMessage("OnColliderEnabled", false);

        }
	}

	/// <summary>
	/// Swaps to the score icon and passes it the reward count, the score and a disabled collider.
	/// </summary>
	private void SetScoreRewardIcon(int _getRewardCount, int _score)
	{
		_objectItemIcon.SetActive(false);
		CreateScoreIcon();
		_objectScoreRewardIcon.SetActive(true);
		_objectScoreRewardIcon.SendMessage("SetIcon", _getRewardCount);
		_objectScoreRewardIcon.SendMessage("SetScore", _score);
		_objectScoreRewardIcon.SendMessage("SetColliderEnable", false);
	}

	private void SetFriendList()
	{
		// Friends are looked up with the stage minus one, so stage 1 queries 0.
		var friendList = FriendManager.GetFriendListByDevilCastleStage(_curStage - 1);
		var friendCount = friendList.Count;

		if(friendCount > 0)
		{
			// A null first entry is handled like an empty list.
			if(friendList[0] == null)
			{
				DisableFriendIcon();
				return;
			}

			SetLeaderCharIcon(friendList[0]);

			// Icon i is shown only when there are more than i friends: with 2 friends and 4 icons,
			// only the first two are on.
			for(int i=0, max=_objectFriendsIcon.Length; i<max; ++i)
			{
				_objectFriendsIcon[i].SetActive(friendCount > i);
			}
		}
		else
		{
			DisableFriendIcon();
		}
	}

	private void DisableFriendIcon()
	{
		_objectFriendCharIcon.SetActive(false);

		for(int i=0, max=_objectFriendsIcon.Length; i<max; ++i)
		{
			_objectFriendsIcon[i].SetActive(false);
		}
	}

	private void SetLeaderCharIcon(GamePlayerInfoCardBasic _gamePlayerInfoBasic)
	{
		// The sprite comes from the leader's costume design icon name. Missing character data
		// hides the icon and logs the code.
		var leaderChar = _gamePlayerInfoBasic.GetLeaderCharData();
		var charBasic = leaderChar.GetCharBasic();

		if(charBasic != null)
		{
			_objectFriendCharIcon.SetActive(true);
			_objectFriendCharIcon.SendMessage("ChangeSpriteByPath", charBasic.GetCharDesignBasic(leaderChar._costumeCode)._uiIconImageName);
		}
		else
		{
			_objectFriendCharIcon.SetActive(false);
			GameUtil.Log("_charBasic is null : Code : " + _gamePlayerInfoBasic.GetLeaderCharData()._code);
		}
	}

	/// <summary>
	/// Created at most once, and only when the score anchor exists.
	/// </summary>
	private void CreateScoreIcon()
	{
		if(_objectScoreRewardIcon == null)
		{
			if(_transformScoreIcon == null)
			{
				return;
			}

			_objectScoreRewardIcon = Instantiate((GameObject)Resources.Load("Prefabs/DevilCastle/DevilCastleScoreIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			_objectScoreRewardIcon.transform.parent = _transformScoreIcon;
			_objectScoreRewardIcon.transform.localScale = Vector3.one;
			_objectScoreRewardIcon.transform.localPosition = Vector3.zero;
			// This row is registered as the icon's event target.
			_objectScoreRewardIcon.SendMessage("SetEventTrigger", this.gameObject);
		}
	}

	private void OnSelectTrigger(uint _index)
	{
		if(FindObjectManager.instance != null)
		{
			// Opens the common viewer for the given index with a count of 1, naming
			// OnCompleteClose as the close callback.
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(ViewerFindType.COMMON, (int)_index, 1, 0, 0, null, null, "OnCompleteClose", false));
		}
	}

	private void OnClickScoreIcon()
	{
		// Forwards only while the owner is active in the hierarchy.
		if(_objectItemList != null && _objectItemList.activeInHierarchy == true)
		{
			_objectItemList.SendMessage("ShowScoreRewardWindow", _curStage);
		}
	}
}
