using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The arena AI table: the map that AI battles are fought on and the AI opponents of the PvE mode.
/// </summary>
public class ArenaBattleAIBasicList
{
	public int _arenaBattleMapIndex = 0;

	[XmlElement(typeof(ArenaBattleAIBasic))]
	public List<ArenaBattleAIBasic> _itemList = new List<ArenaBattleAIBasic>();
}
