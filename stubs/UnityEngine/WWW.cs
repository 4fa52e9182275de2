// Part of the stand-in for Unity's engine API (UnityEngine.WWW): a GET over HttpClient that a coroutine can yield on;
// LoadFromCacheOrDownload reads a bundle version from Caching's folder, or downloads it and keeps it there.
using System;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly UnityWebRequest _request;
		readonly UnityWebRequestAsyncOperation _operation;
		readonly string _url;
		readonly byte[] _cachedBytes;
		readonly Hash128? _cacheHash;
		AssetBundle _assetBundle;

		public WWW(string _url)
		{
			this._url = _url;
			_request = new UnityWebRequest(_url, "GET");
			_request.downloadHandler = new DownloadHandlerBuffer();
			_operation = _request.SendWebRequest();
		}

		WWW(string _url, Hash128 _hash)
		{
			this._url = _url;
			_cacheHash = _hash;
			if (Caching.IsVersionCached(_url, _hash))
			{
				_cachedBytes = Caching.Read(_url, _hash);
				return;
			}
			_request = new UnityWebRequest(_url, "GET");
			_request.downloadHandler = new DownloadHandlerBuffer();
			_operation = _request.SendWebRequest();
		}

		/// <summary>The bundle version from the cache when it is there, else downloaded (and cached once read as a bundle).</summary>
		public static WWW LoadFromCacheOrDownload(string _url, Hash128 _hash, uint _crc)
		{
			return new WWW(_url, _hash);
		}

		public string url { get { return _url; } }
		public bool isDone { get { return _operation == null || _operation.isDone; } }
		public override bool keepWaiting { get { return !isDone; } }
		public string error { get { return _request != null && isDone ? _request.error : null; } }
		public byte[] bytes { get { return _request == null ? _cachedBytes : isDone ? _request.downloadHandler.data : null; } }
		public string text { get { return _request == null ? System.Text.Encoding.UTF8.GetString(_cachedBytes) : isDone ? _request.downloadHandler.text : null; } }

		/// <summary>The downloaded bytes as a bundle; null while loading, on an error, or when they are not a bundle.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (_assetBundle == null && isDone && error == null && bytes != null)
				{
					_assetBundle = AssetBundle.LoadFromMemory(bytes);
					if (_assetBundle != null && _request != null && _cacheHash.HasValue)
					{
						Caching.Store(_url, _cacheHash.Value, bytes);
					}
				}
				return _assetBundle;
			}
		}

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
			if (_request != null)
			{
				_request.Dispose();
			}
		}
	}
}
