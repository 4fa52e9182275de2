/*
 * On press, casts a ray from this object's position along its forward axis and picks, from the hit
 * objects that have a UIButton, the one drawn on top. It then replays a full press, release and
 * click on that button. IsPressButton makes the choice by comparing NGUI panel depth first and
 * widget depth second, carrying the best depths found so far through its ref parameters.
 */
using UnityEngine;

public class OnlyButtonFocus : MonoBehaviour
{
    public GameObject _eventTrigger;
    GameObject _objectPressButton;

    /// <summary>
    /// Returns true when _widget should replace the current pick: whenever nothing is picked yet,
    /// when its panel is deeper, or when the panel ties and the widget depth is equal or higher.
    /// For example, with 2/5 held (panel/widget), a widget at 2/5 wins and one at 1/9 loses.
    /// </summary>
    bool IsPressButton(GameObject _prevButton, UIWidget _widget, ref int _widgetDepth, ref int _widgetPanelDepth)
    {
        if(_prevButton == null)
        {
            _widgetDepth = _widget.depth;
            _widgetPanelDepth = _widget.panel.depth;
            return true;
        }
        
        if(_widget.panel.depth > _widgetPanelDepth)
        {
            _widgetDepth = _widget.depth;
            _widgetPanelDepth = _widget.panel.depth;
            return true;
        }

        if (_widget.panel.depth == _widgetPanelDepth && _widget.depth >= _widgetDepth)
        {
            _widgetDepth = _widget.depth;
            _widgetPanelDepth = _widget.panel.depth;
            return true;
        }

        return false;
    }

    void OnPress(bool _press)
    {
        if( _press )
        {
            _objectPressButton = null;

            Transform _transform = gameObject.transform;
            Vector3 outputPosition = _transform.position;
            // forward is already in world space, so it is used directly as the
            // ray direction.
            Vector3 outputDirection = _transform.forward;
    
			Ray _ray = new Ray(outputPosition, outputDirection);
			RaycastHit[] _hit = Physics.RaycastAll(_ray);
            int _widgetDepth = 0;
            int _widgetPanelDepth = 0;

            if(_hit != null)
            {
                for(int i =0;i < _hit.Length; ++i)
                {

                    UIButton _button = _hit[i].collider.gameObject.GetComponent<UIButton>();

                    if (_button == null)
                        continue;

                    UIWidget _widget = _hit[i].collider.gameObject.GetComponent<UIWidget>();

                    if(_widget == null)
                    {
                        // A button without its own widget is judged by each child widget, and any
                        // one of them can make it the pick.
                        UIWidget[] _widgets = _hit[i].collider.gameObject.GetComponentsInChildren<UIWidget>();
                
                        foreach(UIWidget _widgetChild in _widgets)
                        {
                            if(IsPressButton(_objectPressButton, _widgetChild, ref _widgetDepth, ref _widgetPanelDepth)== true)
                            {
                                _objectPressButton = _hit[i].collider.gameObject;
                            }
                        }                    
                    }
                    else if(IsPressButton(_objectPressButton, _widget, ref _widgetDepth, ref _widgetPanelDepth)== true)
                    {
                        _objectPressButton = _hit[i].collider.gameObject;
                    }
                }
            }

            if( _objectPressButton != null )
            {
                UIButton _button = _objectPressButton.GetComponent<UIButton>();

                if(_button != null)
                {
                    if( _eventTrigger )
                        _eventTrigger.SendMessage("OnSelectTrigger");
					
                    // The Pressed state and OnPress are sent as true and then false in the same
                    // frame, followed by OnClick, so listeners see a complete tap.
                    _button.SetState(UIButtonColor.State.Pressed, true);
                    _button.SendMessage("OnPress", true);

                    _button.SetState(UIButtonColor.State.Pressed, false);
                    _button.SendMessage("OnPress", false);

                    _button.SendMessage("OnClick");
                }
            }          

		}
	}
    
}
