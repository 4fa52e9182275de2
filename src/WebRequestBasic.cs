/*
 * Base for the request classes here: it holds the endpoint name, the outgoing JSON body and the
 * completion delegate, and provides helpers to read reply fields. A subclass passes its endpoint
 * to the constructor, adds its own fields to _requestJson, and overrides OnRequestParse to read
 * the reply and finish with RequestComplete, the one place here the delegate is invoked.
 */
using UnityEngine;

public class WebRequestBasic
{
    public delegate void RequestCompleteDelegate();

    /// <summary>
    /// The reply field that holds the result code, and the code for success.
    /// </summary>
    protected const string RESULT_FIELD = "result";
    protected const int REQUEST_RESULT_SUCCESS = (int)RequestResult.RR_OK;

    int _requestType = 0;
    protected string _requestURL;

    string _errorField;

    protected JSONObject _requestJson;

    private RequestCompleteDelegate _onRequestComplete;

    public WebRequestBasic(string _url, RequestCompleteDelegate _onDelegate)
    {
        _requestURL = _url;
        _requestJson = new JSONObject();
        // Building a request advances WebServerModule's sequence counter, and that value is sent
        // as "seq".
        _requestJson.AddField("seq", WebServerModule.instance.IncreaseRequestSequence().ToString());

        _onRequestComplete = _onDelegate;
    }

    /// <summary>
    /// Adding or removing handlers retries Combine or Remove until CompareExchange confirms no
    /// other thread swapped the delegate in between; the constructor's delegate is the starting
    /// value.
    /// </summary>
    public event RequestCompleteDelegate OnRequestComplete
    {
        add
        {
            RequestCompleteDelegate prevHandler;
            RequestCompleteDelegate curHandler = _onRequestComplete;
            do
            {
                prevHandler = curHandler;
                RequestCompleteDelegate newHandler = (RequestCompleteDelegate)System.Delegate.Combine(prevHandler, value);
                curHandler = System.Threading.Interlocked.CompareExchange(ref _onRequestComplete, newHandler, prevHandler);
            } while (curHandler != prevHandler);
        }

        remove
        {
            RequestCompleteDelegate prevHandler;
            RequestCompleteDelegate curHandler = _onRequestComplete;
            do
            {
                prevHandler = curHandler;
                RequestCompleteDelegate newHandler = (RequestCompleteDelegate)System.Delegate.Remove(prevHandler, value);
                curHandler = System.Threading.Interlocked.CompareExchange(ref _onRequestComplete, newHandler, prevHandler);
            } while (curHandler != prevHandler);
        }
    }

    protected int GetRequestType()
    {
        return _requestType;
    }

    public string GetErrorField()
    {
        return _errorField;
    }

    public RequestCompleteDelegate GetCompleteDelegate()
    {
        return _onRequestComplete;
    }

    public virtual string GetRequestURL()
    {
        return AppLocaleData.GetRequestURL() + _requestURL;
    }

    public virtual bool IsReGameError(int _result)
    {
        // Only -1 counts as a re-game error here; subclasses may override this.
        if(_result == -1)
            return true;

        return false;
    }

    public JSONObject GetJsonObject()
    {
        return _requestJson;
    }

    public virtual int OnRequestParse(JSONObject _json)
    {
        return 0;
    }

    public string GetJsonToString(JSONObject _json, string _field)
    {
        int _int = 0;

        // A missing field is only recorded in _errorField and logged; the lookup below still runs.
        if (_json.HasField(_field) == false)
        {
            _errorField = _field;
            GameUtil.Log("GetJsonToString None Field :" + _errorField);
        }

        switch (_json[_field].type)
        {
            // Numbers are read as int and printed, so the string has no decimal part; other types
            // use their printed form with every double quote removed, so a quoted string comes
            // back bare.
            case JSONObject.Type.NUMBER:
                _json.GetField(ref _int, _field);
                return _int.ToString();
            case JSONObject.Type.BOOL:
            case JSONObject.Type.FLOAT:
            case JSONObject.Type.STRING:
            default:
                return _json[_field].ToString().Replace("\"", string.Empty);
        }
    }

    public int RequestComplete(int _result)
    {
        // Negative results are logged and returned without calling the delegate.
        if (_result < 0)
        {
            GameUtil.Log("(" + (RequestType)_requestType + ") Request Result Error : " + _result);
            return _result;
        }

        if (_onRequestComplete != null)
        {
            // A throwing handler is caught, reported through WebServerModule.ShowErrorMessage with
            // code -14 and the endpoint, and logged, so the result is still returned.
            try
            {
                _onRequestComplete();
            }
            catch (System.Exception _exception)
            {
                WebServerModule.instance.ShowErrorMessage(this, -14, _requestURL + " : " + _exception.Message);

                GameUtil.Log(_exception.Message);
            }
        }

        return _result;
    }
}
