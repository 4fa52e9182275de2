// The start: a console program that does Unity's part and no more. It builds the asset bundles the
// patch step downloads (as Unity's editor would), starts the game-server stand-in, sets up the engine
// stand-in, registers the objects of each scene (Scenes.cs), loads the first scene and runs frames
// until the lobby is reached. It also taps for the player where the start waits on a tap.
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ArenaServer;
using ChatServer;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Program
	{
		public const int ServerPort = 5315;
		/// <summary>The chat channel's port, as the stand-in's enterChannel reply names it.</summary>
		public const int ChatPort = 5316;
		/// <summary>The arena match server's port, as the stand-in's arenaMatch reply names it.</summary>
		public const int ArenaPort = 5317;
		public const string AppVersion = "1.0.0";

		public static int Main(string[] _args)
		{
			string _persistentDataPath = _args.Length > 0 ? _args[0] : Path.Combine(Path.GetTempPath(), "game-host");
			float _timeoutSeconds = _args.Length > 1 ? float.Parse(_args[1], System.Globalization.CultureInfo.InvariantCulture) : 120f;
			string _replyOverlay = _args.Length > 2 ? _args[2] : null;
			return Run(_persistentDataPath, _timeoutSeconds, _replyOverlay) ? 0 : 1;
		}

		/// <summary>
		/// Runs the game from its first scene until the lobby is entered and done loading (true), or
		/// until the time limit passes or the game quits (false). Prints each scene it enters and
		/// each request the server gets.
		/// </summary>
		public static bool Run(string _persistentDataPath, float _timeoutSeconds, string _replyOverlay = null)
		{
			using (Session _session = Start(_persistentDataPath, _timeoutSeconds, _replyOverlay))
			{
				foreach (Exception _exception in EngineHost.exceptions)
				{
					Console.WriteLine("[host] script exception: " + _exception.GetType().Name + ": " + _exception.Message);
				}
				Console.WriteLine(_session._lobbyReached ? "[host] lobby reached" : "[host] lobby not reached");
				return _session._lobbyReached;
			}
		}

		/// <summary>
		/// The start, left running: the server stand-in keeps answering and the scene stays, so that
		/// the player's taps in the lobby (a job) can follow. Dispose stops the server. _replyOverlay
		/// names a folder under the replies (e.g. "newPlayer") whose files answer in place of theirs.
		/// </summary>
		public static Session Start(string _persistentDataPath, float _timeoutSeconds, string _replyOverlay = null)
		{
			string _baseFolder = AppContext.BaseDirectory;
			string _resourcesFolder = Path.Combine(_baseFolder, "Resources");
			string _replyFolder = Path.Combine(_baseFolder, "replies");

			EngineHost.Setup(_resourcesFolder, _persistentDataPath);
			EngineHost.SetApplicationInfo(AppVersion, "com.example.game", RuntimePlatform.Android);
			Prefabs.Register();
			BuildBundles(_resourcesFolder, Path.Combine(_replyFolder, "AssetBundles", AssetBundles.Utility.GetPlatformName()));

			Session _session = new Session(new GameServerStandIn(ServerPort, _replyFolder), new ChatServerStandIn(ChatPort, Path.Combine(_replyFolder, "chatEnterMessages.txt")), new ArenaServerStandIn(ArenaPort, Path.Combine(_replyFolder, "arenaMatch.json")));
			_session._server._overlayFolder = _replyOverlay == null ? null : Path.Combine(_replyFolder, _replyOverlay);
			_session._server.Start();
			_session._chatServer.Start();
			_session._arenaServer.Start();
			SceneManager.sceneLoaded += (_scene, _mode) => Console.WriteLine("[host] scene " + _scene.buildIndex + " " + _scene.name);
			Scenes.Register();

			SceneManager.LoadScene((int)LevelType.LT_SPLASH);
			EngineHost.RunFrame();
			_session._lobbyReached = EngineHost.RunUntil(() => Player.Step() || EngineHost.isQuitRequested, _timeoutSeconds) && EngineHost.isQuitRequested == false;
			// A few seconds more, so the lobby's own start (its data requests) runs.
			EngineHost.RunUntil(() => EngineHost.isQuitRequested, _session._lobbyReached ? 3f : 0f);
			return _session;
		}

		/// <summary>A started game: the server stand-in that answers it, and whether the lobby was reached.</summary>
		public class Session : IDisposable
		{
			public readonly GameServerStandIn _server;
			public readonly ChatServerStandIn _chatServer;
			public readonly ArenaServerStandIn _arenaServer;
			public bool _lobbyReached;

			public Session(GameServerStandIn _server, ChatServerStandIn _chatServer, ArenaServerStandIn _arenaServer)
			{
				this._server = _server;
				this._chatServer = _chatServer;
				this._arenaServer = _arenaServer;
			}

			/// <summary>The bodies of the requests the server got for that endpoint, in order.</summary>
			public System.Collections.Generic.List<string> Requests(string _endpoint)
			{
				lock (_server._requestLog)
				{
					return _server._requestLog.FindAll(_entry => _entry.Key == _endpoint).ConvertAll(_entry => _entry.Value);
				}
			}

			public void Dispose()
			{
				_server.Dispose();
				_chatServer.Dispose();
				_arenaServer.Dispose();
			}
		}

		/// <summary>
		/// The editor's part: the "xml" bundle holds the XML tables; the "bytes" bundle holds the binary
		/// tables, converted from their XML source (Resources/BIN, root element = type) as the editor's
		/// converter does (BinManager.ConvertBIN). The manifest bundle, named after the platform, lists
		/// both with a hash of their contents, so an unchanged bundle stays cached.
		/// </summary>
		static void BuildBundles(string _resourcesFolder, string _outputFolder)
		{
			Directory.CreateDirectory(_outputFolder);
			StringBuilder _manifest = new StringBuilder();
			_manifest.Append("xml ").Append(WriteBundle(Path.Combine(_outputFolder, "xml"), Path.Combine(_resourcesFolder, "XML"), ".xml", File.ReadAllBytes)).Append('\n');
			_manifest.Append("bytes ").Append(WriteBundle(Path.Combine(_outputFolder, "bytes"), Path.Combine(_resourcesFolder, "BIN"), ".bytes", ConvertBin)).Append('\n');
			foreach (System.Linq.IGrouping<string, string> _bundle in System.Linq.Enumerable.GroupBy(Prefabs.BundleNames, _name => ResourceManager.GetBundleName(BundleType.Prefab, ref _name)))
			{
				_manifest.Append(_bundle.Key).Append(' ').Append(WritePrefabBundle(Path.Combine(_outputFolder, _bundle.Key), _bundle)).Append('\n');
			}

			string _manifestPath = Path.Combine(_outputFolder, AssetBundles.Utility.GetPlatformName());
			File.Delete(_manifestPath);
			using (ZipArchive _bundle = ZipFile.Open(_manifestPath, ZipArchiveMode.Create))
			using (StreamWriter _writer = new StreamWriter(_bundle.CreateEntry("AssetBundleManifest").Open()))
			{
				_writer.Write(_manifest.ToString());
			}
		}

		/// <summary>Writes one entry a source file and returns the bundle's hash (of names and contents).</summary>
		static string WriteBundle(string _path, string _sourceFolder, string _extension, Func<string, byte[]> _read)
		{
			string[] _files = Directory.Exists(_sourceFolder) ? Directory.GetFiles(_sourceFolder, "*.xml") : new string[0];
			Array.Sort(_files, StringComparer.Ordinal);
			File.Delete(_path);
			using (IncrementalHash _hash = IncrementalHash.CreateHash(HashAlgorithmName.SHA256))
			using (ZipArchive _bundle = ZipFile.Open(_path, ZipArchiveMode.Create))
			{
				foreach (string _file in _files)
				{
					string _name = Path.GetFileNameWithoutExtension(_file) + _extension;
					byte[] _bytes = _read(_file);
					_hash.AppendData(Encoding.UTF8.GetBytes(_name));
					_hash.AppendData(_bytes);
					using (Stream _entry = _bundle.CreateEntry(_name).Open())
					{
						_entry.Write(_bytes, 0, _bytes.Length);
					}
				}
				return Convert.ToHexString(_hash.GetHashAndReset(), 0, 16).ToLowerInvariant();
			}
		}

		/// <summary>A bundle of GameObject assets: an empty "name.prefab" entry each (AssetBundle gives the host's placeholder).</summary>
		static string WritePrefabBundle(string _path, System.Collections.Generic.IEnumerable<string> _names)
		{
			File.Delete(_path);
			using (ZipArchive _bundle = ZipFile.Open(_path, ZipArchiveMode.Create))
			{
				foreach (string _name in _names)
				{
					_bundle.CreateEntry(_name + ".prefab");
				}
			}
			return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(string.Join("\n", _names))), 0, 16).ToLowerInvariant();
		}

		static byte[] ConvertBin(string _xmlFile)
		{
			XmlDocument _document = new XmlDocument();
			_document.Load(_xmlFile);
			Type _type = typeof(LevelType).Assembly.GetType(_document.DocumentElement.Name, true);
			object _table = new XmlSerializer(_type).Deserialize(new XmlNodeReader(_document));
			using (MemoryStream _stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(_stream, _table);
				return _stream.ToArray();
			}
		}
	}
}
