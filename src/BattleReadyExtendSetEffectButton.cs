/*
 * On Awake, writes into _labelCount a localized caption in the _bbFront color, closed by the NGUI
 * end tag, followed in the _bbBack color by the number of deck set effects for the current mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleReadyExtendSetEffectButton : MonoBehaviour
{
    public UILabel          _labelCount;

    public string           _bbFront = "[ffd718]";
    public string           _bbBack = "[ffffff]";
    private string          _bbEnd = "[-]";

	void Awake()
	{
		List<CharDeckSetBasic> battleList = CharInvenManager.CreateDeckSetEffect(BattlePlayManager.IsTerritorialExpansion());
        
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Length = 0;
        sb.Append(_bbFront).Append(LocalTextData.GetLocalText(102)).Append(_bbEnd);
        sb.Append(_bbBack).Append(battleList.Count);
        _labelCount.text = sb.ToString();
	}
}
