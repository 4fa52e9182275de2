/*
 * Opens the battle count window under the Modals object, forwarding the chosen mode through
 * SendMessage. The prefab is created on the first call and reused afterwards.
 */
using UnityEngine;

public class CreateBattleCountWindow : MonoBehaviour
{
	GameObject _objectBattleCountWindow;

	void OnClickTotalBattleCount(BattleModeType _showType)
	{
		// Only the first call instantiates. Later calls reuse the hidden window.
		if(_objectBattleCountWindow == null)
		{
			if((bool)FindObjectManager.instance)
			{
				GameObject _modals = FindObjectManager.instance.GetObject("Modals");
				
				if(_modals == null)
				{
					UnityEngine.Debug.LogWarning("null Exception! Modals");
					return;
				}
				
				_objectBattleCountWindow = GameObject.Instantiate(Resources.Load("Prefabs/BattleCountWindow/BattleCountWindow", typeof(GameObject))
				                                                  , Vector3.zero, Quaternion.identity) as GameObject;

				Transform _mTransform = _objectBattleCountWindow.transform;
				// Parenting under Modals, then resetting scale and position, keeps the prefab's
				// layout inside the modal layer.
				_mTransform.parent = _modals.transform;
				_mTransform.localScale = Vector3.one;
				_mTransform.localPosition = Vector3.zero;
				// Kept inactive until it is shown with data below.
				_objectBattleCountWindow.SetActive(false);
			}
		}
		
		_objectBattleCountWindow.SetActive(true);
		_objectBattleCountWindow.SendMessage("SetBattleCountWindow", _showType);
	}
}
