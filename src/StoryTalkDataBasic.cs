/*
 * A talk line and its container, read from a binary file. Each line names left and right NPC
 * images, a background, and text codes for the speaker name and the script. After loading,
 * SetLocalText replaces those codes with text from StoryData, and a code of 0 becomes the literal
 * "none" instead of a lookup. The indexer returns null for an out-of-range position rather than
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Xml;

[Serializable]
public class StoryTalkDataBasic
{
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _code;						// 코드
	[XmlElement( Type=typeof( string ) )] [DefaultValue("npc1_1")] public string _leftNpcPath = "npc1_1";
	[XmlElement( Type=typeof( string ) )] [DefaultValue("npc10_5")] public string _rightNpcPath = "npc10_5";
	[XmlIgnore] public string _speakNpcName = string.Empty;
	[XmlIgnore] public string _speakNpcScript = string.Empty;

    [XmlElement(Type = typeof(string))]
    [DefaultValue("BackgroundGUI2*map10s")]
    public string _talkBackGround = "BackgroundGUI2*map10s";
	[XmlElement( Type=typeof( int ) )] [DefaultValue(1)] public int _speakNpcNameCode = 1;
	[XmlElement( Type=typeof( int ) )] [DefaultValue(2001)] public int _speakNpcScriptCode = 2001;
}

[Serializable]
public class StoryTalkDataList
{
	[XmlElement( Type=typeof( StoryTalkDataBasic ) ) ] 
		public List<StoryTalkDataBasic> _itemList;

    /// <summary>
    /// Valid positions run from 0 to Count - 1; with 3 lines, index 3 or -1 returns null.
    /// </summary>
    public StoryTalkDataBasic this[int index]
    {
        get
        {
            if (index < 0 || index > Count-1)
            {
                return null;
            }
            return _itemList[index];
        }
    }

    public int Count
    {
        get
        {
            return _itemList.Count;
        }
    }
	
	public void SetLocalText()
	{
		for( int i=0; i<_itemList.Count; ++i )
		{
			if( _itemList[i]._speakNpcNameCode == 0 )
			{
				_itemList[i]._speakNpcName = "none";
			}
			else
			{
				_itemList[i]._speakNpcName = StoryData.GetStroyTalkDataListText( _itemList[i]._speakNpcNameCode );
			}

			if( _itemList[i]._speakNpcScriptCode == 0 )
			{
				_itemList[i]._speakNpcScript = "none";
			}
			else
			{
				_itemList[i]._speakNpcScript = StoryData.GetStroyTalkDataListText( _itemList[i]._speakNpcScriptCode );
			}
		}
	}
}
