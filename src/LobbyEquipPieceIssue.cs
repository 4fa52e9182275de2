/*
 * Keeps the issue marker in step with ItemInvenManager.IsEquipPieceSummonPossible, checking once a
 * second while enabled. Enabling restarts the loop and disabling stops it.
 */
using UnityEngine;
using System.Collections;

public class LobbyEquipPieceIssue : MonoBehaviour
{
	public GameObject			_objectIssue		= null;
	
	void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine( "CheckIssueProcess" );
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	IEnumerator CheckIssueProcess()
	{
		while ( true )
		{
			// 이슈가 남아있으면 오브젝트 표시
			_objectIssue.SetActive( ItemInvenManager.IsEquipPieceSummonPossible() );
			yield return new WaitForSeconds( 1.0f );
		}
	}
}
