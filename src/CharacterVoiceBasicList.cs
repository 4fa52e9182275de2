/*
 * Holds voice data for character prefabs and the list that contains it; the string 'none' marks an
 * empty slot. SetVoiceFileList gathers the filled voice slots into a list once.
 * GetRandVoiceFileName picks one of them at random, so it returns 'none' until SetVoiceFileList
 * has run.
 */
using System.Collections.Generic;

public class CharacterVoiceBasic
{
	public int _actorName;

	public string _prefabName = "none";

	public string _voice1 = "none";

	public string _voice2 = "none";

	public string _voice3 = "none";

	public string _matching = "none";

	public string _battleResult = "none";

	[System.NonSerialized]
	public List<string> _voiceFileNameList;

	public void SetVoiceFileList()
	{
		if (this._voiceFileNameList == null)
		{
			this._voiceFileNameList = new List<string>();
		}
		// A list that is already filled is kept as it is, so later changes to the voice fields are
		// not picked up.
		if (this._voiceFileNameList.Count != 0)
		{
			return;
		}
		if (this._voice1 != null && this._voice1 != "none")
		{
			this._voiceFileNameList.Add(this._voice1);
		}
		if (this._voice2 != null && this._voice2 != "none")
		{
			this._voiceFileNameList.Add(this._voice2);
		}
		if (this._voice3 != null && this._voice3 != "none")
		{
			this._voiceFileNameList.Add(this._voice3);
		}
	}

	public string GetRandVoiceFileName()
	{
		if (this._voiceFileNameList == null || this._voiceFileNameList.Count <= 0)
		{
			return "none";
		}
		// The integer overload of Range excludes its upper bound, so the index runs from 0 to
		// Count-1.
		int index = UnityEngine.Random.Range(0, this._voiceFileNameList.Count);
		return this._voiceFileNameList[index];
	}
}
public class CharacterVoiceBasicList
{
	[System.Xml.Serialization.XmlElement(typeof(CharacterVoiceBasic))]
	public List<CharacterVoiceBasic> _itemList;

	public string _soulItem5starget = "none";

	public string _character5starget = "none";
}
