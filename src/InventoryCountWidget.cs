/*
 * Each time it is enabled, shows the character or soul item inventory as "current/max", e.g.
 * "37/50". Any other configured type hides the object instead.
 */
using UnityEngine;

public class InventoryCountWidget : MonoBehaviour
{
	public UILabel _labelInvenStatus  = null;
	public ElementType _invenType = ElementType.ET_END;
		
	private void OnEnable()
	{
		int _current = 0;
		int _max = 0;
		switch( _invenType )
		{
			case ElementType.ET_CHAR :
				_current = CharInvenManager.GetCount();
				_max = UserDataManager.UserData.GetMaxCharInventory();
				break;
				
			case ElementType.ET_SOUL_ITEM:
				_current = SoulItemInvenManager.GetCount();
				_max = UserDataManager.UserData.GetMaxSoulItemInventory();
				break;
			
			default :
				gameObject.SetActive(false);
				return;
		}
				
		_labelInvenStatus.text = string.Format( "{0}/{1}", _current, _max );
	}	
}
