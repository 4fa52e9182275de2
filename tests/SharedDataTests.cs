using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using AssetBundles;
using UnityEngine;
using Xunit;

public class SharedDataTests
{
	/// <summary>
	/// The shipped Knight (1011: health 1000, attack type, skill 10100) at level 10 and skill level 1,
	/// read from the "xml" and "bytes" bundles built from src/Resources as the host builds them: the
	/// balance table's attack row (health 0.1, a special step of 2 every 10 levels) gives
	/// 1000 + 1000 * 0.1 * (9 + 2) = 2100; its skill row 10101 must exist, or the health is 0.
	/// </summary>
	[Fact]
	public void AShippedCharactersHealthIsItsTableHealthGrownByTheBalanceTableForItsLevel()
	{
		TestEngine.Reset();
		string _bundleFolder = Path.Combine(Application.persistentDataPath, "bundles");
		Directory.CreateDirectory(_bundleFolder);
		string _resources = Path.Combine(TestEngine.RepoFolder, "src", "Resources");
		ZipFile.CreateFromDirectory(Path.Combine(_resources, "XML"), Path.Combine(_bundleFolder, "xml"));
		using (ZipArchive _bytes = ZipFile.Open(Path.Combine(_bundleFolder, "bytes"), ZipArchiveMode.Create))
		{
			foreach (string _file in Directory.GetFiles(Path.Combine(_resources, "BIN"), "*.xml"))
			{
				XmlDocument _document = new XmlDocument();
				_document.Load(_file);
				object _table = new XmlSerializer(typeof(CharBasic).Assembly.GetType(_document.DocumentElement.Name, true)).Deserialize(new XmlNodeReader(_document));
				using (Stream _entry = _bytes.CreateEntry(Path.GetFileNameWithoutExtension(_file) + ".bytes").Open())
				{
					new BinaryFormatter().Serialize(_entry, _table);
				}
			}
		}
		string _oldURL = AssetBundleManager.BaseDownloadingURL;
		AssetBundleManager.ReGameInit();
		ResourceManager.ReGameInit();
		AssetBundleManager.BaseDownloadingURL = _bundleFolder + "/";
		try
		{
			CharInvenBasic _knight = new CharInvenBasic(1, 1011, 10, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0);
			Assert.Equal("Knight", _knight.GetCharBasic()._name);
			Assert.Equal(10101, _knight.GetSkillBasic()._code);

			BattleCharData _battleChar = new BattleCharData();
			_battleChar.SetBattleChar(1011, 10, 1, 0, 0, 0, 0, 0, 0, 0, 1);
			Assert.Equal(2100f, _battleChar.GetMaxHealth());
		}
		finally
		{
			AssetBundleManager.ReGameInit();
			ResourceManager.ReGameInit();
			CharInfoData.ReGameInit();
			SkillInfoData.ReGameInit();
			CharBalanceData.ReGameInit();
			CostumeData.ReGameInit();
			BuffInfoData.ReGameInit();
			LocalTextData.ReGameInit();
			AssetBundleManager.BaseDownloadingURL = _oldURL;
		}
	}
}
