/*
 * Checks two lookups that rest on the engine's static state: the server region picked from a saved
 * last-connect region together with the application identifier, and territorial rewards computed
 * from tables read out of an "xml" bundle zipped from the XML resources. Each test resets the
 * engine first, then restores the identifier, or the bundle URL and managers, in finally, because
 * tests share these statics and run one at a time.
 */
using System.IO;
using System.IO.Compression;
using AssetBundles;
using UnityEngine;
using Xunit;

public class TableTests
{
	/// <summary>
	/// Region 1 of the shipped table is the KR one, region 2 the global one; both rows point at this machine.
	/// </summary>
	[Theory]
	[InlineData("com.example.game", 2, 1)]
	[InlineData("com.example.global", 1, 1)]
	[InlineData("com.example.global", 0, 2)]
	public void TheLastRegionPicksTheServerRowThatRequestsAndBundlesGoTo(string _identifier, int _savedRegion, int _region)
	{
		TestEngine.Reset();
		string _oldIdentifier = Application.identifier;
		EngineHost.SetApplicationInfo(Application.version, _identifier, Application.platform);
		try
		{
			// The user selection is set before the saved region is written and loaded, so the
			// asserted region is what LoadLastConnectRegion derives from the saved value and the
			// identifier: for the global identifier a saved 1 keeps 1 and a saved 0 gives 2.
			AppLocaleData.SetUserSelectRegion(-1);
			AppLocaleData.SaveLastConnectRegion(_savedRegion);
			AppLocaleData.LoadLastConnectRegion();

			Assert.Equal(_region, AppLocaleData.GetSelectRegion());
			Assert.Equal("http://127.0.0.1:5315/guildMemberList", new GuildMemberListRequest(7, null).GetRequestURL());
			Assert.Equal("http://127.0.0.1:5315/AssetBundles/", AppLocaleData.GetBundleURL());
		}
		finally
		{
			EngineHost.SetApplicationInfo(Application.version, _oldIdentifier, Application.platform);
		}
	}

	/// <summary>
	/// The shipped territorial table (area 1: 7200 s, 100 exp; the silver tier 3: reward 100, the bronze 4: 50) read from the "xml"
	/// bundle, built from src/Resources/XML as the host builds it.
	/// </summary>
	[Fact]
	public void TerritorialRewardsFollowTheTierRewardTheAreaRateAndTheTimePassed()
	{
		TestEngine.Reset();
		string _bundleFolder = Path.Combine(Application.persistentDataPath, "bundles");
		Directory.CreateDirectory(_bundleFolder);
		ZipFile.CreateFromDirectory(Path.Combine(TestEngine.RepoFolder, "src", "Resources", "XML"), Path.Combine(_bundleFolder, "xml"));
		string _oldURL = AssetBundleManager.BaseDownloadingURL;
		AssetBundleManager.ReGameInit();
		ResourceManager.ReGameInit();
		TerritorialData.ReGameInit();
		AssetBundleManager.BaseDownloadingURL = _bundleFolder + "/";
		try
		{
			TerritoryInvenBasic _inven = new TerritoryInvenBasic(1, 0, 5400, 0, 0);
			// The second argument is the seconds still left: with 5400 of 7200 left, 1800 have
			// passed, and 100 × 1800 / 7200 = 25; with none left the full 100 is given.
			Assert.Equal(25, TerritorialData.GetRewardExpSampling(_inven.GetObjectBasic(), _inven.GetCompleteSeconds()));
			Assert.Equal(100, TerritorialData.GetRewardExpSampling(_inven.GetObjectBasic(), 0));

			TerritorialObjectBasic _area = new TerritorialObjectBasic { _rewardRate = 150 };
			// The area's rate is a percentage of the tier's reward: 100 × 150 / 100 = 150, 50 ×
			// 150 / 100 = 75, and tier 5, with no row, gives 0.
			Assert.Equal(150, TerritorialData.GetRewardResourceSampling(_area, 3));
			Assert.Equal(75, TerritorialData.GetRewardResourceSampling(_area, 4));
			Assert.Equal(0, TerritorialData.GetRewardResourceSampling(_area, 5));
		}
		finally
		{
			AssetBundleManager.ReGameInit();
			ResourceManager.ReGameInit();
			TerritorialData.ReGameInit();
			AssetBundleManager.BaseDownloadingURL = _oldURL;
		}
	}
}
