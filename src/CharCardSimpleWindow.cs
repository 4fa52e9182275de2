/*
 * Fills a compact character card. Each setter activates the viewer, ability info and skill info
 * objects and sends them the same BattleCharData. The world-boss variant changes the viewer and
 * ability messages, while skills use the regular message in both.
 */
using UnityEngine;

public class CharCardSimpleWindow : MonoBehaviour 
{
	public GameObject _objectAbilltyInfo;
	public GameObject _objectSkillInfo;
	public GameObject _objectCharacterViewer;

	void SetCharacterSimpleData(BattleCharData _charData)
	{
		_objectCharacterViewer.SetActive(true);
		_objectCharacterViewer.SendMessage("SetBattleCharData", _charData);
		
		_objectAbilltyInfo.SetActive(true);
		_objectAbilltyInfo.SendMessage("SetAbilltyByBattleCharData", _charData);
		
		_objectSkillInfo.SetActive(true);
		_objectSkillInfo.SendMessage("SetSkillByBattleCharData", _charData);
	}

	void SetWorldBossSimpleData(BattleCharData _charData)
	{
		_objectCharacterViewer.SetActive(true);
		_objectCharacterViewer.SendMessage("SetWorldBossBattleCharData", _charData);
		
		_objectAbilltyInfo.SetActive(true);
		_objectAbilltyInfo.SendMessage("SetAbilltyByWorldBossBattleCharData", _charData);

		_objectSkillInfo.SetActive(true);
		_objectSkillInfo.SendMessage("SetSkillByBattleCharData", _charData);
	}

	/// <summary>
	/// Activates nothing and sends only the default message to the ability object.
	/// </summary>
	void SetWorldBossDefaultData()
	{
		_objectAbilltyInfo.SendMessage("SetAbilltyWorldBossDefaultData");
	}
}
