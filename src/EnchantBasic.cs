using System.Collections.Generic;

/// <summary>
/// One rune enchant: its grade, the buff it gives, and the character types that can use it as
/// '*'-separated CharType numbers, for example "1*2".
/// </summary>
public class EnchantBasic
{
	public int _code;
	public int _grade;
	public int _buffCode;
	public string _usableCharType = string.Empty;

	public List<int> GetUsableList()
	{
		List<int> _list = new List<int>();
		string[] _split = _usableCharType.Split('*');
		for (int i = 0; i < _split.Length; i++)
		{
			int _value;
			if (int.TryParse(_split[i], out _value))
				_list.Add(_value);
		}
		return _list;
	}

	public bool IsUsableCharType(int _charType)
	{
		return GetUsableList().Contains(_charType);
	}
}
