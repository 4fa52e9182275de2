using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sets the engine stand-in up afresh for one test: the game's Resources folder, and an empty
/// persistent data folder of its own.
/// </summary>
public static class TestEngine
{
	public static string RepoFolder
	{
		get
		{
			string _folder = AppContext.BaseDirectory;
			while (!Directory.Exists(Path.Combine(_folder, "src", "Resources")))
				_folder = Path.GetDirectoryName(_folder.TrimEnd(Path.DirectorySeparatorChar));
			return _folder;
		}
	}

	public static void Reset()
	{
		string _persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(_persistent);
		EngineHost.Setup(Path.Combine(RepoFolder, "src", "Resources"), _persistent);
	}
}
