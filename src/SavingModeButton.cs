/*
 * Forwards a saving-mode button press to the saving-mode controller when one exists.
 */
using UnityEngine;

public class SavingModeButton : MonoBehaviour {

	public void OnClickSavingMode () // 절전모드 선택창 버튼
    {
        if (SavingModeControll.instance != null)
        {
            SavingModeControll.instance.OnClickSavingMode();
        }
	}
}
