/*
 * Sets up the soul item shop tab buttons from shop data and keeps their selection highlight in
 * step. SetSoulItemTabButton pairs tab icons with tab titles, shows one button per tab with tab
 * indices starting at 1, hides the rest, and then lays the shown buttons out. If the icon and
 * title counts differ it shows a message box and leaves the buttons untouched. CurrentSelectIndex
 * forwards the selected tab to each active button.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulItemShopTabButtonList : MonoBehaviour 
{
	public GameObject[] _objectTabButtonList;
	
	public bool _useTabSort;
	public float _distanceX;

	void SetSoulItemTabButton()
  	{
		List<string> _tabIconList	= ShopGoodsData.GetTabIconList(ShopType.ST_SOULITEM);
        List<string> _tabTitleList	= ShopGoodsData.GetTabTitleListByShopType(ShopType.ST_SOULITEM, (int)ShopTabMainType.STMT_SOULITEM);

		if(_tabIconList.Count != _tabTitleList.Count)
		{
			if(FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(" 아이콘과 이름의 갯수가 틀립니다 _tabIconList : " + _tabIconList.Count.ToString() + "  _tabTitleList : " + _tabTitleList.Count.ToString(),
					                                                        null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		
		int _buttonIndex = 0;
		// Tabs with data fill buttons from index 0 upward, so _buttonIndex equals i for every
		// shown button and ends as the shown count.
		for(int i = 0 ; i < _objectTabButtonList.Length ; ++i)
		{
			if(i >= _tabIconList.Count)
			{
				_objectTabButtonList[i].SetActive(false);
				continue;
			}
			else
			{
				_objectTabButtonList[_buttonIndex].SetActive(true);
			}
		
			// Each message reaches any component on that button that defines the method, such as
			// the index and title setters of SoulItemShopTabButton and the goods-tab setter of
			// SoulItemShopTabButtonCheckNew.
			_objectTabButtonList[_buttonIndex].SendMessage("SetTabIndex", i+1);
			_objectTabButtonList[_buttonIndex].SendMessage("SetGoodsTabIndex", i+1);
			_objectTabButtonList[_buttonIndex].SendMessage("SetTitleName", _tabTitleList[i]);
			_objectTabButtonList[_buttonIndex].SendMessage("ChangeSpriteByPath", _tabIconList[i]);
			
			++_buttonIndex;
		}

		SetButtonPosition(_buttonIndex);
	}

	void SetButtonPosition(int _tabButtonIndex)
	{
		if(_useTabSort)
		{
			Transform _listParent = this.transform;
			// Centres the row: with 4 buttons and a _distanceX of 100 the parent moves to 150
			// while the buttons sit at 0, -100, -200 and -300.
			_listParent.localPosition = new Vector3((_tabButtonIndex-1)*(_distanceX*0.5f), _listParent.localPosition.y, _listParent.localPosition.z);
			
			for(int i = 0 ; i < _objectTabButtonList.Length ; ++i)
			{
				// activeInHierarchy also depends on this object's parents, so buttons are only
				// repositioned while the list itself is active.
				if(_objectTabButtonList[i].activeInHierarchy == false)
				{
					continue;
				}
				
				_listParent = _objectTabButtonList[i].transform;
				float _xPos = -_distanceX * i; 
				_listParent.localPosition = new Vector3(_xPos, 0.0f, 0.0f);
			}
		}
	}

	void CurrentSelectIndex(int _goodsTabIndex)
	{
		for(int i = 0, max = _objectTabButtonList.Length ; i < max ; ++i)
		{
			if(_objectTabButtonList[i] == null)
			{
				continue;
			}

			if(_objectTabButtonList[i].activeSelf)
			{
				_objectTabButtonList[i].SendMessage("SelectGoodsTabIndex", _goodsTabIndex);			
			}
		}
	}
}
