/*
 * Sets the new-title icon sprite and label text from a title entry, and ignores a null entry.
 */
using UnityEngine;

public class DictionaryNewIcon : MonoBehaviour
{
	public GameObject	_NewCharicon;
	public GameObject	_NewCharlabel;

	void SetTitleCodeObject(NewTitleDictionaryBasic _newcharbasic)
	{
		if(_newcharbasic != null)
		{
			_NewCharicon.SendMessage("ChangeSpriteByPath", _newcharbasic._titleImagePath);
			_NewCharlabel.SendMessage("SetText", LocalTextData.GetLocalText(_newcharbasic._titleTextCode));
		}
	}
}
