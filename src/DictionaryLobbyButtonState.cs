/*
 * On wake, hides every title object, then shows only the first one in _type order whose type
 * returns a title with a nonzero title code. Both loops run over _type.Length, so _objectTitle
 * must have at least that many entries, matched by index.
 */
using UnityEngine;

public class DictionaryLobbyButtonState : MonoBehaviour
{
	public	GameObject[]					_objectTitle;
	public	DictionaryLobbyButtonType[]		_type;

	private	void	Awake()
	{
		for (int i = 0, max = _type.Length; i < max; ++i)
		{
			_objectTitle[i].SetActive(false);
		}

		for (int i = 0, max = _type.Length; i < max; ++i)
		{
			NewTitleDictionaryBasic titleDic = GetTitleDic(_type[i]);
			if (titleDic != null && titleDic._titleCode != 0)
			{
				_objectTitle[i].SetActive(true);
				_objectTitle[i].SendMessage("SetTitleCodeObject", titleDic);
				break;
			}
		}
	}

	/// <summary>
	/// Types other than character and soul item return null and never show a title.
	/// </summary>
	private	NewTitleDictionaryBasic	GetTitleDic(DictionaryLobbyButtonType _type)
	{
		switch (_type)
		{
		case DictionaryLobbyButtonType.DLBT_CHAR:
			return CharDictionaryData.GetLobbyDictinaryButton();
		case DictionaryLobbyButtonType.DLBT_SOULITEM:
			return SoulItemDictionaryData.GetLobbyDictinaryButton();
		default:
			return null;
		}
	}
}
