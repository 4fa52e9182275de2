/*
 * XML list of enchant rows, each _itemList element an EnchantBasic.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class EnchantBasicList
{
	[XmlElement(Type = typeof(EnchantBasic))]
	public List<EnchantBasic> _itemList;
}
