using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Runs the host's entry in a process of its own, as the README's start command does, so that no
	/// static state of the other tests reaches the game's first launch.
	/// </summary>
	[Fact]
	public void TheStartRunsFromTheFirstSceneThroughLoginAndThePatchToTheLobby()
	{
		string _persistent = Path.Combine(Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString("N"));
		ProcessStartInfo _start = new ProcessStartInfo("dotnet")
		{
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		_start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
		_start.ArgumentList.Add(_persistent);
		_start.ArgumentList.Add("120");

		using (Process _host = Process.Start(_start))
		{
			string _output = _host.StandardOutput.ReadToEnd();
			_host.WaitForExit();

			Assert.Equal(0, _host.ExitCode);
			int _login = _output.IndexOf("[host] scene 2 Login", StringComparison.Ordinal);
			int _patch = _output.IndexOf("[host] scene 3 Patch", StringComparison.Ordinal);
			int _lobby = _output.IndexOf("[host] scene 6 Lobby", StringComparison.Ordinal);
			Assert.True(_login >= 0 && _login < _patch && _patch < _lobby, _output);
			Assert.Contains("[server] POST /loginUser", _output);
			Assert.Contains("[host] lobby reached", _output);
		}
	}
}
