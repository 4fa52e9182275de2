/// <summary>
/// One prologue step read from XML, with per-language voice names; PrologSetBasicList fills _text
/// and _textVoice after loading.
/// </summary>
public class PrologSetBasic  {	
	public int    _step;		// 시놉시스 번호
	public int    _type;	// 시놉시스 타입
	
	public string _bgm			= "none";
	public string _textVoiceKOR	= "none";
	public string _textVoiceJAP	= "none";
	public string _textVoiceENG	= "none";
	public string _name;
	public int    _textCode;
	public string _text			= "none";
	[System.NonSerialized]
	public string _textVoice	= "none";

	public PrologSetBasic() {
	}
}
