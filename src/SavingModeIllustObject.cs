/*
 * Component whose only member is an empty Awake.
 */
using UnityEngine;

public class SavingModeIllustObject : MonoBehaviour
{
	void Awake()
	{
	}
}
