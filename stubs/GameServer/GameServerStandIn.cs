// Plain stand-in for the game's server (not rebuilt here): an HTTP server on 127.0.0.1 that answers
// each endpoint from a reply file given to it (<folder>/<endpoint>.json) and serves the files under
// <folder>/AssetBundles/ as they are. It logs each request it gets. It holds no game rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace GameServer
{
	public class GameServerStandIn : IDisposable
	{
		private readonly HttpListener _listener = new HttpListener();
		private readonly string _replyFolder;

		/// <summary>
		/// Endpoint and body of each request, in the order they came.
		/// </summary>
		public readonly List<KeyValuePair<string, string>> _requestLog = new List<KeyValuePair<string, string>>();

		public Action<string> _log = Console.WriteLine;

		/// <summary>
		/// A folder whose reply files answer in place of the reply folder's where present (e.g. a new
		/// player's: only the replies that differ); null for none.
		/// </summary>
		public string _overlayFolder;

		public GameServerStandIn(int _port, string _replyFolder)
		{
			this._replyFolder = _replyFolder;
			_listener.Prefixes.Add("http://127.0.0.1:" + _port + "/");
		}

		public void Start()
		{
			_listener.Start();
			Task.Run(Serve);
		}

		public void Dispose()
		{
			if (_listener.IsListening)
				_listener.Stop();
			_listener.Close();
		}

		private async Task Serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext _context;
				try
				{
					_context = await _listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				// A reply that cannot be written (its client gone) ends that request, not the server.
				try
				{
					Answer(_context);
				}
				catch (Exception _exception)
				{
					_log("[server] " + _context.Request.Url.AbsolutePath + " not answered: " + _exception.Message);
				}
			}
		}

		private void Answer(HttpListenerContext _context)
		{
			string _path = _context.Request.Url.AbsolutePath.Trim('/');
			string _body;
			using (StreamReader _reader = new StreamReader(_context.Request.InputStream, Encoding.UTF8))
				_body = _reader.ReadToEnd();

			string _endpoint = _path.Substring(_path.LastIndexOf('/') + 1);
			lock (_requestLog)
				_requestLog.Add(new KeyValuePair<string, string>(_endpoint, _body));
			_log("[server] " + _context.Request.HttpMethod + " /" + _path + (_body.Length > 0 ? " " + _body : ""));

			string _file = _path.StartsWith("AssetBundles/", StringComparison.Ordinal)
				? Path.Combine(_replyFolder, _path)
				: Path.Combine(_replyFolder, _endpoint + ".json");
			if (_overlayFolder != null && !_path.StartsWith("AssetBundles/", StringComparison.Ordinal) && File.Exists(Path.Combine(_overlayFolder, _endpoint + ".json")))
				_file = Path.Combine(_overlayFolder, _endpoint + ".json");
			// A reply file named <endpoint>.<field>=<value>.json answers the requests whose body sends that
			// field with that value (e.g. a ranking's second page), beside the endpoint's own file; one named
			// <endpoint>.<field>=<value>.<field>=<value>...json, those that send each of its fields so, and of
			// several that match, one that names the most fields. A value written $<endpoint>.<field> is
			// that field as the last request to that endpoint sent it (as in a reply, below); a field so written
			// asks that the last request to that endpoint sent it with that value.
			if (!_path.StartsWith("AssetBundles/", StringComparison.Ordinal) && Directory.Exists(Path.GetDirectoryName(_file)))
			{
				int _matched = 0;
				foreach (string _variant in Directory.GetFiles(Path.GetDirectoryName(_file), _endpoint + ".*=*.json"))
				{
					string[] _pairs = Regex.Split(Path.GetFileNameWithoutExtension(_variant).Substring(_endpoint.Length + 1), "(?<!\\$\\w+)\\.(?=\\$?\\w+(?:\\.\\w+)?=)");
					if (_pairs.Length >= _matched && Array.TrueForAll(_pairs, _pair => _pair.StartsWith("$", StringComparison.Ordinal)
						? TakeFields("\"" + _pair.Substring(0, _pair.IndexOf('=')) + "\"") == "\"" + _pair.Substring(_pair.IndexOf('=') + 1) + "\""
						: _body.Contains(TakeFields("\"" + _pair.Replace("=", "\":\"") + "\""), StringComparison.Ordinal)))
					{
						_file = _variant;
						_matched = _pairs.Length;
					}
				}
			}
			byte[] _reply;
			if (_path.Length > 0 && _path.IndexOf("..", StringComparison.Ordinal) < 0 && File.Exists(_file))
			{
				_reply = File.ReadAllBytes(_file);
				if (!_path.StartsWith("AssetBundles/", StringComparison.Ordinal))
					_reply = Encoding.UTF8.GetBytes(TakeFields(Encoding.UTF8.GetString(_reply)));
				_context.Response.StatusCode = 200;
			}
			else
			{
				_reply = Encoding.UTF8.GetBytes("no reply file for " + _path);
				_context.Response.StatusCode = 404;
			}
			_context.Response.ContentLength64 = _reply.Length;
			// A HEAD reply is its headers alone (the patch step asks a bundle's size so).
			if (_context.Request.HttpMethod != "HEAD")
				_context.Response.OutputStream.Write(_reply, 0, _reply.Length);
			_context.Response.Close();
		}

		/// <summary>
		/// A reply value written "$endpoint.field" answers with that field's value in the last request sent to that
		/// endpoint (a campaign clear, which names no stage, the stage its start asked for); left as it is when there is none.
		/// </summary>
		private string TakeFields(string _reply)
		{
			return Regex.Replace(_reply, "\"\\$(\\w+)\\.(\\w+)\"", _match =>
			{
				string _last = null;
				lock (_requestLog)
					for (int i = _requestLog.Count - 1; i >= 0 && _last == null; i--)
						if (_requestLog[i].Key == _match.Groups[1].Value)
							_last = _requestLog[i].Value;
				Match _value = _last == null ? Match.Empty : Regex.Match(_last, "\"" + _match.Groups[2].Value + "\":\"([^\"]*)\"");
				return _value.Success ? "\"" + _value.Groups[1].Value + "\"" : _match.Value;
			});
		}
	}
}
