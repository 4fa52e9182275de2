/*
 * Root of the voice XML, whose file name suffix depends on the voice setting.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class StoryTalkDataVoiceList
{
	[XmlElement( Type=typeof( StoryTalkDataVoiceBasic ) ) ] 
		public List<StoryTalkDataVoiceBasic> _itemList;
}
