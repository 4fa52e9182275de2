/*
 * XML list of enchant growth rows, each element an EnchantGrowthBasic.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class EnchantGrowthBasicList
{
	[XmlElement(Type = typeof(EnchantGrowthBasic))]
	public List<EnchantGrowthBasic> _itemList;
}
