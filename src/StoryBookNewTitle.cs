/*
 * Fills a title badge with an icon sprite and a localized name. A null title leaves both objects
 * in their current state.
 */
using UnityEngine;

public class StoryBookNewTitle : MonoBehaviour
{
	public GameObject _NewTitleicon;
	public GameObject _NewTitlelabel;

	private void SetTitleCodeObject(NewTitleDictionaryBasic _newTitlebasic)
	{
		if (_newTitlebasic != null)
		{
			_NewTitleicon.SetActive(true);
			_NewTitleicon.SendMessage("ChangeSpriteByPath", _newTitlebasic._titleImagePath);

			_NewTitlelabel.SetActive(true);
			_NewTitlelabel.SendMessage("SetText", LocalTextData.GetLocalText(_newTitlebasic._titleTextCode));
		}
	}
}
