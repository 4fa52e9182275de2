/*
 * Holds the prologue steps and, after deserialization, fills in their display text and voice.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class PrologSetBasicList  {	
	[XmlElement(Type = typeof(PrologSetBasic))]
	public List<PrologSetBasic> _itemList;
	
	public PrologSetBasicList() {
	}

	public void SetLocalText() {
		for (int i = 0 ; i < _itemList.Count ; i++) {
			// Text code 0 gives an empty string, -1 gives "none", and any other code is looked up
			// through PrologSetData.GetLocalText.
			if (_itemList[i]._textCode == 0)
				_itemList[i]._text = string.Empty;
			else if (_itemList[i]._textCode == -1)
				_itemList[i]._text = "none";
			else
				_itemList[i]._text = PrologSetData.GetLocalText(_itemList[i]._textCode);
		}
	}

	public void SetTextVoice() {
		int defaultVoiceType = AppLocaleData.Data.GetDefaultVoiceType();
		// Voice type 0 picks the Korean voice and the Japanese type picks the Japanese one; any
		// other type leaves _textVoice unchanged.
		switch (defaultVoiceType) {
		case 0:
			for ( int i=0 ; i<_itemList.Count ; i++ )
				_itemList[i]._textVoice		= _itemList[i]._textVoiceKOR;
			break;
		case (int)VoiceManager.VoiceType.kJapaness:
			for ( int i=0 ; i<_itemList.Count ; i++ )
				_itemList[i]._textVoice		= _itemList[i]._textVoiceJAP;
			break;
		}
	}
}
