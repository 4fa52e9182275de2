using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStartRunsFromTheFirstSceneThroughLoginAndThePatchToTheLobby()
	{
		string _persistent = Path.Combine(Path.GetTempPath(), "game-start-" + System.Guid.NewGuid().ToString("N"));

		Assert.True(Host.Program.Run(_persistent, 120f));
		Assert.Equal((int)LevelType.LT_LOBBY, SceneManager.GetActiveScene().buildIndex);
		Assert.False(string.IsNullOrEmpty(UserDataManager.UserData.GetAccessToken()));
	}
}
