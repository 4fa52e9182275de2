/*
 * Drives the guild creation form. It keeps the typed name and filtered introduction in fields,
 * shows a guild mark icon for the selected index, and tracks the chosen admission type.
 * CreateGuild runs its checks in order and, when the name passes the nickname check, opens a
 * yes/no box. OnMsgOk then sends GuildCreateRequest, and its success callback clears the form and
 * has the guild window reload. Disabling clears the inputs and hides the icon and mark grid, while
 * the cached values, mark index and admission type are kept for the next enable.
 */
using UnityEngine;


public class NewGuild : MonoBehaviour 
{
	public GameObject _objectGuildWindow;
	public UISprite _spriteFreedom = null;
	public UISprite _spriteAccptance = null;
	public GameObject _objectGuildMarkGrid = null;
	public UIInput _inputScriptName = null;
	public UIInput _inputScriptIntroduct = null;
	public GameObject _objectGuildCreateButton = null;
	public GameObject _objectAdmissionTypeButton = null;
	
	/// <summary>
	/// Created once in Awake and reused; SelectIndex shows or hides it.
	/// </summary>
	private GameObject _objectIcon = null;
	
	private string _valueGuildName = string.Empty;
	private string _valueGuildIntroduct = string.Empty;
	
	
	/// <summary>
	/// Sent as-is with the create request; it starts at 1 and changes only in SelectIndex.
	/// </summary>
	private int _markIndex = 1;
	private GuildAdmissionType _admissionType = GuildAdmissionType.Acceptance;
	
	public Vector3 _guildMarkPos = new Vector3(-19f, 74f, 0);
	public Vector3 _guildMarkScale = new Vector3(1.5f, 1.5f, 1f);
	
	private enum NewGuildMsgType
	{
		NONE = 0,
		CREATE_GUILD
	}
	/// <summary>
	/// Set to CREATE_GUILD only when the confirmation box opens; CreateGuild resets it at the start
	/// of every attempt.
	/// </summary>
	private NewGuildMsgType _type = NewGuildMsgType.NONE;
	
	/// <summary>
	/// Instantiates the guild icon prefab and parents it under this object before setting local
	/// position and scale, so those values are relative to it. It then disables the icon's collider
	/// and hides it until a mark is chosen.
	/// </summary>
	void Awake()
	{
		_objectIcon = Instantiate(Resources.Load("Prefabs/Icon/GuildIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;        
		Transform _transform = _objectIcon.transform;
		_transform.parent = transform;
		_transform.localPosition = _guildMarkPos;
		_transform.localScale = _guildMarkScale;

		_objectIcon.SendMessage("OnColliderEnabled", false);
		_objectIcon.SetActive(false);
	}
	
	void OnMoveScreenIn()
	{
		UpdateGuildCreateButton();
	}
	
	void OnMoveScreenOut()
	{
		
	}
	
	/// <summary>
	/// Syncs the admission toggle with the kept admission type, which starts as Acceptance, so a
	/// reopened form shows the last choice.
	/// </summary>
	void OnEnable()
	{
		_objectAdmissionTypeButton.SendMessage("SetCheck", _admissionType == GuildAdmissionType.Freedom);
		UpdateGuildCreateButton();
		_objectGuildMarkGrid.SetActive(true);
	}
	
	private void UpdateGuildCreateButton()
	{
		_objectGuildCreateButton.SendMessage("UpdateGuildButton");
	}
	
	void OnDisable()
	{
		_inputScriptName.value = string.Empty;
		_inputScriptIntroduct.value = string.Empty;
		_objectIcon.SetActive(false);
		_objectGuildMarkGrid.SetActive(false);
	}
		
	/// <summary>
	/// Stores the index even when no mark data exists for it; the icon is shown with the mark only
	/// when the lookup succeeds.
	/// </summary>
	private void SelectIndex(int _index)
	{
		_markIndex = _index;
		
		GuildMarkBasic _guildMark = GuildInfoData.GetGuildMarkBasicByIndex(_markIndex);
		if( _guildMark != null)
		{
			_objectIcon.SetActive(true);
			_objectIcon.SendMessage("SetGuildMarkBasic", _guildMark);
		}
		else 
		{
			_objectIcon.SetActive(false);
		}
	}
	
	private void SelectedGuildAdmission(bool _isFree)
	{
		if(_isFree)
		{
			_admissionType = GuildAdmissionType.Freedom;
		}
		else
		{
			_admissionType = GuildAdmissionType.Acceptance;
		}
	}
	
	
	/// <summary>
	/// The name is cached unfiltered, while the introduction handlers store the CheckChatText
	/// result.
	/// </summary>
	public void OnSubmitName()
	{
		_valueGuildName = _inputScriptName.value;
	}
	
	public void OnChangeName()
	{
		_valueGuildName = _inputScriptName.value;
	}
	
	public void OnSubmitIntroduct()
	{
		_valueGuildIntroduct = LocalTextData.CheckChatText(_inputScriptIntroduct.value);
	}
	
	public void OnChangeIntroduct()
	{
		_valueGuildIntroduct = LocalTextData.CheckChatText(_inputScriptIntroduct.value);
	}

	/// <summary>
	/// Checks run in a fixed order and stop at the first failure. The order is: user level (silent
	/// return), gold (shop prompt), empty name, a name equal to the same localized text the
	/// empty-name message uses, empty introduction, introduction over 30 characters, blank
	/// introduction, name length outside the nickname bounds, blank name, unsupported language, and
	/// finally the nickname check.
	/// </summary>
	public void CreateGuild()
	{
		_type = NewGuildMsgType.NONE;
		
		if( UserDataManager.UserData.GetLevel() < GuildInfoData.GetInfo()._guildCreateLevel ) // 유저 레벨 체크
		{
			return;
		}

		if( UserDataManager.UserData.GetGold() < GuildInfoData.GetInfo()._guildCreateGold ) // 길드 생성에 필요한 골드 체크
		{
            if (FindObjectManager.instance != null)
                FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD,false));
			return;
		}
		
		if( string.IsNullOrEmpty(_valueGuildName))
		{
            if (FindObjectManager.instance != null)
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1102), null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		if( _valueGuildName == LocalTextData.GetLocalText(1102) )
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(1102), null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		if( string.IsNullOrEmpty(_valueGuildIntroduct)) // 소개말 체크
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1105), null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		// Length is measured before line breaks are encoded, unlike MyGuild.OnClickSaveInfo, so a
		// break counts as one character here.
		if( _valueGuildIntroduct.Length > 30 ) // 소개말 체크
		{
			if (FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(3021), null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		if(ChatInfoData.IsStringBlackSpace(_valueGuildIntroduct) == true)
		{
			if (FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox( new MessageBoxData(ChatInfoData.Data._localTextBlackSpace, null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		// Both bounds are inclusive: a name exactly at the minimum or maximum nickname length
		// passes.
		if (_valueGuildName.Length < GameDefaultData._nickNameMinimumCount || _valueGuildName.Length > GameDefaultData._nickNameMaximumCount) 
		{
            if (FindObjectManager.instance != null)
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1197), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		if (ChatInfoData.IsStringBlackSpace(_valueGuildName) == true)
		{
            if (FindObjectManager.instance != null)
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(ChatInfoData.Data._localTextBlackSpace, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		// This check is skipped entirely when no FindObjectManager instance exists, and its
		// message closes itself after 1.5 seconds.
		if( !ChatInfoData.IsSupportLanguageCheck(_valueGuildName) && FindObjectManager.instance )
		{
			FindObjectManager.instance.SetMessageBox(
				new MessageBoxData(
				LocalTextData.GetLocalText(2792), null, MsgBoxType.MSG_TIMECLOSE ,1.5f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		// Only NC_OK opens the confirmation; the other listed results show a message, and any
		// unlisted result does nothing.
		switch( ChatInfoData.GetNickNameCheck(_valueGuildName))
		{
		case NickCheck.NC_OK:
			{
				_type = NewGuildMsgType.CREATE_GUILD;
				if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(string.Format("[{0}] {1} ", _valueGuildName, LocalTextData.GetLocalText(1318)),gameObject, MsgBoxType.MSG_YESNO,0f,2187, 1693));
			}
			break;
		case NickCheck.NC_KOR_JAMO:
			{
				if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(67), null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		case NickCheck.NC_SPECIAL_STRING:
			{
				if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(68), null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		case NickCheck.NC_BLOCK_NICK:
			{
				if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(3001), null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}
	}

	/// <summary>
	/// Success callback of the create request: clears the inputs and lets the guild window load the
	/// new guild.
	/// </summary>
	void CreateSuccesGuild()
	{
		_inputScriptName.value = string.Empty;
		_inputScriptIntroduct.value = string.Empty;
		_objectGuildWindow.SendMessage("GetGuildInfo");
	}

	/// <summary>
	/// Encodes line breaks in the introduction as &lt;En&gt; only at send time; the admission type
	/// is sent as its integer value along with the mark index.
	/// </summary>
	void OnMsgOk()
	{
		if( _type == NewGuildMsgType.CREATE_GUILD)
		{
            string _intro = _valueGuildIntroduct.Replace("\n", "<En>").Replace(System.Environment.NewLine, "<En>");
			WebServerModule.instance.Request(new GuildCreateRequest(_valueGuildName, _intro,(int)_admissionType, _markIndex, CreateSuccesGuild));
		}
	}
	
	/// <summary>
	/// Declining the confirmation clears the pending create so a later Ok sends nothing.
	/// </summary>
	void OnMsgX()
	{
		_type = NewGuildMsgType.NONE;
	}
	
	
}
