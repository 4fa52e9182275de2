/*
 * One row of the top-ranking list. Awake creates a simple character icon under its anchor. The
 * list calls SetOwner once, then SetRank, SetData and SetFocus each time the row shows an entry.
 * SetData looks up the ranked player's info card by owner index and fills in the name, score, play
 * count, level and leader icon. Clicking the row asks the owner list to open that player's info.
 */
using UnityEngine;

public class WorldBossTopRankingGridItem : MonoBehaviour 
{
	public Transform _transformLeaderCharIcon;
	public GameObject _objectRank;
	public GameObject _objectLevel;
	public GameObject _objectUserName;
	public UILabel _labelFrameName;
	public GameObject _objectTotalPlayCount;
	public GameObject _objectScore;
	public GameObject _objectLabelSort;
	public GameObject _objectMyRanking;

	public Color _playerFrameNotColor;
    public Color _playerFrameNameColor;

	private GameObject _objectOwner;
	private GameObject _objectLeaderCharIcon;

	private WorldBossRankingData _worldBossRankingData;
	private GamePlayerInfoCardBasic _gamePlayerInfoCardBasic;

	public void OnClickUserInfo()
	{
		if(_objectOwner != null && _objectOwner.activeInHierarchy == true )
		{
			// Uses the entry from the last SetData call.
			_objectOwner.SendMessage("OpenUserInfo", _worldBossRankingData._ownerIndex);
		}

	}

	private void Awake()
	{
		_objectLeaderCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;
		
		Transform _leaderIconTrans = _objectLeaderCharIcon.transform;
		_leaderIconTrans.parent = _transformLeaderCharIcon;
		_leaderIconTrans.localPosition = Vector3.zero;
		_leaderIconTrans.localScale = Vector3.one;
		_leaderIconTrans.localRotation = Quaternion.identity;
	}

	private void SetOwner(GameObject _objectOwner)
	{
		this._objectOwner = _objectOwner;
	}

	private void SetData(WorldBossRankingData _rankingData)
	{	
		// A null entry leaves the previous row contents in place.
		if(_rankingData == null)
		{
			return;
		}

		_worldBossRankingData = _rankingData;
		// Card lookup by owner index; the list fetches these cards in batches and refreshes all
		// rows when a batch arrives.
		_gamePlayerInfoCardBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_worldBossRankingData._ownerIndex);

		SetLeaderCharIcon();

		_objectUserName.SendMessage("SetText", _gamePlayerInfoCardBasic.GetPlayerName());

		// The n0 format shows group separators and no decimals.
		_objectScore.SendMessage( "SetText", _worldBossRankingData._totalPoint.ToString("n0") );
		_objectTotalPlayCount.SendMessage("SetText", _worldBossRankingData._playTotalCount.ToString());
		_objectLevel.SendMessage("SetText", LocalTextData.GetLocalText(1121) + " " + _gamePlayerInfoCardBasic.GetPlayerLevel());
	
		_objectLabelSort.SendMessage("Sort");
	}

	private void SetRank(int _rank)
	{
		_objectRank.SendMessage("SetText", _rank.ToString());
	}
	
	private void SetFocus(bool _isMyRanking)
	{
		if( _isMyRanking )
		{
			_objectMyRanking.SendMessage( "ChangeSpriteByName" , "bg_boxlist2" );
		}
		else
		{
			_objectMyRanking.SendMessage( "ChangeSpriteByName" , "bg_boxlist" );
		}		
	}

	/// <summary>
	/// A frame code of 0 or an unknown code shows the fallback text in _playerFrameNotColor; a
	/// known code shows the resource name in _playerFrameNameColor.
	/// </summary>
	private void SetFrameName(int _frameCode)
	{
        this._labelFrameName.gameObject.SetActive(true);

        if(_frameCode != 0)
        {
			ResourcesBasic _basic = ResourcesData.GetResourcesBasicByCode( _frameCode );

            if( _basic != null )
			{
		        this._labelFrameName.text = _basic._nameNoneBB;  
		        this._labelFrameName.color = this._playerFrameNameColor;
			}
			else
			{
				Debug.Log("SetFrameName Null ReferenceException Code = " + _frameCode.ToString());
		        this._labelFrameName.text = LocalTextData.GetLocalText(1760);      
		        this._labelFrameName.color = this._playerFrameNotColor;
			}	
        }
        else
        {
            this._labelFrameName.text = LocalTextData.GetLocalText(1760);      
            this._labelFrameName.color = this._playerFrameNotColor;
        }
	}

	private void SetLeaderCharIcon()
	{
		// The costume code picks the icon image design, and _magicValue1 serves both as the icon
		// frame and as the frame code for the name label.
		SimpleBattleData _charSimple = _gamePlayerInfoCardBasic.GetLeaderCharData();
		CharBasic _basic = _charSimple.GetCharBasic();	

		// Without a character entry, the icon is hidden and the frame label keeps whatever it last
		// showed.
		if(_basic == null)
		{
			_objectLeaderCharIcon.SetActive( false );
			return;
		}

		_objectLeaderCharIcon.SetActive(true);
		
		_objectLeaderCharIcon.SendMessage("SetCharPath", _basic.GetCharDesignBasic(_charSimple._costumeCode)._uiIconImageName);
		_objectLeaderCharIcon.SendMessage("SetStar", _basic);
		_objectLeaderCharIcon.SendMessage("SetCharType", _basic._type);
		_objectLeaderCharIcon.SendMessage("SetFrame", _charSimple._magicValue1);
		_objectLeaderCharIcon.SendMessage("DisableLevel");

		SetFrameName(_charSimple._magicValue1);
	}
}
