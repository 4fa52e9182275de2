/*
 * Hides both the attack and defense objects when a replay is set.
 */
using UnityEngine;

public class GameWidgetCustom : MonoBehaviour {

    public GameObject _objectAttack;
    public GameObject _objectDefense;

	void SetReplay()
    {
        _objectAttack.SetActive(false);
        _objectDefense.SetActive(false);
    }
}
