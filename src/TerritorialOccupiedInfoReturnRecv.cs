/*
 * A MonoBehaviour whose body is empty and declares no fields or methods.
 */
using UnityEngine;

public class TerritorialOccupiedInfoReturnRecv : MonoBehaviour
{

}
