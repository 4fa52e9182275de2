/*
 * Runs the nickname creation screen. Awake loads an NPC prefab into the panel. In non-KOR builds
 * it also shows a region button and opens the region window if no region has been chosen yet. OnOK
 * checks the typed name in a fixed order and shows a message box at the first failure; a passing
 * name gets a yes/no confirmation box. OnMsgOk sends a NewbieIDRequest with two callbacks:
 * AlreadyNickName reports a taken name and allows another try, and SetNewNickName ends the prolog
 * text and fades the panel out. The _nickNameCreating flag blocks repeated submissions while a
 * request is pending.
 */
using UnityEngine;
using System.Collections;

public class CreateNickName : MonoBehaviour {

	public GameObject _objectSelectRegionWindow;
	public GameObject _objectInput;
	public UIInput _inputScript;
	public UIPanel _panel;
	public GameObject _objectMsgBox;
	public GameObject _objectPrologManager;
	public GameObject _objectCreateNickText;
	public GameObject _objectSelectRegionButton;
	public string _npcName = "npc1_6";
	private GameObject _objectNPC;
	/// <summary>
	/// Set by OnMsgOk before the request is sent. OnOK returns early while it is true. Only
	/// AlreadyNickName clears it, so after a successful SetNewNickName it stays set while the panel
	/// fades away.
	/// </summary>
	private bool _nickNameCreating = false;

	private void Awake()
	{
		_inputScript.defaultText = LocalTextData.GetLocalText(1675);

		// The NPC is reparented under the panel with unit scale and zero local position. If the
		// bundle load returns null, the screen carries on without an NPC.
		_objectNPC = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _npcName);
		if (_objectNPC != null)
		{
			Transform npcTransform = _objectNPC.transform;
			npcTransform.parent = _panel.transform;
			npcTransform.localScale = Vector3.one;
			npcTransform.localPosition = Vector3.zero;
			_objectNPC.SetActive(true);
		}

		if (AppLocaleData.IsKORBuild())
		{
			_objectCreateNickText.SetActive(true);
			_objectSelectRegionButton.SetActive(false);
		}
		else
		{
			_objectCreateNickText.SetActive(false);
			_objectSelectRegionButton.SetActive(true);
			_objectSelectRegionButton.SendMessage("SetText", AppLocaleData.GetCurrentTargetRegionName());

			// A value of -1 is treated as no region chosen, the same test OnOK blocks on, so the
			// picker opens at once on first entry.
			if (AppLocaleData.GetUserSelectRegion() == -1)
				OnClickSelectRegionWindow();
		}
	}

	private void OnEnable()
	{
		// The fade-in restarts from the panel's current alpha on every enable. OnDisable stops it
		// along with any fade-out.
		StartCoroutine("FadeIn");
	}
	private void OnDestroy()
	{
		StopAllCoroutines();
	}
	private void OnDisable()
	{
		StopAllCoroutines();
	}

	public void OnOK()
	{
		// In global builds a region must be chosen first. This check comes before the tracking
		// event and the in-progress flag, so a blocked tap sends no event.
		if (AppLocaleData.IsGlobal() && AppLocaleData.GetUserSelectRegion() == -1)
		{
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData
					(
						LocalTextData.GetLocalText(2801),
						null,
						MsgBoxType.MSG_SHADOW_OK,
						0f,
						MsgCommandType.MCT_NONE,
						string.Empty,
						string.Empty,
						"GUI1*textbar_char1"
					)
				);
			}

			return;
		}

		AppsflyerTrackingManager.OnTrackEvent("af_070_prolog_3_click");

		if (_nickNameCreating == true)
			return;

		if (string.IsNullOrEmpty(_inputScript.value))
		{
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", 
				new MessageBoxData
				(
					LocalTextData.GetLocalText(65),
			        null,
			        MsgBoxType.MSG_BASE,
			        0f,
			        MsgCommandType.MCT_NONE,
			        string.Empty,
			        string.Empty,
			        "GUI1*textbar_char1"
				)
			);
			return;
		}

		// Both bounds are inclusive. For example, with a minimum of 2 and a maximum of 12, names
		// of length 2 through 12 pass, while 1 or 13 characters show text 66.
		if (_inputScript.value.Length < GameDefaultData._nickNameMinimumCount || _inputScript.value.Length > GameDefaultData._nickNameMaximumCount)
		{
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", 
				new MessageBoxData
				(
					LocalTextData.GetLocalText(66),
			        null,
			        MsgBoxType.MSG_BASE,
			        0f,
			        MsgCommandType.MCT_NONE,
			        string.Empty,
			        string.Empty,
			        "GUI1*textbar_char1"
				)
			);
			return;
		}

		// Blank-space names get a box that closes itself after 1.5 s, and nothing further runs.
		if (ChatInfoData.IsStringBlackSpace(_inputScript.value))
		{
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData
					(
			         ChatInfoData.Data._localTextBlackSpace,
			         null,
			         MsgBoxType.MSG_TIMECLOSE,
			         1.5f,
			         MsgCommandType.MCT_NONE,
			         string.Empty,
			         string.Empty,
			         "GUI1*textbar_char1"
						)
					);
			}
			return;
		}

		// An unsupported-language name only shows a message. The nickname check in the else branch
		// runs only for supported input.
		if (ChatInfoData.IsSupportLanguageCheck(_inputScript.value) == false)
		{
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData
					(
					LocalTextData.GetLocalText(2792),
					null,
					MsgBoxType.MSG_TIMECLOSE,
					1.5f,
					MsgCommandType.MCT_NONE,
					string.Empty,
					string.Empty,
					"GUI1*textbar_char1"
					)
					);
			}
		}
		else
		{
			_objectMsgBox.SetActive(true);
			NickCheck check = ChatInfoData.GetNickNameCheck(_inputScript.value);
			switch(check)
			{
			case NickCheck.NC_OK:
				string _message = _inputScript.value + " " + LocalTextData.GetLocalText(69);
				// Unlike the error boxes, which pass null, the confirmation box gets this
				// gameObject. The confirmation text is the typed name followed by local text 69.
				_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData
				(
					_message,
					gameObject,
					MsgBoxType.MSG_YESNO,
					0f,
					2174,
					1693
				));
				break;
			case NickCheck.NC_KOR_JAMO:
				_objectMsgBox.SendMessage("SetMessageBox", 
					new MessageBoxData
					(
						LocalTextData.GetLocalText(67),
				        null,
				        MsgBoxType.MSG_BASE,
				        0f,
				        MsgCommandType.MCT_NONE,
				        string.Empty,
				        string.Empty,
				        "GUI1*textbar_char1"
					)
				);
				break;
			case NickCheck.NC_SPECIAL_STRING:
				_objectMsgBox.SendMessage("SetMessageBox", 
					new MessageBoxData
					(
				        LocalTextData.GetLocalText(68),
				        null,
				        MsgBoxType.MSG_BASE,
				        0f,
				        MsgCommandType.MCT_NONE,
				        string.Empty,
				        string.Empty,
				        "GUI1*textbar_char1"
					)
				);
				break;
			case NickCheck.NC_BLOCK_NICK:
				_objectMsgBox.SendMessage("SetMessageBox", 
					new MessageBoxData
					(
						LocalTextData.GetLocalText(37),
				        null,
				        MsgBoxType.MSG_BASE,
				        0f,
				        MsgCommandType.MCT_NONE,
				        string.Empty,
				        string.Empty,
				        "GUI1*textbar_char1"
					)
				);
				break;
			}
		}

	}

	private void OnMsgOk()
	{
		// The flag is raised before the request goes out, so OK taps made while waiting for the
		// server return early in OnOK.
		_nickNameCreating = true;
		// The server request carries the typed value. AlreadyNickName is passed as the taken-name
		// callback and SetNewNickName as the success callback.
		WebServerModule.instance.Request(new NewbieIDRequest(_inputScript.value, AlreadyNickName, SetNewNickName));
	}
	
	private void OnMsgX()
	{
	}

	private void AlreadyNickName()
	{
		// The flag is cleared so the player can edit the name and submit again.
		_nickNameCreating = false;
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", 
		    new MessageBoxData
		    (         
				LocalTextData.GetLocalText(70),
				null,
				MsgBoxType.MSG_BASE,
				0f,
				MsgCommandType.MCT_NONE,
				string.Empty,
				string.Empty,
				"GUI1*textbar_char1"
			)
			);
	}
	
	private void SetNewNickName()
	{
		// The prolog manager is told to end its text before the fade-out starts, and the object
		// deactivates itself once the fade finishes.
		_objectPrologManager.SendMessage("EndText");
		StartCoroutine("FadeOut");
	}

	private IEnumerator FadeIn()
	{
		// MoveTowards lands exactly on 1, so the inequality test ends the loop. At 2 alpha per
		// second, a fade from 0 takes 0.5 s.
		while(_panel.alpha != 1f)
		{
			float _delta = Time.deltaTime * 2f;
			_panel.alpha = Mathf.MoveTowards(_panel.alpha, 1f, _delta);
			yield return null;
		}
	}

	private IEnumerator FadeOut()
	{
		while(_panel.alpha != 0f)
		{
			float _delta = Time.deltaTime * 2f;
			_panel.alpha = Mathf.MoveTowards(_panel.alpha, 0f, _delta);
			yield return null;
		}

		// Deactivation fires OnDisable, which stops any remaining coroutines.
		gameObject.SetActive(false);
	}

	public void OnClickSelectRegionWindow()
	{
		_objectSelectRegionWindow.SetActive(true);
		// This object is handed to the region window as its event trigger, so the window can
		// address it later.
		_objectSelectRegionWindow.SendMessage("SetEventTrigger", this.gameObject);
	}

	private void UpdateRegion()
	{
		// The label is refreshed only while the region button is visible, which only happens in
		// non-KOR builds where Awake enabled it.
		if(_objectSelectRegionButton.activeInHierarchy)
		{
			_objectSelectRegionButton.SendMessage("SetText", AppLocaleData.GetCurrentTargetRegionName());
		}
	}
}
