// Stands in for the JSON reader of the publisher's sign-in and billing SDK (PmangPlus.Unity), which
// turns the SDK's JSON messages into dictionaries: written from its callers in src.
using System.Collections.Generic;

namespace PmangPlus.Unity
{
	/// <summary>
	/// Reads JSON into plain values: an object is a Dictionary&lt;string, object&gt;, an array a
	/// List&lt;object&gt;, a whole number a long, any other number a double, then string, bool and null.
	/// </summary>
	public static class JSON
	{
		public static T FromJson<T>(string _json)
		{
			return (T)ToPlain(new JSONObject(_json));
		}

		static object ToPlain(JSONObject _value)
		{
			switch (_value.type)
			{
				case JSONObject.Type.OBJECT:
					Dictionary<string, object> _object = new Dictionary<string, object>();
					for (int _index = 0; _index < _value.Count; _index++)
						_object[_value.keys[_index]] = ToPlain(_value[_index]);
					return _object;
				case JSONObject.Type.ARRAY:
					List<object> _array = new List<object>();
					for (int _index = 0; _index < _value.Count; _index++)
						_array.Add(ToPlain(_value[_index]));
					return _array;
				case JSONObject.Type.STRING:
					return _value.str;
				case JSONObject.Type.NUMBER:
					return _value.i;
				case JSONObject.Type.FLOAT:
					return _value.n;
				case JSONObject.Type.BOOL:
					return _value.b;
				default:
					return null;
			}
		}
	}
}
