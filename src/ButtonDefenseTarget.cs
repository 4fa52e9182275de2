/*
 * Component with no fields or methods; attached to an object it adds no behaviour.
 */
using UnityEngine;

public class ButtonDefenseTarget : MonoBehaviour {

}
