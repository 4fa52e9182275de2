// The start: a console program that does Unity's part and no more. It builds the asset bundles the
// patch step downloads (as Unity's editor would), starts the game-server stand-in, sets up the engine
// stand-in, registers the objects of each scene (Scenes.cs), loads the first scene and runs frames
// until the lobby is reached. It also taps for the player where the start waits on a tap.
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Program
	{
		public const int ServerPort = 5315;
		public const string AppVersion = "1.0.0";

		public static int Main(string[] _args)
		{
			string _persistentDataPath = _args.Length > 0 ? _args[0] : Path.Combine(Path.GetTempPath(), "game-host");
			return Run(_persistentDataPath, 120f) ? 0 : 1;
		}

		/// <summary>
		/// Runs the game from its first scene until the lobby is entered and done loading (true), or
		/// until the time limit passes or the game quits (false). Prints each scene it enters and
		/// each request the server gets.
		/// </summary>
		public static bool Run(string _persistentDataPath, float _timeoutSeconds)
		{
			string _baseFolder = AppContext.BaseDirectory;
			string _resourcesFolder = Path.Combine(_baseFolder, "Resources");
			string _replyFolder = Path.Combine(_baseFolder, "replies");

			EngineHost.Setup(_resourcesFolder, _persistentDataPath);
			EngineHost.SetApplicationInfo(AppVersion, "com.example.game", RuntimePlatform.Android);
			BuildBundles(Path.Combine(_resourcesFolder, "XML"), Path.Combine(_replyFolder, "AssetBundles", AssetBundles.Utility.GetPlatformName()));

			using (GameServerStandIn _server = new GameServerStandIn(ServerPort, _replyFolder))
			{
				_server.Start();
				SceneManager.sceneLoaded += (_scene, _mode) => Console.WriteLine("[host] scene " + _scene.buildIndex + " " + _scene.name);
				Scenes.Register();

				SceneManager.LoadScene(0);
				EngineHost.RunFrame();
				bool _reached = EngineHost.RunUntil(() => Player.Step() || EngineHost.isQuitRequested, _timeoutSeconds) && EngineHost.isQuitRequested == false;

				foreach (Exception _exception in EngineHost.exceptions)
				{
					Console.WriteLine("[host] script exception: " + _exception.GetType().Name + ": " + _exception.Message);
				}
				Console.WriteLine(_reached ? "[host] lobby reached" : "[host] lobby not reached");
				return _reached;
			}
		}

		/// <summary>
		/// The editor's part: the "xml" bundle holds the XML tables, and the manifest bundle (named
		/// after the platform) lists it with a hash of its contents, so an unchanged bundle stays cached.
		/// </summary>
		static void BuildBundles(string _xmlFolder, string _outputFolder)
		{
			Directory.CreateDirectory(_outputFolder);
			string[] _files = Directory.GetFiles(_xmlFolder, "*.xml");
			Array.Sort(_files, StringComparer.Ordinal);

			File.Delete(Path.Combine(_outputFolder, "xml"));
			using (IncrementalHash _hash = IncrementalHash.CreateHash(HashAlgorithmName.SHA256))
			using (ZipArchive _bundle = ZipFile.Open(Path.Combine(_outputFolder, "xml"), ZipArchiveMode.Create))
			{
				foreach (string _file in _files)
				{
					_hash.AppendData(Encoding.UTF8.GetBytes(Path.GetFileName(_file)));
					_hash.AppendData(File.ReadAllBytes(_file));
					_bundle.CreateEntryFromFile(_file, Path.GetFileName(_file));
				}
				string _hex = Convert.ToHexString(_hash.GetHashAndReset(), 0, 16).ToLowerInvariant();
				WriteBundle(Path.Combine(_outputFolder, AssetBundles.Utility.GetPlatformName()), "AssetBundleManifest", "xml " + _hex + "\n");
			}
		}

		static void WriteBundle(string _path, string _assetName, string _text)
		{
			File.Delete(_path);
			using (ZipArchive _bundle = ZipFile.Open(_path, ZipArchiveMode.Create))
			using (StreamWriter _writer = new StreamWriter(_bundle.CreateEntry(_assetName).Open()))
			{
				_writer.Write(_text);
			}
		}
	}
}
