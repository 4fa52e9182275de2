using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Enchant costs of an equipment: the first enchant costs _goldValue gold, the enchant after n
/// done ones costs the n-th entry of _growthGold ('*'-separated; the last entry repeats), and a
/// reset costs _resetDiamondCount diamonds. An equipment's _enchantGrowthIndex names its row by _index.
/// </summary>
public class EnchantGrowthBasic
{
	public int _index;
	public int _goldValue;
	public int _resetDiamondCount;
	public int _maxEnchantCount;
	public string _growthGold = string.Empty;

	[XmlElement(Type = typeof(EnchantResource))]
	public List<EnchantResource> _resourceList = new List<EnchantResource>();

	public List<EnchantResource> GetResourceInfoeList()
	{
		return _resourceList;
	}

	/// <summary>
	/// The enchants done when _extendsCount are left.
	/// </summary>
	public int GetEnchantCount(int _extendsCount)
	{
		return _maxEnchantCount - _extendsCount;
	}

	public int GetGrowthGold(int _enchantCount)
	{
		string[] _split = _growthGold.Split('*');
		int _gold;
		if (_enchantCount < 0 || int.TryParse(_split[System.Math.Min(_enchantCount, _split.Length - 1)], out _gold) == false)
			return _goldValue;

		return _gold;
	}
}
