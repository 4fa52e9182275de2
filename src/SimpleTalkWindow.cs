/*
 * Plays a short NPC dialogue in which the NPC model and the text box slide in and the line is then
 * typed out step by step. Prefab name, text and NPC name are stored first through SetPrefabsName,
 * SetMentText and SetNpcName. StartSimpleTalk then fetches the NPC from NpcPrefabsManager and
 * starts the coroutines. After the slide, the first tap on OnClickSkip completes the typing and
 * the next tap disables the window.
 */
using System.Collections;
using UnityEngine;


public class SimpleTalkWindow : MonoBehaviour
{

    public GameObject _objectNpcParent;
    public GameObject _objectMentBox;
    public UILabel _labelTitle;
    public UILabel _labelMent;
    private string _npcPrefabsName = string.Empty;
    private string _talkMent = string.Empty;
    private string _npcName = string.Empty;
    /// <summary>
    /// True only once the slide-in has finished; OnClickSkip ignores taps before that.
    /// </summary>
    private bool _eventTriggerEnable;
    private bool _ableToSkip;
    private bool _printStarted;
    private GameObject _objectNpc;
    public float _oneWordPrintDelay;
    public float _slideInDuration;
    public Vector3 _slideInPos;
    public Vector3 _mentBoxSlideInPos;
    /// <summary>
    /// Characters skipped at once so markup appears whole: two for a backslash and the character
    /// after it, eight for a color tag such as [ff0000], and three for the closing [-].
    /// </summary>
    private readonly int CARRIAGE_RETURN_JUMP_COUNT = 2;
    private readonly int COLOR_JUMP_COUNT = 8;
    private readonly int COLOR_END_JUMP_COUNT = 3;

    void OnDisable()
    {
        StopAllCoroutines();
        _npcPrefabsName = string.Empty;
    }

    void SetPrefabsName(string _t)
    {
        _npcPrefabsName	 = _t;
    }
	
	void SetMentText(string _ment)
	{
		_talkMent = _ment;
	}

    void SetNpcName(string _name)
    {
        _npcName = _name;
    }


    void StartSimpleTalk()
    {
        _eventTriggerEnable = false;
        _printStarted = false;
        // A previous NPC is handed back to NpcPrefabsManager before a new one is fetched.
        if (_objectNpc != null)
            NpcPrefabsManager.Instance.ReturnNpcPrefab(_objectNpc, false);
        _objectNpc = null;

        _objectNpc = GetNpcPrefabs(_npcPrefabsName);

        NGUITools.SetActive(_objectNpc, false);
        NGUITools.SetActive(_objectMentBox, false);

        StartCoroutine( "ReactionAndPrintText" );
    }

    IEnumerator ReactionAndPrintText()
    {
        // The typing coroutine is started twice, after 0.5 s here and again when the slide ends;
        // _printStarted lets only the first start run.
        StartCoroutine( "SlideObject" );

        yield return new WaitForSeconds(0.5f);

        StartCoroutine( "SequencePrintText" );

    }

    IEnumerator SlideObject()
    {
        float _time = 0.0f;
        float _factor = 0.0f; 

        _objectNpc.transform.localPosition = Vector3.zero;
        // The text box starts at y -236 and the NPC at zero, and these become the origins both
        // slides end on.
        _objectMentBox.transform.localPosition = new Vector3(0.0f, -236.0f, 0.0f);
        Transform _npcTrans = _objectNpc.transform;
        Transform _bottomTrans = _objectMentBox.transform;
        float _leftOriginPosX = _npcTrans.localPosition.x;
        float _bottomOriginPosY = _bottomTrans.localPosition.y;
        NGUITools.SetActive(_objectNpc, true);
        NGUITools.SetActive(_objectMentBox, true);
		if(_objectNpc.GetComponent<FadeEffectRecursive>() == null)
		{
			_objectNpc.AddComponent<FadeEffectRecursive>();
		}

        while (true)
        {
            _time += Time.deltaTime;
            if (_time > _slideInDuration)
                break;
            // Each frame eases from the origin plus the slide offset back to the origin with
            // overshoot, using elapsed time over duration; the NPC fades in by the same fraction.
            _factor = AnimationEaseMath.easeOutBack( _leftOriginPosX + _slideInPos.x, _leftOriginPosX, _time / _slideInDuration );
            _npcTrans.localPosition = new Vector3(_factor, _npcTrans.localPosition.y, _npcTrans.localPosition.z);
			
            _objectNpc.SendMessage("SetColor", _time / _slideInDuration);
            _factor = AnimationEaseMath.easeOutBack( _bottomOriginPosY + _mentBoxSlideInPos.y, _bottomOriginPosY, _time / _slideInDuration );
            _bottomTrans.localPosition = new Vector3(_bottomTrans.localPosition.x, _factor, _bottomTrans.localPosition.z);
            
            yield return 0;
        }

        // After the loop both objects snap to their origins at full color, since the last frame
        // usually stops short of the end.
        _npcTrans.localPosition = new Vector3(_leftOriginPosX, _npcTrans.localPosition.y, _npcTrans.localPosition.z);
        _bottomTrans.localPosition = new Vector3(_bottomTrans.localPosition.x, _bottomOriginPosY, _bottomTrans.localPosition.z);

        _objectNpc.SendMessage("SetColor", 1.0f);

        GameUtil.ReverseZPosByTranform(_npcTrans);
        GameUtil.ReverseZPosByTranform(_bottomTrans);

        _labelTitle.text = _npcName;
        _eventTriggerEnable = true;
        _ableToSkip = true;
        
        StartCoroutine( "SequencePrintText" );
    }

    IEnumerator SequencePrintText()
    {
        if (_printStarted)
            yield break;
        _printStarted = true;
        int _count = 0;

        // Example: "[ff0000]Hi[-]" shows 8 characters, then 9, then 10, and finally all 13, with
        // one delay per step.
        while(_count < _talkMent.Length)
        {
            if (_talkMent[_count] == '\\')
            {
                _count+=CARRIAGE_RETURN_JUMP_COUNT;
            }
            else if (_talkMent[_count] == '[' && _count + 1 < _talkMent.Length && _talkMent[_count+1] == '-')
            {
                _count+=COLOR_END_JUMP_COUNT;
            }
            else if (_talkMent[_count] == '[')
            {
                _count+=COLOR_JUMP_COUNT;
            }
            else
            {
                _count++;
            }

            // The count can overshoot the length after a skip, so it is clamped before Substring.
            _count = Mathf.Min(_count, _talkMent.Length);
            _labelMent.text = _talkMent.Substring(0, _count);

            yield return new WaitForSeconds(_oneWordPrintDelay);
        }

        _ableToSkip = false;
    }

    public void OnClickSkip()
    {
        if(!_eventTriggerEnable)
		{
			return;
		}
		
        if (_ableToSkip)
        {
            // Stopping all coroutines ends the typing and the full text is shown, so the next tap
            // takes the else branch and disables the window.
            StopAllCoroutines();
            _labelMent.text = _talkMent;
			_ableToSkip = false;
        }
        else
        {
			gameObject.SetActive(false);
        }
    }


    GameObject GetNpcPrefabs(string _prefabsName)
    {
        if (string.IsNullOrEmpty(_prefabsName))
        {
		    GameUtil.Log("LargeTalkWindow -> GetNpcPrefabs() -> Error ! prefabs name is none = "+_prefabsName);
		    return null;
        }
		// Any letter case of "none" maps to the npc_none prefab, while an empty name returns null
		// instead.
		if(_prefabsName.ToLower() == "none")
		{
			_prefabsName = "npc_none";
		}

        GameObject Npc = NpcPrefabsManager.Instance.GetNpcPrefab(_prefabsName, this.transform, Vector3.zero, Quaternion.Euler(new Vector3(0, 180.0f, 0)));
        if (Npc != null)
        {
            NGUITools.SetActive(Npc, true);
        }
        
		return Npc;
    }
}
