/*
 * Reveals a set of UILabels with localized strings. On enable it resolves one string per entry of
 * _stringIDList, using the user's ID at index _stringIDElement, hides every label and runs
 * SequencePrint. SequencePrint shows all labels, gives each changed label its new text, fades
 * every label in and raises it 5 units to its rest y over 0.2 real seconds, then sends
 * AllTextComplete to the object set by SetEventTrigger. AllTextProcess jumps straight to that end
 * state and sends the same message. Awake records each label's rest y, which all movement ends on.
 */
using System.Collections;
using UnityEngine;

public class nguiTextSequencePrint : MonoBehaviour
{
    public UILabel[] _labelList;
  
    //! _stringIDList 리스트가 _labelList 보다 같거나 커야됨
    public int[] _stringIDList;
    public float[] _tickSeconds;
    public bool _isSort;

    /// <summary>
    /// -1 means no entry uses the user's ID; otherwise the string at this index is the user's ID
    /// instead of localized text.
    /// </summary>
    public int _stringIDElement = -1;
  
    //! 위치까지 제어해서 이쁘게 출력되도록 강제로 조정함.
    private float[] _targetPosListY;
    private float[] _startPosListY;
    
    private string[] _stringList;
    private GameObject _objectEventTrigger;
    private Transform[] _tranformLabelList;

    private void Awake()
    {
        _tranformLabelList = new Transform[_labelList.Length];
        _targetPosListY = new float[_labelList.Length];
        _startPosListY = new float[_labelList.Length];
        
        for (int i = 0, _length = _labelList.Length; i < _length; ++i)
        {
            _tranformLabelList[i] = _labelList[i].transform;
            _targetPosListY[i] = _tranformLabelList[i].localPosition.y;
            // Labels start 5 units below their rest y and rise to it during the fade.
            _startPosListY[i] = _tranformLabelList[i].localPosition.y - 5;
        }
        
        _stringList = new string[_stringIDList.Length];
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    private void OnEnable()
    {   
        if (_labelList != null)
        {
            foreach (UILabel _label in _labelList)
            {
                // All labels are hidden first; the sequence shows them all again.
                _label.gameObject.SetActive(false);
            }
            
            // Strings are resolved on every enable, so a changed locale or user ID appears the
            // next time the object is enabled.
            for (int _array = 0; _array < _stringIDList.Length; _array++)
            {
                if( _stringIDElement == _array)
                {
                    _stringList[_array] = UserDataManager.UserData.GetID();
                    continue;
                }

                _stringList[_array] = LocalTextData.GetLocalText(_stringIDList[_array]);
            }

            StopAllCoroutines();
            // With 0 as the argument, the reveal runs whenever at least one label exists; with no
            // labels, SequencePrint goes straight to AllTextComplete.
            StartCoroutine("SequencePrint",0);
        }
    }

    /// <summary>
    /// Returns true while any label is inactive, as between OnEnable hiding the labels and
    /// SequencePrint showing them, and false once all are shown.
    /// </summary>
    public bool IsNextTextChack()
    {
        for (int _index = 0; _index < _labelList.Length; _index++)
        {
            if (!_labelList[_index].gameObject.activeSelf)
            {
                return true;
            }
        }

        return false;
    }

    private IEnumerator SequencePrint(int _array)
    {
        if (_array < _labelList.Length)
        {
            for (int _index = 0; _index < _labelList.Length; _index++)
            {
                // Every label is shown again; labels already holding the target text keep it.
                _labelList[_index].gameObject.SetActive(true);
                if (_labelList[_index].text != _stringList[_index])
                {
                    _labelList[_index].text = _stringList[_index];
                    _labelList[_index].alpha = 0.0f;
                    
                    _tranformLabelList[_index].localPosition = new Vector3(_tranformLabelList[_index].localPosition.x, _startPosListY[_index], _tranformLabelList[_index].localPosition.z);
                }
            }
            
            if (_isSort)
            {
                gameObject.SendMessage("Sort");
            }

            float _delaySec = 0.2f;
            float _currentSec = 0.0f;
            float _startSec = Time.realtimeSinceStartup;
            while (true)
            {
                // Time is summed in real seconds, so the reveal ignores timeScale; for example, at
                // 0.1 s each label has alpha 0.5 and sits 2.5 units below its rest y.
                _currentSec += (Time.realtimeSinceStartup - _startSec);
                _startSec = Time.realtimeSinceStartup;
               
                if (_currentSec >= _delaySec)
                {
                    // The final frame snaps every label to alpha 1 and its rest y, because the
                    // last step can pass 0.2 s.
                    for (int _index = 0; _index < _labelList.Length; _index++)
                    {
                        _labelList[_index].alpha = 1.0f;
                        _tranformLabelList[_index].localPosition = new Vector3(_tranformLabelList[_index].localPosition.x, _targetPosListY[_index], _tranformLabelList[_index].localPosition.z);
                    }
                    break;
                }

                for (int _index = 0; _index < _labelList.Length; _index++)
                {
                    float _alphaRate = _currentSec/_delaySec;
                    _labelList[_index].alpha = _alphaRate;
                    float _posY = _startPosListY[_index] - (_startPosListY[_index] - _targetPosListY[_index]) * _alphaRate;
                    _tranformLabelList[_index].localPosition = new Vector3(_tranformLabelList[_index].localPosition.x, _posY, _tranformLabelList[_index].localPosition.z);
                }

                yield return null;
            }
        }

        // SetEventTrigger has to be called before this point, since the message goes to the object
        // it stored.
        _objectEventTrigger.SendMessage("AllTextComplete");
    }

    /// <summary>
    /// Skips the animation and shows all text at once, at full alpha and rest position.
    /// </summary>
    public void AllTextProcess()
    {
        StopAllCoroutines();
        for (int _index = 0; _index < _labelList.Length; _index++)
        {
            // Activation here is tied to a text change; a label whose text already matches keeps
            // whatever active state it has.
            if (_labelList[_index].text != _stringList[_index])
            {
                _labelList[_index].gameObject.SetActive(true);
                _labelList[_index].text = _stringList[_index];
            }
            _labelList[_index].alpha = 1.0f;
            _tranformLabelList[_index].localPosition = new Vector3(_tranformLabelList[_index].localPosition.x, _targetPosListY[_index], _tranformLabelList[_index].localPosition.z);
        }

        if (_isSort)
        {
            gameObject.SendMessage("Sort");
        }

        _objectEventTrigger.SendMessage("AllTextComplete");
    }
}
