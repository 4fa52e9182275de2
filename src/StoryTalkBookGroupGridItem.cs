/*
 * Displays one chapter entry in the group list. The list sends SetEventTrigger once, then
 * SetGroupBasic and OnSelectData each time the row is reused. SetGroupBasic resets the row, writes
 * "index.chapter name", and OnOffClip shows the clip marker when the season's saved clip string
 * names this chapter. OnSelectData switches the label gradient and background sprite between
 * normal and selected, and a click reports the row's chapter back to the list.
 */
using UnityEngine;




//=========================================================================================
// 스토리 이북 그룹 아이템입니다.
//=========================================================================================
public class StoryTalkBookGroupGridItem : MonoBehaviour
{
	public GameObject _objectClip = null;

	public UILabel _labelGroupTitle = null;
	public UISprite _spriteBack = null;

	public Color _normalTop;
	public Color _normalBot;
	public Color _selectTop;
	public Color _selectBot;


	GameObject _objectEventTrigger = null;
	StroyTalkBookUIInfo _data = null;

	/// <summary>
	/// Background sprite names for the normal and the selected state.
	/// </summary>
	string _buttonNormal = "bg_textbar";
	string _buttonSelect = "bg_textbar3";


	//-----------------------------------------------------------------------------------------
	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}


	//-----------------------------------------------------------------------------------------
	void Init()
	{
		_data = null;

		_spriteBack.spriteName = _buttonNormal;
		_labelGroupTitle.text = string.Empty;
	}
	

	//-----------------------------------------------------------------------------------------
	void SetGroupBasic(StroyTalkBookUIInfo _info)
	{
		Init();

		if (_info == null)
		{
			return;
		}

		_data = _info;

		// Index 3 gives "3." followed by the chapter name.
		_labelGroupTitle.text = string.Format("{0}.{1}", _data._index, _data._chapterName);

		OnOffClip();
	}
	
	
	//-----------------------------------------------------------------------------------------
	void OnOffClip()
	{
		// Seasons 0 and 1 each read their own stored clip string and load it once if the cached
		// value is empty. With no stored string, the clip is hidden.
		string _findData = string.Empty;

		//저장된 값 찾기
		if (_data._season == 0)
		{
			//변수가 없으면 가져오기
			if (string.IsNullOrEmpty(UserDataManager.UserData.GetStoryTalkBookSeason1Clip()))
			{
				UserDataManager.UserData.LoadStoryTalkBookSeason1Clip();
			}

			_findData = UserDataManager.UserData.GetStoryTalkBookSeason1Clip();

			if (string.IsNullOrEmpty(_findData))
			{
				_objectClip.SetActive(false);
				return;
			}
		}
		
		if (_data._season == 1)
		{
			//변수가 없으면 가져오기
			if (string.IsNullOrEmpty(UserDataManager.UserData.GetStoryTalkBookSeason2Clip()))
			{
				UserDataManager.UserData.LoadStoryTalkBookSeason2Clip();
			}
			
			_findData = UserDataManager.UserData.GetStoryTalkBookSeason2Clip();
			
			if (string.IsNullOrEmpty(_findData))
			{
				_objectClip.SetActive(false);
				return;
			}
		}
		
		//값이 있다면 체크
		string[] _splitData = _findData.Split(new char[]{'*'});
		int _season = 0;
		int _index = 0;
		
		// A part that fails to parse leaves the value at 0.
		int.TryParse(_splitData[0], out _season);
		int.TryParse(_splitData[1], out _index);
		
		if ((_data._season == _season) && (_data._index == _index))
		{
			_objectClip.SetActive(true);
		}
		else
		{
			_objectClip.SetActive(false);
		}
	}

	
	//-----------------------------------------------------------------------------------------
	void OnSelectData(StroyTalkBookUIInfo _stroyTalkBookUIInfo)
	{
		if(_stroyTalkBookUIInfo == null)
		{
			GameUtil.Log("OnSelectGroupIndex _chapterBasic == null");
			return;
		}
		
		//다를 때
		if ((_data._season != _stroyTalkBookUIInfo._season) || (_data._index != _stroyTalkBookUIInfo._index))
		{
			_labelGroupTitle.gradientTop = _normalTop;
			_labelGroupTitle.gradientBottom = _normalBot;
			_spriteBack.spriteName = _buttonNormal;

		}
		else   //같을 때
		{
			_labelGroupTitle.gradientTop = _selectTop;
			_labelGroupTitle.gradientBottom = _selectBot;
			_spriteBack.spriteName = _buttonSelect;
		}
	}


	//-----------------------------------------------------------------------------------------
	#region +++++ click event ....

	public void OnClickGroup()
	{
		//부모 윈도우에 전달
		_objectEventTrigger.SendMessage("SelectGroupItem", _data);
	}

	#endregion +++++
}
