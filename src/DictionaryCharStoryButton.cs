/*
 * Shows a character's story progress as a coloured "count/max" label and opens that character's
 * illustration window when clicked. SetButton takes max from one illustration (if the design has a
 * prefab) plus the sub-story count. It starts count at 1 and adds the active sub-stories, shows
 * the title label if one exists, and toggles the shadow, collider and new-story alert.
 */
using UnityEngine;

public class DictionaryCharStoryButton : MonoBehaviour
{
	public GameObject	_objectOwner;
	public GameObject	_objectIssue;
	public GameObject	_objectShadow;
	public GameObject	_objectProgress;
	public GameObject	_objectNewCharIcon;

	/// <summary>
	/// NGUI-style colour tags put in front of the numbers; "[-]" in the label closes the first
	/// colour.
	/// </summary>
	public string	_strEmptyColorBBCode	= "[C85050]";
	public string	_strProgressColorBBCode	= "[00B4FF]";
	public string	_strCompleteColorBBCode	= "[00FF00]";

	private CharBasic	_charBasic;

	public void	OnClickStory()
	{
		if (_charBasic != null)
			_objectOwner.SendMessage("OpenIllustrationWindow", _charBasic);
	}

	private	void	SetButton(CharDictionaryBasic _charDictionaryBasic)
	{
		_charBasic		= _charDictionaryBasic._charBasic;

		int				max		= 0;
		int				count	= 1;

		CharDesignBasic	designBasic	= _charBasic.GetCharDesignBasic(0);
		if (designBasic != null)
			max = designBasic.IsIllustrationPrefab ? 1 :0;

		_objectNewCharIcon.SetActive(false);

		CharSubStoryBasic charSubStoryBasic = SubStoryData.GetCharSubStoryBasic(_charBasic.GetUniqueCode());
		NewTitleDictionaryBasic _newTitleDictionaryBasic = null;
		if (charSubStoryBasic != null)
		{
			max += charSubStoryBasic.GetMySubStoryCount();
			count += charSubStoryBasic.GetActiveMySubStoryCount();
			_newTitleDictionaryBasic = CharDictionaryData.GetNewTitleDictionaryBasicByTitleCode(charSubStoryBasic._titleCode);
			if(_newTitleDictionaryBasic != null)
			{
				_objectNewCharIcon.SetActive(true);
				_objectNewCharIcon.SendMessage("SetTitleCodeObject", _newTitleDictionaryBasic);
			}
		}

		string	text = string.Empty;

		if (max != 0)
		{
			_objectShadow.SetActive(false);
			gameObject.SendMessage("SetColliderEnable", true);
			// Example: an illustration prefab and 3 sub-stories with 2 active give count 3 and max
			// 4, shown as 3 in the progress colour and 4 in the complete colour.
			text = string.Format("{0}{1}[-]/{2}{3}", _strProgressColorBBCode, count, _strCompleteColorBBCode, max);
		}
		else
		{
			// With nothing to view, the button is shaded and not clickable, and shows 0/0 in the
			// empty colour.
			_objectShadow.SetActive(true);
			gameObject.SendMessage("SetColliderEnable", false);
			text = string.Format("{0}{1}[-]/{2}{3}", _strEmptyColorBBCode, 0, _strEmptyColorBBCode, max);
		}

		_objectProgress.SendMessage("SetText", text);
		// The new-story check uses the character code divided by 10 in integer math.
		_objectIssue.SetActive(SubStoryData.IsNewSubStory(_charBasic._code / 10));
	}
}
