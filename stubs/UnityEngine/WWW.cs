// Part of the stand-in for Unity's engine API (UnityEngine.WWW): a GET over HttpClient that a coroutine can yield on.
using System;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly UnityWebRequest _request;
		readonly UnityWebRequestAsyncOperation _operation;

		public WWW(string _url)
		{
			_request = new UnityWebRequest(_url, "GET");
			_request.downloadHandler = new DownloadHandlerBuffer();
			_operation = _request.SendWebRequest();
		}

		public string url { get { return _request.url; } }
		public bool isDone { get { return _operation.isDone; } }
		public override bool keepWaiting { get { return !isDone; } }
		public string error { get { return isDone ? _request.error : null; } }
		public byte[] bytes { get { return isDone ? _request.downloadHandler.data : null; } }
		public string text { get { return isDone ? _request.downloadHandler.text : null; } }

		/// <summary>A texture of the PNG's size (no pixels are kept); null for data that is not a PNG.</summary>
		public Texture2D texture
		{
			get
			{
				byte[] _data = bytes;
				if (_data == null || _data.Length < 24 || _data[0] != 0x89 || _data[1] != (byte)'P' || _data[2] != (byte)'N' || _data[3] != (byte)'G')
				{
					return null;
				}
				return new Texture2D(ReadBigEndian(_data, 16), ReadBigEndian(_data, 20));
			}
		}

		static int ReadBigEndian(byte[] _data, int _offset)
		{
			return (_data[_offset] << 24) | (_data[_offset + 1] << 16) | (_data[_offset + 2] << 8) | _data[_offset + 3];
		}

		public void Dispose()
		{
			_request.Dispose();
		}
	}
}
