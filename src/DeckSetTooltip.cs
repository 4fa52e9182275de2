/*
 * Shows a deck set's name and info text in a popup that is registered with BackButtonManager while
 * enabled. A caller activates it, then sends SetCharDeckSetBasic, SetEventTrigger and SetPosition
 * in that order, as DeckSetIcon does. Closing notifies the trigger. OnDisable clears both
 * references, so each opening must resend them.
 */
using UnityEngine;

public class DeckSetTooltip : MonoBehaviour
{
    public Transform _transformTooltip = null;
    public UISprite _spriteTooltip = null;
    public UILabel _labelName = null;
    public UILabel _labelValue = null;
    public Vector2 _normalSize;
    public float _limitRight;
    
    public Vector3 _defaultPosition = Vector3.zero;

    GameObject _objectEventTrigger = null;
    CharDeckSetBasic _charDeckSetBasic = null;

    void OnEnable()
    {
        BackButtonManager.OpenWindow(gameObject);
    }

    void OnDisable()
    {
        BackButtonManager.CloseWindow(gameObject);
        _charDeckSetBasic = null;
        _objectEventTrigger = null;
    }

    public void OnClickClose()
    {
        // The trigger is notified only while active in the hierarchy, but the tooltip hides either
        // way, which runs OnDisable.
        if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
        {
            _objectEventTrigger.SendMessage("OnCloseToolTip");
        }
        gameObject.SetActive(false);
    }

    void OnClose()
    {
        OnClickClose();
    }

    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
        // Falls back to the default position, which stays in place if SetPosition later finds no
        // trigger.
        transform.localPosition = _defaultPosition;
    }

    void SetCharDeckSetBasic(CharDeckSetBasic _basic)
    {
        _charDeckSetBasic = _basic;
        ShowTooltip();
    }

    void ShowTooltip()
    {
        // Needs a bound set; reached through SetCharDeckSetBasic right after it is stored.
        _labelName.text = _charDeckSetBasic._name;
        _labelValue.text = _charDeckSetBasic._infoText;
    }

    void SetPosition()
    {
		if (_objectEventTrigger != null)
		{
			Transform tempTrans = _objectEventTrigger.transform;

            Vector3 _tempVec = tempTrans.localPosition;

            // Past _limitRight the tooltip goes left of the trigger, otherwise right, shifted half
            // its width minus 20 and half its height down. With width 200, height 100 and trigger
            // (100, 0), it lands at x 20 on the left or x 180 on the right, with y -50.
            if (_tempVec.x > _limitRight)
	            transform.localPosition = new Vector3(tempTrans.localPosition.x - (-20f + (float)(_spriteTooltip.width * 0.5f)), tempTrans.localPosition.y + _spriteTooltip.height * -0.5f, tempTrans.localPosition.z);
            else
            {
                transform.localPosition = new Vector3(tempTrans.localPosition.x + -20f + (float)(_spriteTooltip.width * 0.5f), tempTrans.localPosition.y + _spriteTooltip.height * -0.5f, tempTrans.localPosition.z);
            }  

            
		}
    }

    void SetLimitRight(float _limit)
    {
        _limitRight = _limit;
    }
}
