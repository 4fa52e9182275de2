/*
 * Drives a ranking window for four ranking modes by switching child objects on and off and passing
 * mode, season and text to them through SendMessage. OpenTopRankingWindow stores the mode, selects
 * the mode's top season number, hides every child and then rebuilds the help text, tutorial button
 * and grids, all of which read the stored mode. SelectSeason later changes the season shown in the
 * ranking grid. SetHelpText picks its wording by comparing the selected season with the top one.
 */
using UnityEngine;

public class TopRankingWindow : MonoBehaviour
{
	#region [Property]
	public GameObject _objectTop1stButton;
	public GameObject _objectTutorialButton;
	public GameObject _objectHelpText;
	public GameObject _objectSeasonGrid;
	public GameObject _objectRankingGrid;
	public GameObject _objectEmptyRanking;
	#endregion

	#region [Variable]
	private int						_selectSeason								= 0;
	private TopRankingModeType		_type										= TopRankingModeType.MAX;
	#endregion

	#region [Protected Method]
	private void OnDisable()
	{
		// When LoadingManager.IsNotChangeLevel() is false, the children keep whatever state they
		// had when the window was disabled.
		if(LoadingManager.IsNotChangeLevel() == false)
			return;
	
		_objectTop1stButton.SetActive(false);
		_objectTutorialButton.SetActive(false);
		_objectHelpText.SetActive(false);
		_objectSeasonGrid.SetActive(false);
		_objectRankingGrid.SetActive(false);
	}
	#endregion

	#region [Private Method]
	private void OpenTopRankingWindow(TopRankingModeType _type)
	{
		//현재시즌찾기
		this._type											= _type;
		// The top season number is taken as the selected season, so right after opening
		// SetHelpText finds the two equal and takes its current-season branch.
		_selectSeason										= ModeTopRankingManager.SeasonListTopNumber(this._type);

		//disable
		_objectTop1stButton.SetActive(false);
		_objectTutorialButton.SetActive(false);
		_objectHelpText.SetActive(false);
		_objectSeasonGrid.SetActive(false);
		_objectRankingGrid.SetActive(false);
		_objectEmptyRanking.SetActive(false);

		//줄바꿈 오류 방지
		_objectRankingGrid.SetActive(false);

		//리셋
		SetHelpText();
		SetTutorialCodeByModeType();
		SetModeType();
	}

	private void SetModeType()
	{
		//랭킹 상위3위 자랑하기 버튼
		_objectTop1stButton.SetActive(true);
		_objectTop1stButton.SendMessage("SetTop1stButton", _type);

		//시즌 리스트 설정
		_objectSeasonGrid.SetActive(true);
		_objectSeasonGrid.SendMessage("OnInitGrid", _type);

		//랭킹리스트 설정
		_objectRankingGrid.SetActive(true);
		_objectRankingGrid.SendMessage("OnInitGrid", _type);
	}

	/// <summary>
	/// Only the ranking grid and help text are refreshed here; the season grid and tutorial button
	/// keep their state.
	/// </summary>
	private void SelectSeason(int _season)
	{
		//시즌변경
		_selectSeason									= _season;

		//랭킹리스트
		_objectRankingGrid.SetActive(true);
		_objectRankingGrid.SendMessage("SelectSeason", _selectSeason);

		//안내문구
		SetHelpText();
	}

	private void SetHelpText()
	{
		_objectHelpText.SetActive(true);

		// Any other season takes the second switch. For example, a top season of 12 with season 11
		// selected shows the past-season texts.
		if(_selectSeason == ModeTopRankingManager.SeasonListTopNumber(_type))
		{
			switch(_type)
			{
				case TopRankingModeType.TRMT_RANK_DUEL		: _objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(1655));		break;
				case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL	: _objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(2867));		break;
				case TopRankingModeType.TRMT_RANK_GUILD_WAR	: _objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(1972));		break;
				case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT :
				{
					// For the arena tournament, the current-season text depends on the open state;
					// a state not listed leaves the label's previous text.
					var _openState							= ArenaTournamentManager.GetOpenState();

					switch(_openState)
					{
						case ArenaTournamentOpenState.ATOS_CLOSE				: _objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(1847));		break;
						case ArenaTournamentOpenState.ATOS_OPEN_WEEK			: _objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(1976));		break;
						case ArenaTournamentOpenState.ATOS_ENTRY_WEEK			: _objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(1975));		break;
					}
				}
				break;
			}
		}
		else
		{
			// A mode outside these four cases, such as MAX, leaves the help label active with its
			// old text.
			switch(_type)
			{
				case TopRankingModeType.TRMT_RANK_DUEL			:
				{
					_objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(1967));		
				}
				break;
				case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL		:
				{
					_objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(1971));		
				}
				break;
				case TopRankingModeType.TRMT_RANK_GUILD_WAR		:
				{
					_objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(1973));		
				}
				break;

				case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT	:
				{
					_objectHelpText.SendMessage("SetText", LocalTextData.GetLocalText(1978));
				}
				break;
			}
		}
	}

	private void SetTutorialCodeByModeType()
	{
		// Zero means no tutorial. Unlisted modes keep zero, so the button stays hidden from the
		// reset in OpenTopRankingWindow.
		var _code										= 0;

		switch(_type)
		{
			case TopRankingModeType.TRMT_RANK_DUEL			: _code				= 82;		break;
			case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL	: 
			{
				_code				= 83;		
			}
			break;
			case TopRankingModeType.TRMT_RANK_GUILD_WAR		: _code				= 84;		break;
			case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT	: _code				= 85;		break;
		}
	
		if(_code != 0)
		{
			_objectTutorialButton.SetActive(true);
			_objectTutorialButton.SendMessage("SetTutorialNumber", _code);
		}
	}

	/// <summary>
	/// Shows the empty notice and hides the grid when true, and the reverse when false, so only one
	/// of the two is visible afterwards.
	/// </summary>
	private void SetEmptyRankingList(bool _isEnable)
	{
		//정보표시
		_objectEmptyRanking.SetActive(_isEnable);

		//문구설정
		if(_isEnable == true)
			_objectEmptyRanking.SendMessage("SetText", LocalTextData.GetLocalText(495));

		//랭킹 리스트 비활성화
		_objectRankingGrid.SetActive(!_isEnable);
	}
	#endregion
}
