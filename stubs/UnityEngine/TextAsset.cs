// Part of the stand-in for Unity's engine API (UnityEngine.TextAsset): a file's bytes and its text.
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] _bytes;

		public TextAsset() : this(string.Empty)
		{
		}

		public TextAsset(string _text) : this(Encoding.UTF8.GetBytes(_text))
		{
		}

		internal TextAsset(byte[] _bytes)
		{
			this._bytes = _bytes;
		}

		public byte[] bytes { get { return _bytes; } }

		/// <summary>The bytes read as UTF-8 (a byte order mark is dropped).</summary>
		public string text
		{
			get
			{
				using (StreamReader _reader = new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true))
				{
					return _reader.ReadToEnd();
				}
			}
		}

		public override string ToString()
		{
			return text;
		}
	}
}
