/*
 * Entry window for account switching that opens the code-interaction popup. Issuing a code reuses
 * the stored code while time remains, or requests a new one first. Entering a code sends SetData
 * with zero seconds, which opens the popup in enter-code mode.
 */
using UnityEngine;

public class UserAccountChangeWindow : MonoBehaviour 
{
	public GameObject	_objectCodeInteraction;

	/// <summary>
	/// 코드발급
	/// </summary>
	public void OnClickCodeIssuance()
	{
		// Zero means no live code, so a new one is requested and SetCodeIssuance runs on
		// completion.
		if( UserDataManager.AccountChangeRemainSeconds == 0 )
		{
			WebServerModule.instance.Request( new UserAccountChangeCodeRequest( OnCompleteCodeIssuance ) );
		}
		else
		{
			SetCodeIssuance();
		}
	}

	/// <summary>
	/// 코드입력
	/// </summary>
	public void OnClickEnterCode()
	{
		if( true == AppLocaleData.IsGlobal() )
		{
			// In the global locale, a platform login type of -1 blocks code entry and shows a
			// message box instead.
			if( -1 == UserDataManager.UserData.GetPlatformLoginType() )
			{
				if( null != FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(656),null, MsgBoxType.MSG_SHADOW_OK ) );
				return;
			}
		}

		_objectCodeInteraction.SetActive( true );
		_objectCodeInteraction.SendMessage( "SetData", new UserAccountChangeCodeInfo( 0, string.Empty ) );
	}

	/// <summary>
	/// 코드발급 상세 set
	/// </summary>
	private void SetCodeIssuance()
	{
		_objectCodeInteraction.SetActive( true );
		// The popup reads the remaining seconds and code from UserDataManager at this moment.
		_objectCodeInteraction.SendMessage( "SetData", new UserAccountChangeCodeInfo( UserDataManager.AccountChangeRemainSeconds, UserDataManager.AccountChangeCode ) );
	}

	/// <summary>
	/// 코드발급 완료
	/// </summary>
	private void OnCompleteCodeIssuance()
	{
		SetCodeIssuance();
	}
	
}
