/*
 * Handles one soul item shop tab button: a click asks the shop window to select this tab's index,
 * and the selection comes back through the tab list as SelectGoodsTabIndex, so only the matching
 * button shows its select line.
 */
using UnityEngine;

public class SoulItemShopTabButton : MonoBehaviour 
{
	public GameObject _objectSoulItemShopWindow;
	public GameObject _objectSelectLine;
	
	public UILabel _labelTitle;
	public UILabel _labelTitle2;
	
	public int _goodsTabIndex;

  	public void OnClickGoodsTab()
  	{
		_objectSoulItemShopWindow.SendMessage("SelectGoodsTab", _goodsTabIndex);		
	}

	void SelectGoodsTabIndex(int _index)
	{
		if(_goodsTabIndex != _index)
		{
			_objectSelectLine.SetActive(false);
		}
		else
		{
			_objectSelectLine.SetActive(true);
		}
	}

	void SetTitleName(string _text)
	{
		_labelTitle.text = _text;
		_labelTitle2.text = _text;
	}
	
	void SetTabIndex(int _index)
	{
		_goodsTabIndex = _index;
	}
}
