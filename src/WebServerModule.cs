using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Sends the game server requests one at a time, in the order given. Each request's JSON is
/// posted to its URL; the JSON reply goes to the request's OnRequestParse, which calls the
/// completion callback through RequestComplete. Negative results are errors.
/// </summary>
public class WebServerModule : MonoBehaviour
{
	/// <summary>
	/// Result codes shared by the shop and item requests.
	/// </summary>
	public enum WSRET_TYPE
	{
		WSRT_SUCCESS = 0,
		WSRT_NOT_ENOUGH,
		WSRT_NONE_GOODS,
		WSRT_LIMIT_COUNT,
		WSRT_HOTDEAL_SALES_TIMEOUT,
		WSRT_DUPLICATED_ID,
		WSRT_CHANGE_DUPLICATED_ID,
		WSRT_FAIL_CHANGE_FRAME,
	}

	/// <summary>
	/// The text code of a request's refusal word in its question box: the equipment growth-up box's X (1693, as the other
	/// growth boxes pass).
	/// </summary>
	public enum CommandType
	{
		REQ_USE_GROWTH_ITEM = 1693,
	}

	/// <summary>
	/// Error codes of the module itself, below the server's own.
	/// </summary>
	public const int ERROR_NETWORK = -100;
	public const int ERROR_PARSE = -101;

	private static WebServerModule s_instance = null;

	private int _requestSequence = 0;
	private Queue<WebRequestBasic> _requestQueue = new Queue<WebRequestBasic>();
	private bool _isSending = false;

	private string _reserveErrorMessage = null;
	private bool _isReGameOnClose = false;

	/// <summary>
	/// The module in the scene, or a new one kept across scene loads when there is none.
	/// </summary>
	public static WebServerModule instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType(typeof(WebServerModule)) as WebServerModule;
				if (s_instance == null)
					s_instance = new GameObject("WebServerModule").AddComponent<WebServerModule>();
			}
			return s_instance;
		}
	}

	void Awake()
	{
		if (s_instance == null)
			s_instance = this;

		DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject(gameObject);
	}

	void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}

	/// <summary>
	/// Every request sends the next number as "seq", so the server can tell repeats apart.
	/// </summary>
	public int IncreaseRequestSequence()
	{
		return ++_requestSequence;
	}

	public void Request(WebRequestBasic _request)
	{
		if (_request == null)
			return;

		_requestQueue.Enqueue(_request);

		if (_isSending == false)
		{
			_isSending = true;
			StartCoroutine(SendQueue());
		}
	}

	IEnumerator SendQueue()
	{
		while (_requestQueue.Count > 0)
		{
			yield return StartCoroutine(Send(_requestQueue.Dequeue()));
		}

		_isSending = false;
	}

	/// <summary>
	/// Posts the request's JSON as UTF-8 text and hands the reply over, or shows the error.
	/// </summary>
	IEnumerator Send(WebRequestBasic _request)
	{
		string _body = _request.GetJsonObject().ToString();
		GameUtil.Log("Request " + _request.GetRequestURL());

		UnityWebRequest _webRequest = new UnityWebRequest(_request.GetRequestURL(), "POST");
		_webRequest.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes(_body));
		_webRequest.downloadHandler = new DownloadHandlerBuffer();
		_webRequest.SetRequestHeader("Content-Type", "application/json");

		yield return _webRequest.SendWebRequest();

		if (_webRequest.isNetworkError || _webRequest.isHttpError)
		{
			string _error = _webRequest.error;
			_webRequest.Dispose();
			ShowErrorMessage(_request, ERROR_NETWORK, _error);
			yield break;
		}

		string _reply = _webRequest.downloadHandler.text;
		_webRequest.Dispose();

		OnReply(_request, _reply);
	}

	/// <summary>
	/// A negative result that the request counts as a re-game error restarts the game; any other
	/// negative result shows the error.
	/// </summary>
	private void OnReply(WebRequestBasic _request, string _reply)
	{
		int _result;
		try
		{
			_result = _request.OnRequestParse(new JSONObject(_reply));
		}
		catch (System.Exception _exception)
		{
			ShowErrorMessage(_request, ERROR_PARSE, _exception.Message);
			return;
		}

		if (_result >= 0)
			return;

		if (_request.IsReGameError(_result))
			ReGame();
		else
			ShowErrorMessage(_request, _result);
	}

	public void ShowErrorMessage(WebRequestBasic _request, int _errorCode, string _detail = "")
	{
		string _message = "Server Error (" + _errorCode + ")";
		if (_request != null)
			_message += " " + _request.GetRequestURL();
		if (string.IsNullOrEmpty(_detail) == false)
			_message += "\n" + _detail;

		GameUtil.LogWarning(_message);
		ShowMessage(_message, false);
	}

	/// <summary>
	/// The anti-cheat check failed: the player is told and the game restarts.
	/// </summary>
	public void ExceptionXigncodeNotMatch()
	{
		ShowMessage("Security check failed (" + (int)RequestResult.RR_XIGNCODE_NOTMATCH + ")", true);
	}

	/// <summary>
	/// Shows the message kept while a scene was loading, once loading is done.
	/// </summary>
	public void ReserveErrorMessage()
	{
		if (_reserveErrorMessage == null)
			return;

		string _message = _reserveErrorMessage;
		_reserveErrorMessage = null;
		ShowMessage(_message, _isReGameOnClose);
	}

	/// <summary>
	/// While a scene loads there is no message box, so the message waits for ReserveErrorMessage.
	/// </summary>
	private void ShowMessage(string _message, bool _isReGame)
	{
		_isReGameOnClose = _isReGameOnClose || _isReGame;

		if (LoadingManager.IsNotChangeLevel() || FindObjectManager.instance == null)
		{
			_reserveErrorMessage = _message;
			return;
		}

		FindObjectManager.instance.SetMessageBox(new MessageBoxData(_message, gameObject, MsgBoxType.MSG_OK, 0.0f));
	}

	void OnMsgOk()
	{
		if (_isReGameOnClose)
			ReGame();
	}

	/// <summary>
	/// Drops the requests still waiting and loads the restart scene.
	/// </summary>
	private void ReGame()
	{
		GameUtil.Log("WebServerModule ReGame");

		_isReGameOnClose = false;
		_reserveErrorMessage = null;
		_requestQueue.Clear();

		LoadingManager.LoadLevelDirect((int)LevelType.LT_REGAME, string.Empty);
	}
}
