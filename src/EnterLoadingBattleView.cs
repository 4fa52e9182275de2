/*
 * Sets up the battle loading layout on wake. It shows the background chosen by the loading
 * manager, then looks up a tip for the current battle mode and stage. When a tip exists, its
 * localized text is shown and its optional prefab is attached under this object.
 */
using UnityEngine;

public class EnterLoadingBattleView : MonoBehaviour
{
	public GameObject	_objectBack;

	public UILabel		_labelTipMent;

	public GameObject	_npcTipImage1;
	public GameObject	_npcTipImage2;

	void Awake()
	{
		// 배경화면 설정
		_objectBack.SetActive( true );
		_objectBack.SendMessage( "ChangeSpriteByPath", LoadingManager.GetLoadBackground() );

		_labelTipMent.text = string.Empty;

		LoadingTipBasic _tipBasic = LoadingTipData.GetTipMent( BattlePlayManager.GetBattleModeType()
		                                                      , UserCampaignManager.GetStageNumber( 0, 0 ) );
		if( _tipBasic != null )
		{
			_labelTipMent.text = LocalTextData.GetLocalText( _tipBasic._helpCode );

			// 팁 프리팹 정보 활성화
			if( string.IsNullOrEmpty( _tipBasic._prefabs ) == false && _tipBasic._prefabs != "none" )
			{
				// Empty or "none" prefab names mean a text-only tip; otherwise the bundle copy is
				// tried first, then the local resource.
				GameObject _object = ResourceManager.LoadBundleToGameObject( BundleType.Prefab, _tipBasic._prefabs );
				if( _object == null )
				{
					_object = Instantiate( Resources.Load( "Prefabs/LoadingTipAppPatch/" + _tipBasic._prefabs ) ) as GameObject;
				}

				if( _object != null )
				{
					_object.SetActive( true );
					
					Transform tr = _object.transform;

					tr.parent		= transform;
					tr.localScale	= Vector3.one;
					tr.localPosition = Vector3.one;
				}
			}
		}
	}
}
