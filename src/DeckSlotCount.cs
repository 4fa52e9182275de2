/*
 * Counts the filled deck slots and how many characters of each of four types they hold, and writes
 * that summary with the current deck cost and the user's maximum deck cost into three labels.
 */
using UnityEngine;

public class DeckSlotCount : MonoBehaviour
{
	public UILabel _labelCount = null;
	public UILabel _labelCost = null;
	public UILabel _labelMaxCost = null;

	void SetSlotCharCount()
	{
		int nowSlotCount = 0;
		// Counters are indexed by charBasic._type - 1, so character types 1 to 4 fill elements 0
		// to 3.
		int[] charTypeCntList = new int[4] {0,0,0,0};
		for (int i = 0; i < UserDataManager.UserData.GetMaxDeckSlot(); ++i)
		{
			CharDeckBasic deckBasic = CharDeckManager.GetCurrentDeckBasicByArray(i);
			
			// A slot is skipped if it has no deck entry, an inventory index of zero, no inventory
			// record or no character data; only slots that pass all four checks are counted.
			if(deckBasic == null)
			{
				continue;
			}
			
			if(deckBasic.GetInvenIndex() == 0)
			{
				continue;
			}
			
			CharInvenBasic targetInven = CharInvenManager.GetCharInvenByIndex(deckBasic.GetInvenIndex());
			
			if(targetInven == null)
			{
				continue;
			}
			
			CharBasic charBasic = targetInven.GetCharBasic();
			
			if(charBasic == null)
			{
				continue;
			}
			
			nowSlotCount++;
			charTypeCntList[charBasic._type-1]++;			
		}

		_labelCount.text = LocalTextData.GetLocalText(82) + nowSlotCount.ToString();
		_labelCount.text += " : " + LocalTextData.GetLocalText(163) + charTypeCntList[0].ToString();
		_labelCount.text += " " + LocalTextData.GetLocalText(164) + charTypeCntList[1].ToString();
		_labelCount.text += " " + LocalTextData.GetLocalText(165) + charTypeCntList[2].ToString();
		_labelCount.text += " " + LocalTextData.GetLocalText(166) + charTypeCntList[3].ToString();
		_labelCost.text = CharDeckManager.GetCurrentDeckCost().ToString();
		_labelMaxCost.text = LocalTextData.GetLocalText(167) + "(" + UserDataManager.UserData.GetMaxDeckCost().ToString() + ")";
	}
}
