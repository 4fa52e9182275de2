/*
 * One voice entry keyed by talk code, naming the voice sound and the background music for that
 * line.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

public class StoryTalkDataVoiceBasic
{
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _code;
	[XmlElement( Type=typeof( string ) )] [DefaultValue("Sound")] public string _textVoice;
	[XmlElement( Type=typeof( string ) )] [DefaultValue("")] public string _bgm = "none";
}
