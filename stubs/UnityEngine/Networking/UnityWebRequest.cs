// Part of the stand-in for Unity's engine API (UnityEngine.Networking.UnityWebRequest): real HTTP over HttpClient.
// SendWebRequest runs in the background; a coroutine that yields its operation resumes in the first frame after it ends.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		readonly Dictionary<string, string> _requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, string> _responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		UnityWebRequestAsyncOperation _operation;

		public UnityWebRequest()
		{
		}

		public UnityWebRequest(string _url, string _method)
		{
			url = _url;
			method = _method;
		}

		public string url { get; set; }
		public string method { get; set; } = "GET";
		public int redirectLimit { get; set; } = 32;
		public UploadHandler uploadHandler { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public long responseCode { get; private set; }
		/// <summary>The connection failed (no reply at all).</summary>
		public bool isNetworkError { get; private set; }
		/// <summary>The server replied with a status of 400 or more.</summary>
		public bool isHttpError { get { return responseCode >= 400; } }
		public string error { get; private set; }
		public bool isDone { get { return _operation != null && _operation.isDone; } }

		public static UnityWebRequest Head(string _uri)
		{
			return new UnityWebRequest(_uri, "HEAD");
		}

		public void SetRequestHeader(string _name, string _value)
		{
			// Any name is kept here, even after sending; Unity's throws for an empty name and for
			// a change once the request is sent.
			_requestHeaders[_name] = _value;
		}

		public string GetResponseHeader(string _name)
		{
			string _value;
			return _responseHeaders.TryGetValue(_name, out _value) ? _value : null;
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			// Nothing stops a second send here, as each call starts another transfer; Unity's
			// throws an InvalidOperationException when a request is sent more than once.
			_operation = new UnityWebRequestAsyncOperation(this);
			Task.Run(Transfer);
			return _operation;
		}

		async Task Transfer()
		{
			try
			{
				using (HttpClientHandler _handler = new HttpClientHandler())
				using (HttpClient _client = new HttpClient(_handler))
				{
					_handler.AllowAutoRedirect = redirectLimit > 0;
					if (redirectLimit > 0)
					{
						_handler.MaxAutomaticRedirections = redirectLimit;
					}
					HttpRequestMessage _request = new HttpRequestMessage(new HttpMethod(method), url);
					if (uploadHandler != null)
					{
						_request.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
					}
					foreach (KeyValuePair<string, string> _header in _requestHeaders)
					{
						if (_request.Content != null && _header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
						{
							_request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(_header.Value);
						}
						else if (!_request.Headers.TryAddWithoutValidation(_header.Key, _header.Value) && _request.Content != null)
						{
							_request.Content.Headers.TryAddWithoutValidation(_header.Key, _header.Value);
						}
					}
					using (HttpResponseMessage _response = await _client.SendAsync(_request))
					{
						responseCode = (long)_response.StatusCode;
						foreach (KeyValuePair<string, IEnumerable<string>> _header in _response.Headers)
						{
							_responseHeaders[_header.Key] = string.Join(", ", _header.Value);
						}
						foreach (KeyValuePair<string, IEnumerable<string>> _header in _response.Content.Headers)
						{
							_responseHeaders[_header.Key] = string.Join(", ", _header.Value);
						}
						byte[] _data = await _response.Content.ReadAsByteArrayAsync();
						if (downloadHandler != null)
						{
							downloadHandler._data = _data;
						}
						if (responseCode >= 400)
						{
							error = "HTTP/1.1 " + responseCode + " " + _response.ReasonPhrase;
						}
					}
				}
			}
			catch (Exception _exception)
			{
				isNetworkError = true;
				error = _exception.InnerException != null ? _exception.InnerException.Message : _exception.Message;
			}
			_operation.SetDone();
		}

		/// <summary>
		/// Dispose does nothing in this stub, so a running transfer goes on; Unity's releases the
		/// request's resources.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
