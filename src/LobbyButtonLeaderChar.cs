/*
 * Shows the leader character's icon on the lobby button. OnEnable sets the icon, clears
 * UserDataManager.LeaderCharChange and restarts LeaderCharCompare. That loop checks the flag every
 * _coroutineSec seconds and redraws the icon once for each time the flag is raised.
 */
using UnityEngine;
using System.Collections;

public class LobbyButtonLeaderChar : MonoBehaviour
{
	public GameObject		_objectSprite			= null;

	private float			_coroutineSec			= 1.0f;

	void OnEnable()
	{
		// 대표 캐릭터 세팅
		SetLeader();

		// 대표 변경 초기화
		UserDataManager.LeaderCharChange			= false;

		// LeaderCharCompare 실행
		StopAllCoroutines();
		// StopAllCoroutines runs first so that repeated enables never leave more than one polling
		// loop running.
		StartCoroutine( "LeaderCharCompare" );
	}

	void SetLeader()
	{
		// If the inventory entry, its char basic or its design basic is missing, the gap is logged
		// and the current icon is left untouched.
		CharInvenBasic		_tempCharInven	= CharInvenManager.GetCharInvenByIndex( UserDataManager.UserData.GetLeaderChar() );

		if( _tempCharInven == null )
		{
			GameUtil.Log( "LeaderCharCompare CharInvenBasic is null :" + UserDataManager.UserData.GetLeaderChar() );
			return;
		}

		if( _tempCharInven.GetCharBasic() == null )
		{
			GameUtil.Log( "LeaderCharCompare CharInvenBasic.GetCharBasic() is null : " + _tempCharInven.GetCode() );
			return;
		}

		if( _tempCharInven.GetCharDesignBasic() == null )
		{
			GameUtil.Log( "SetProfileGetLeaderCharBasic Fail" );
			return;
		}

		if( _objectSprite != null && !_objectSprite.activeSelf )
			_objectSprite.SetActive( true );

		_objectSprite.SendMessage( "ChangeSpriteByPath", _tempCharInven.GetCharDesignBasic()._uiIconImageName );
	}

	// LeaderCharList 비교
	IEnumerator LeaderCharCompare()
	{
		while ( true )
		{
			if( UserDataManager.LeaderCharChange )
			{
				UserDataManager.LeaderCharChange = false;

				// 로그인 후 대표캐릭터 변경시 대표 캐릭터 변경
				SetLeader();
			}

			yield return new WaitForSeconds( _coroutineSec );
		}
	}
}
