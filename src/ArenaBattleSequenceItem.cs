/*
 * Holds one slot in the placement-order row. SetData picks a background by value and shows the
 * number only when it is positive. SetFocus toggles the highlight.
 */
using UnityEngine;

public class ArenaBattleSequenceItem : MonoBehaviour 
{
	public GameObject _objectSequenceText;
	public GameObject _objectSequenceBackground;
	public GameObject _objectFocus;

	public string _firstSequence;
	public string _normalSequence;
	public string _disableSequence;

	private void Awake()
	{
		// The slot starts blank, with the normal background and no highlight.
		SetData(-1);
		SetFocus(false);
	}

	private void SetData(int _sequence)
	{
		string path = string.Empty;

		// 0 selects the disabled background and 1 the first one. -1 and any value above 1 use the
		// normal one.
		if (_sequence == 0)
		{
			path = _disableSequence;
		}
		else if (_sequence == 1)
		{
			path = _firstSequence;
		}
		else
		{
			path = _normalSequence;
		}

		_objectSequenceText.SetActive(false);
		if (_sequence > 0)
		{
			_objectSequenceText.SetActive(true);
			_objectSequenceText.SendMessage("SetText", _sequence.ToString());
		}

		_objectSequenceBackground.SendMessage("ChangeSpriteByPath", path);
	}

	private void SetFocus(bool _isFocus)
	{
		_objectFocus.SetActive(_isFocus);
	}
}
