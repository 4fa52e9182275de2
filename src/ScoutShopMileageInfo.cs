/*
 * Shows the mileage a purchase grants, formatted so that 5 becomes "(+5)" and hidden when the
 * value is zero or less, along with the mileage held. The held amount comes from the inventory
 * entry for the mileage code and shows "0" when there is no entry.
 */
using UnityEngine;

public class ScoutShopMileageInfo : MonoBehaviour 
{
	public GameObject _objectGetMileageCount;
	public GameObject _objectCurrentMileageCount;

	void SetData( int _getMileageCount )
	{
		if(_getMileageCount > 0)
		{
			_objectGetMileageCount.SetActive(true);
			_objectGetMileageCount.SendMessage("SetText", string.Format("(+{0})",_getMileageCount ) );
		}
		else
		{
			_objectGetMileageCount.SetActive(false);
		}

		// 보유 마일리지 정보를 받아온다
		ItemInvenBasic _itemInvenBasic = ItemInvenManager.GetItemInvenByCode(MileageData.GetMileageCode(),1);
		// 보유 마일리지가 없으면 0
		if(null != _itemInvenBasic)
		{
			_objectCurrentMileageCount.SendMessage("SetText", _itemInvenBasic.GetCount().ToString() );
		}
		else
		{
			_objectCurrentMileageCount.SendMessage("SetText", "0");
		}
	}
}
