/*
 * Starts or stops the focus sprite by sending it OnPlay or OnStop, chosen by the flag.
 */
using UnityEngine;

public class AttendanceFocusEffect : MonoBehaviour
{
	public GameObject _objectFocusSprite;

	private void SetFocusFlicker(bool _isFlicker)
	{
		if (_isFlicker)
		{
			_objectFocusSprite.SendMessage("OnPlay");
		}
		else
		{
			_objectFocusSprite.SendMessage("OnStop");
		}
	}
}
