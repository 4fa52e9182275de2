/*
 * Both Unity callbacks are empty, so this component does nothing per frame.
 */
using UnityEngine;

public class Top1stRankingGrid : MonoBehaviour {
		
	void Start () {
	}
	
	void Update () {
	}
}
