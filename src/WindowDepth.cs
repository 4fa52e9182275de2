/*
 * Holds one public panel depth value and has no logic of its own.
 */
using UnityEngine;
public class WindowDepth : MonoBehaviour
{
	public int _penelDepth;
}
