// Stands in for the JSONObject plug-in (a small JSON reader and writer) that the game's scripts use
// for server replies, request bodies and UDP messages: written from its callers in src.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// One JSON value: an object (keys and list side by side), an array (list), a string, a number,
/// a bool or null. Whole numbers are NUMBER, numbers with a fraction or exponent are FLOAT.
/// </summary>
public class JSONObject
{
	public enum Type
	{
		NULL,
		STRING,
		NUMBER,
		OBJECT,
		ARRAY,
		BOOL,
		BAKED,
		/// <summary>
		/// FLOAT is this stub's own type. The plug-in's Type has no FLOAT member and keeps every
		/// number as NUMBER, so code that tests for NUMBER alone misses fractional numbers here but
		/// not with the plug-in.
		/// </summary>
		FLOAT,
	}

	public Type type = Type.NULL;
	public List<JSONObject> list;
	public List<string> keys;
	public string str;
	public double n;
	public long i;
	public bool b;

	public JSONObject()
	{
	}

	public JSONObject(Type _type)
	{
		type = _type;
		if (_type == Type.OBJECT)
		{
			keys = new List<string>();
			list = new List<JSONObject>();
		}
		else if (_type == Type.ARRAY)
		{
			list = new List<JSONObject>();
		}
	}

	/// <summary>
	/// Parses JSON text; text that is empty or not valid JSON leaves a NULL value.
	/// </summary>
	public JSONObject(string _text)
	{
		if (string.IsNullOrEmpty(_text))
			return;

		// A byte order mark left at the start of decoded text is skipped.
		int _pos = _text[0] == '\uFEFF' ? 1 : 0;
		try
		{
			JSONObject _value = ParseValue(_text, ref _pos);
			SkipSpace(_text, ref _pos);
			if (_pos != _text.Length)
				throw new FormatException("Unexpected text after the JSON value at " + _pos);
			CopyFrom(_value);
		}
		catch (FormatException)
		{
			type = Type.NULL;
		}
	}

	public static implicit operator bool(JSONObject _object)
	{
		return (object)_object != null;
	}

	/// <summary>
	/// The number of fields of an object or items of an array; 0 for any other value.
	/// </summary>
	public int Count
	{
		// Here a string, number, bool or null value gives 0. The plug-in's Count gives -1 for a
		// value with no list, so a check such as Count > 0 acts the same in both, but Count == 0
		// does not.
		get { return list == null ? 0 : list.Count; }
	}

	public JSONObject this[int _index]
	{
		get
		{
			if (list == null || _index < 0 || _index >= list.Count)
				return null;
			return list[_index];
		}
	}

	public JSONObject this[string _name]
	{
		get { return GetField(_name); }
	}

	public void AddField(string _name, JSONObject _value)
	{
		if (type != Type.OBJECT)
		{
			// A null or an array value becomes an object; array items are kept under their indexes.
			keys = new List<string>();
			if (type == Type.ARRAY)
			{
				for (int _index = 0; _index < list.Count; _index++)
					keys.Add(_index.ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				list = new List<JSONObject>();
			}
			type = Type.OBJECT;
		}
		keys.Add(_name);
		list.Add(_value ?? new JSONObject());
	}

	public void AddField(string _name, string _value)
	{
		AddField(_name, CreateString(_value));
	}

	public void AddField(string _name, int _value)
	{
		AddField(_name, CreateNumber(_value));
	}

	public void AddField(string _name, long _value)
	{
		AddField(_name, CreateNumber(_value));
	}

	public void AddField(string _name, float _value)
	{
		AddField(_name, CreateFloat(double.Parse(_value.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)));
	}

	public void AddField(string _name, bool _value)
	{
		JSONObject _object = new JSONObject(Type.BOOL);
		_object.b = _value;
		AddField(_name, _object);
	}

	/// <summary>
	/// The first field of that name, or null when this is not an object or has no such field.
	/// </summary>
	public JSONObject GetField(string _name)
	{
		if (type != Type.OBJECT)
			return null;

		int _index = keys.IndexOf(_name);
		return _index < 0 ? null : list[_index];
	}

	/// <summary>
	/// Reads a number field as int (a fraction is cut off); false, and the value left as it was,
	/// when the field is missing or not a number.
	/// </summary>
	public bool GetField(ref int _field, string _name)
	{
		JSONObject _object = GetField(_name);
		if (_object == null)
			return false;

		if (_object.type == Type.NUMBER)
		{
			_field = unchecked((int)_object.i);
			return true;
		}
		if (_object.type == Type.FLOAT)
		{
			_field = (int)_object.n;
			return true;
		}
		return false;
	}

	public bool HasField(string _name)
	{
		return GetField(_name) != null;
	}

	/// <summary>
	/// Removes the first field of that name, if there is one.
	/// </summary>
	public void RemoveField(string _name)
	{
		if (type != Type.OBJECT)
			return;

		int _index = keys.IndexOf(_name);
		if (_index >= 0)
		{
			keys.RemoveAt(_index);
			list.RemoveAt(_index);
		}
	}

	/// <summary>
	/// The object's string, number and bool fields as text (strings without quotes); other fields
	/// are left out.
	/// </summary>
	public Dictionary<string, string> ToDictionary()
	{
		Dictionary<string, string> _result = new Dictionary<string, string>();
		if (type != Type.OBJECT)
			return _result;

		for (int _index = 0; _index < list.Count; _index++)
		{
			JSONObject _value = list[_index];
			switch (_value.type)
			{
				case Type.STRING:
					_result[keys[_index]] = _value.str;
					break;
				case Type.NUMBER:
				case Type.FLOAT:
				case Type.BOOL:
					_result[keys[_index]] = _value.ToString();
					break;
			}
		}
		return _result;
	}

	/// <summary>
	/// Compact JSON text; a string value is written quoted.
	/// </summary>
	public override string ToString()
	{
		StringBuilder _builder = new StringBuilder();
		Write(_builder);
		return _builder.ToString();
	}

	void Write(StringBuilder _builder)
	{
		switch (type)
		{
			case Type.STRING:
				WriteString(_builder, str);
				break;
			case Type.NUMBER:
				_builder.Append(i.ToString(CultureInfo.InvariantCulture));
				break;
			case Type.FLOAT:
				if (double.IsNaN(n) || double.IsInfinity(n))
					_builder.Append("null");
				else
					_builder.Append(n.ToString("R", CultureInfo.InvariantCulture));
				break;
			case Type.BOOL:
				_builder.Append(b ? "true" : "false");
				break;
			case Type.BAKED:
				_builder.Append(str);
				break;
			case Type.OBJECT:
				_builder.Append('{');
				for (int _index = 0; _index < list.Count; _index++)
				{
					if (_index > 0)
						_builder.Append(',');
					WriteString(_builder, keys[_index]);
					_builder.Append(':');
					list[_index].Write(_builder);
				}
				_builder.Append('}');
				break;
			case Type.ARRAY:
				_builder.Append('[');
				for (int _index = 0; _index < list.Count; _index++)
				{
					if (_index > 0)
						_builder.Append(',');
					list[_index].Write(_builder);
				}
				_builder.Append(']');
				break;
			default:
				_builder.Append("null");
				break;
		}
	}

	static void WriteString(StringBuilder _builder, string _text)
	{
		_builder.Append('"');
		foreach (char _char in _text)
		{
			switch (_char)
			{
				case '"': _builder.Append("\\\""); break;
				case '\\': _builder.Append("\\\\"); break;
				case '\b': _builder.Append("\\b"); break;
				case '\f': _builder.Append("\\f"); break;
				case '\n': _builder.Append("\\n"); break;
				case '\r': _builder.Append("\\r"); break;
				case '\t': _builder.Append("\\t"); break;
				default:
					if (_char < ' ')
						_builder.Append("\\u").Append(((int)_char).ToString("x4"));
					else
						_builder.Append(_char);
					break;
			}
		}
		_builder.Append('"');
	}

	static JSONObject CreateString(string _value)
	{
		if (_value == null)
			return new JSONObject();

		JSONObject _object = new JSONObject(Type.STRING);
		_object.str = _value;
		return _object;
	}

	static JSONObject CreateNumber(long _value)
	{
		JSONObject _object = new JSONObject(Type.NUMBER);
		_object.i = _value;
		_object.n = _value;
		return _object;
	}

	static JSONObject CreateFloat(double _value)
	{
		JSONObject _object = new JSONObject(Type.FLOAT);
		_object.n = _value;
		_object.i = (long)_value;
		return _object;
	}

	void CopyFrom(JSONObject _other)
	{
		type = _other.type;
		list = _other.list;
		keys = _other.keys;
		str = _other.str;
		n = _other.n;
		i = _other.i;
		b = _other.b;
	}

	static void SkipSpace(string _text, ref int _pos)
	{
		while (_pos < _text.Length && (_text[_pos] == ' ' || _text[_pos] == '\t' || _text[_pos] == '\n' || _text[_pos] == '\r'))
			_pos++;
	}

	static FormatException Error(string _what, int _pos)
	{
		return new FormatException("JSON: " + _what + " at " + _pos);
	}

	static JSONObject ParseValue(string _text, ref int _pos)
	{
		SkipSpace(_text, ref _pos);
		if (_pos >= _text.Length)
			throw Error("unexpected end", _pos);

		char _char = _text[_pos];
		switch (_char)
		{
			case '{':
				return ParseObject(_text, ref _pos);
			case '[':
				return ParseArray(_text, ref _pos);
			case '"':
				return CreateString(ParseString(_text, ref _pos));
			case 't':
				ExpectWord(_text, ref _pos, "true");
				JSONObject _true = new JSONObject(Type.BOOL);
				_true.b = true;
				return _true;
			case 'f':
				ExpectWord(_text, ref _pos, "false");
				return new JSONObject(Type.BOOL);
			case 'n':
				ExpectWord(_text, ref _pos, "null");
				return new JSONObject();
			default:
				if (_char == '-' || (_char >= '0' && _char <= '9'))
					return ParseNumber(_text, ref _pos);
				throw Error("unexpected '" + _char + "'", _pos);
		}
	}

	static void ExpectWord(string _text, ref int _pos, string _word)
	{
		if (string.CompareOrdinal(_text, _pos, _word, 0, _word.Length) != 0)
			throw Error("expected " + _word, _pos);
		_pos += _word.Length;
	}

	static JSONObject ParseObject(string _text, ref int _pos)
	{
		JSONObject _object = new JSONObject(Type.OBJECT);
		_pos++;
		SkipSpace(_text, ref _pos);
		if (_pos < _text.Length && _text[_pos] == '}')
		{
			_pos++;
			return _object;
		}
		while (true)
		{
			SkipSpace(_text, ref _pos);
			if (_pos >= _text.Length || _text[_pos] != '"')
				throw Error("expected a key", _pos);
			string _key = ParseString(_text, ref _pos);
			SkipSpace(_text, ref _pos);
			if (_pos >= _text.Length || _text[_pos] != ':')
				throw Error("expected ':'", _pos);
			_pos++;
			_object.keys.Add(_key);
			_object.list.Add(ParseValue(_text, ref _pos));
			SkipSpace(_text, ref _pos);
			if (_pos >= _text.Length)
				throw Error("unexpected end", _pos);
			if (_text[_pos] == ',')
			{
				_pos++;
				continue;
			}
			if (_text[_pos] == '}')
			{
				_pos++;
				return _object;
			}
			throw Error("expected ',' or '}'", _pos);
		}
	}

	static JSONObject ParseArray(string _text, ref int _pos)
	{
		JSONObject _array = new JSONObject(Type.ARRAY);
		_pos++;
		SkipSpace(_text, ref _pos);
		if (_pos < _text.Length && _text[_pos] == ']')
		{
			_pos++;
			return _array;
		}
		while (true)
		{
			_array.list.Add(ParseValue(_text, ref _pos));
			SkipSpace(_text, ref _pos);
			if (_pos >= _text.Length)
				throw Error("unexpected end", _pos);
			if (_text[_pos] == ',')
			{
				_pos++;
				continue;
			}
			if (_text[_pos] == ']')
			{
				_pos++;
				return _array;
			}
			throw Error("expected ',' or ']'", _pos);
		}
	}

	static string ParseString(string _text, ref int _pos)
	{
		StringBuilder _builder = new StringBuilder();
		_pos++;
		while (true)
		{
			if (_pos >= _text.Length)
				throw Error("unterminated string", _pos);
			char _char = _text[_pos++];
			if (_char == '"')
				return _builder.ToString();
			if (_char != '\\')
			{
				_builder.Append(_char);
				continue;
			}
			if (_pos >= _text.Length)
				throw Error("unterminated string", _pos);
			char _escape = _text[_pos++];
			switch (_escape)
			{
				case '"': _builder.Append('"'); break;
				case '\\': _builder.Append('\\'); break;
				case '/': _builder.Append('/'); break;
				case 'b': _builder.Append('\b'); break;
				case 'f': _builder.Append('\f'); break;
				case 'n': _builder.Append('\n'); break;
				case 'r': _builder.Append('\r'); break;
				case 't': _builder.Append('\t'); break;
				case 'u':
					int _code;
					if (_pos + 4 > _text.Length || int.TryParse(_text.Substring(_pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out _code) == false)
						throw Error("bad \\u escape", _pos);
					_builder.Append((char)_code);
					_pos += 4;
					break;
				default:
					throw Error("bad escape", _pos - 1);
			}
		}
	}

	static JSONObject ParseNumber(string _text, ref int _pos)
	{
		int _start = _pos;
		bool _whole = true;
		if (_text[_pos] == '-')
			_pos++;
		while (_pos < _text.Length)
		{
			char _char = _text[_pos];
			if (_char >= '0' && _char <= '9')
			{
				_pos++;
			}
			else if (_char == '.' || _char == 'e' || _char == 'E' || _char == '+' || _char == '-')
			{
				_whole = false;
				_pos++;
			}
			else
			{
				break;
			}
		}

		string _number = _text.Substring(_start, _pos - _start);
		long _long;
		if (_whole && long.TryParse(_number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _long))
			return CreateNumber(_long);

		double _double;
		if (double.TryParse(_number, NumberStyles.Float, CultureInfo.InvariantCulture, out _double) == false)
			throw Error("bad number", _start);
		return CreateFloat(_double);
	}
}
