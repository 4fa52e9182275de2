/*
 * Pooled row that shows one post through one of three child variants and relays row actions back
 * to the grid. SetBoardItem hides every variant, picks one by the post's magic value and author,
 * and hands it the post plus a relative age string. Deleting goes through a yes/no box and a
 * delete request, and ends with UpdatePostsList on the grid object set through SetEventTrigger.
 */
using UnityEngine;

public class GuildBoardGridItem : MonoBehaviour
{
	public GameObject[] _objectChatItem;
	private GuildPostsBasic _basic = null;
	private GameObject _objectEventTrigger = null;

	void DisableItem()
	{
		for (int i = 0, count = _objectChatItem.Length; i < count; ++i)
		{
			if (_objectChatItem[i] != null)
			{
				_objectChatItem[i].SetActive(false);
			}
		}
	}

	private void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	private void SetBoardItem(GuildPostsBasic _boardBasic)
	{
		_basic = _boardBasic;

		DisableItem();

        if (_basic == null)
            return;

        GameObject _component = null;
		// 매직번호가 있으면 공지글
		if(_basic.GetMagicValue() == 1)
		{
			// Index 0 is used for magic value 1, index 1 for the local user's own posts, and index
			// 2 for every other post.
			_component = _objectChatItem[0];
		}
		else if(_basic.GetUserIndex() == UserDataManager.UserData.GetUserIndex())
		{
			//내가 작성한글
			_component = _objectChatItem[1];
		}
		else
		{
			//다른유저가 작성한글
			_component = _objectChatItem[2];
		}

		if (_component == null)
			return;

		_component.SetActive(true);
		_component.SendMessage("SetBoardItem", _basic);
		_component.SendMessage("SetWriteSec", GetWriteSec());
    }

    /// <summary>
    /// This row's GameObject is passed as the target of the message box.
    /// </summary>
    public void OnClickButton()
	{
		// 매직번호가 있으면 공지글
		if(_basic.GetMagicValue() == 1)
			return;

		if (FindObjectManager.instance)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2180), gameObject, MsgBoxType.MSG_YESNO, 0, 2184, 1693));
	}

	private void OnMsgOk()
	{
		WebServerModule.instance.Request(new GuildBoardDeleteRequest(_basic, OnCompelteDelete));
	}

	private void OnMsgX()
	{
	}

	private void OnCompelteDelete()
	{
		// Sends 0 when no post is held, which makes the grid rebuild and reposition instead of
		// removing a post.
		uint _index = 0;
		if (_basic != null)
			_index = _basic.GetPostsIndex();

		_objectEventTrigger.SendMessage("UpdatePostsList", _index);
	}

	/// <summary>
	/// Clamps negative ages to 0 and uses the largest unit whose threshold is strictly passed,
	/// truncating the count. Example: 7200 gives 2 hours, and exactly 86400 stays 24 hours; 60 or
	/// less uses the fixed text.
	/// </summary>
	private string GetWriteSec()
	{
		int _writeSec = Mathf.Max(0, (int)_basic.GetWriteSec());
		string _writrSecText = string.Empty;

		if (_writeSec > 60 * 60 * 24)
		{
			_writrSecText = string.Format("{0}{1}", _writeSec / (60 * 60 * 24), LocalTextData.GetLocalText(2012));	// 시간 일
		}
		else if (_writeSec > 60 * 60)
		{
			_writrSecText = string.Format("{0}{1}", _writeSec / (60 * 60), LocalTextData.GetLocalText(2011));			// 시간 시
		}
		else if (_writeSec > 60)
		{
			_writrSecText = string.Format("{0}{1}", _writeSec / 60, LocalTextData.GetLocalText(2010));					// 시간 분
		}
		else
		{
			_writrSecText = LocalTextData.GetLocalText(1556);															// 방금
		}

		return _writrSecText;
	}

	private void OnSelectTrigger(uint _index)
	{
		_objectEventTrigger.SendMessage("OnSelectTrigger", _index);
	}

	public void OnClickNickName()
	{
		if (_basic == null)
			return;

		// User index 0 means there is no user to show.
		if (_basic.GetUserIndex() == 0)
			return;

		_objectEventTrigger.SendMessage("OnSelectTrigger", _basic.GetUserIndex());
	}
}
