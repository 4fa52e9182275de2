/*
 * Shows one custom deck save slot: its name in an editable input box, its deck cost and a
 * selection highlight. The owning list sends SetEventTrigger, SetSaveDeck and then OnSelectButton
 * with the selected slot number. A click reports this deck's slot number back through
 * OnButtonSelect. A submitted name is checked before it is stored on the deck.
 */
using UnityEngine;

/// <summary>
/// 커스텀덱 세이브 버튼
/// </summary>
public class CustomDeckSaveButton : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////////////////
	///내부 설정
	////////////////////////////////////////////////////////////////////////////////////
	private GameObject	_objectEventTrigger = null;		// 이곳으로 이벤트를 보내준다.
	public GameObject	_objectSelect;					// 선택된
	public UILabel		_labelCost;						// 라벨모금
	public UIInput		_uiInputBox;					// 입력 텍스트박스

	////////////////////////////////////////////////////////////////////////////////////
	///내부 설정
	////////////////////////////////////////////////////////////////////////////////////
	private CustomDeckBasic _customDeckBasic = null;	// 데이터


	/// <summary>
	/// 세이브덱을 설정한다
	/// </summary>
	private void SetSaveDeck( CustomDeckBasic _basic )
	{
		// The deck is stored even when it is null, and the early return then leaves the labels
		// with whatever they showed before.
		_customDeckBasic = _basic;

		if ( null == _customDeckBasic )	return;


		string		strName = _customDeckBasic.GetNewName();

		// With no new name, a default is built from local text 10041 followed by the slot number.
		if ( true == string.IsNullOrEmpty( strName ) )
			strName = LocalTextData.GetLocalText( 10041 ) + _customDeckBasic.GetSlotNumber().ToString();

		_uiInputBox.value = strName;
		// The label is written as well because OnInputSubmit reads the name from the label text,
		// not from value.
		_uiInputBox.label.text = strName;
		_labelCost.text = _customDeckBasic.GetDeckCost().ToString();
	}

	/// <summary>
	/// 이벤트 트리거를 설정해준다
	/// </summary>
	private void SetEventTrigger( GameObject _go )
	{
		_objectEventTrigger = _go;
	}

	/// <summary>
	/// 슬롯 버튼을 선택한다
	/// </summary>
	private void OnSelectButton( int _selectSlotNum )
	{
		// Only the slot whose number equals the broadcast selection shows its highlight, and every
		// other slot hides it.
		if ( _selectSlotNum == _customDeckBasic.GetSlotNumber() )
			_objectSelect.SetActive( true );
		else
			_objectSelect.SetActive( false );
	}

	/// <summary>
	/// 내 슬롯이 선택되어었다
	/// </summary>
	public void OnSelectClick()
	{
		_objectEventTrigger.SendMessage( "OnButtonSelect", _customDeckBasic.GetSlotNumber() );
	}


	public void OnInputSubmit()
	{
		// 공백은 체크해준다.
		if ( true == ChatInfoData.IsStringBlackSpace( _uiInputBox.label.text ) && null != FindObjectManager.instance )
		{
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( ChatInfoData.Data._localTextBlackSpace, null, MsgBoxType.MSG_TIMECLOSE, 1.5f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
			return;
		}

		// 지원언어가 아닌경우
		if ( false == ChatInfoData.IsSupportLanguageCheck( _uiInputBox.label.text ) && null != FindObjectManager.instance )
		{
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 2792 ), null, MsgBoxType.MSG_TIMECLOSE, 1.5f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
			return;
		}

		// This line is reached only when neither the blank check nor the language check returned
		// early.
		_customDeckBasic.SetSlotName( _uiInputBox.label.text, true );
	}

	public void OnInputChange()
	{
	}
}
