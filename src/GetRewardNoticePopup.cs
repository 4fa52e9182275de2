/*
 * Shows queued rewards one at a time as a rising notice, then fades out and hides itself once the
 * queue is empty. AddResultGoods appends to _rewardList and calls Show. Show does nothing while
 * _isShow is set; CheckNextDelay holds that flag for _nextShowDelaySec and then calls Show again,
 * so a queued reward appears only after that gap. SetUI writes each shown reward, restores alpha
 * and position, and removes the reward from the queue, while MoveUp eases the notice upward. With
 * nothing left, Show starts FadeOut, and a newly added reward cancels the fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class GetRewardNoticePopup : MonoBehaviour 
{
	public float _moveSec = 0.9f;
	public float _fadeOutSec = 0.8f;
	public float _fadeOutWaitingSec = 0.5f;
	public float _nextShowDelaySec = 1.0f;
	
	public UIWidget _widgetFade;
	public GameObject _objectRewardIcon;
	public GameObject _objectRewardText;
	public Vector3 _targetPos = Vector3.zero;
	
	public Vector3 _defaultPos = Vector3.zero;
	private bool _isShow = false;
	private List<RandomGoodsBasic> _rewardList = new List<RandomGoodsBasic>();
	private Transform _transform = null;
	private Animation _effectAnim = null;
	private GameObject _objectEndCallback = null;
	
	private void Awake()
	{
		if( _transform == null )
		{
			_transform = _widgetFade.transform;
		}
		
		_effectAnim = gameObject.GetComponent<Animation>();
		if( _effectAnim == null )
		{
			GameUtil.Log("GetRewardNoticePopup - Animation is null");
		}
		
		// Keeps the rise no longer than the gap between rewards, so each MoveUp ends before the
		// next SetUI moves the notice back to _defaultPos. A value of 0.9 against 1.0 is kept as
		// is, while 1.5 becomes 1.0.
		if( _moveSec > _nextShowDelaySec )
		{
			_moveSec = _nextShowDelaySec;
		}
	}
	
	private void OnDisable()
	{
		// Stopping the coroutines here also halts CheckNextDelay, so _isShow is cleared here to let
		// later additions show again.
		StopAllCoroutines();		
		_isShow = false;
		_objectEndCallback = null;
	}
	
	private void SetEndCallback(GameObject _objectEndCallback)
	{
		this._objectEndCallback = _objectEndCallback;
	}
	
	/// <summary>
	/// A reward added while another is on screen waits in the list until CheckNextDelay calls Show
	/// again.
	/// </summary>
	private void AddResultGoods( RandomGoodsBasic _goodsBasic )
	{
		_rewardList.Add(_goodsBasic);
		Show();
	}
	
	private void Show()
	{
		if(_isShow == true)
		{
			return;
		}
		
		if(_rewardList.Count == 0)
		{
			StartCoroutine("FadeOut");
			return;
		}
		
		// A reward that arrives during the fade cancels it, and SetUI then restores full alpha.
		// Stopping by name matches the string-based start of FadeOut.
		StopCoroutine("FadeOut");
		
		SetUI( _rewardList[0] );	
		StartCoroutine("MoveUp");
		StartCoroutine("CheckNextDelay");
	}
	
	private void SetUI( RandomGoodsBasic _basic )
	{		
		string _textName = string.Empty;
		StringBuilder _sb = new StringBuilder(50);				
		// Each branch fills a localized template by replacing "@" with a name and "#" with a
		// count. For unknown types, the code logs and leaves both the text and the icon path
		// empty, and the entry is still removed from the queue.
		switch( (ElementType)(byte)_basic._type)
		{	
			case ElementType.ET_CHAR:
			{
				CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_basic._code);
				if( _charBasic != null )
				{
					_textName = _charBasic.GetCharDesignBasic(0)._uiIconImageName;
					// Character rewards always print a count of 1.
					_sb = _sb.Append(LocalTextData.GetLocalText(5009)).Replace("@", _charBasic._name).Replace("#", "1");
				}
					
				break;
			}	
				
			case ElementType.ET_RESOURCES:
			{
				ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_basic._code);
				if( _resourcesBasic != null )
				{
					_textName = _resourcesBasic._imageBigIcon;
					// Resources of type 3 use text 5004 instead of the shared 5009 template.
					int _stringKey = ( _resourcesBasic._resourceType == 3 )?5004:5009;					
					_sb = _sb.Append(LocalTextData.GetLocalText(_stringKey)).Replace("@", _resourcesBasic._name).Replace("#", _basic._count.ToString());
				}					
				
				break;
			}
				
			case ElementType.ET_RANDOM_BOX:
			{
				RandomBoxBasic _randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_basic._code);
				if( _randomBoxBasic != null )
				{
					_textName = _randomBoxBasic._imageObjectExtend;
					_sb = _sb.Append(LocalTextData.GetLocalText(5009)).Replace("@", _randomBoxBasic._name).Replace("#", _basic._count.ToString());
				}
				
				break;
			}
		
			case ElementType.ET_DUELSWORD:			
			case ElementType.ET_GOLD:
			case ElementType.ET_JEWELRY:
			case ElementType.ET_ESCORTSTONE:		
			case ElementType.ET_ENERGY:
			case ElementType.ET_MOVEMENT:
			case ElementType.ET_MEDAL:
			case ElementType.ET_HONORPOINT:
			case ElementType.ET_ARENASWORD:
			case ElementType.ET_NEWSTAR_DUELSWORD:
			case ElementType.ET_MONSTER_HORN:
			{
				_textName = ElementResourceData.GetElementResourceUiImagePath(_basic._type, _basic._code, _basic._count);
				_sb = _sb.Append(LocalTextData.GetLocalText(5009)).Replace("@", LocalTextData.GetCurrencyNameNoneBB(_basic._type)).Replace("#", _basic._count.ToString());
				
				break;
			}
				
			case ElementType.ET_EXP:
			{				
				_textName = ElementResourceData.GetElementResourceUiImagePath(_basic._type, _basic._code, _basic._count);
				_sb = _sb.Append(LocalTextData.GetLocalText(5005)).Replace("@", LocalTextData.GetCurrencyNameNoneBB(_basic._type)).Replace("#", _basic._count.ToString());
				
				break;
			}
		
			default:
			{					
				GameUtil.Log("해당 타입의 처리가 필요함 " + (ElementType)(byte)_basic._type);				
				break;
			}
		}
		
		_objectRewardText.SendMessage("SetText", _sb.ToString());
		_objectRewardIcon.SendMessage("ChangeSpriteByPath", _textName);
				
		_widgetFade.alpha = 1.0f;
		_transform.localPosition = _defaultPos;
		
		// Removes the first matching entry, which is the head of the queue that Show passed in.
		_rewardList.Remove(_basic);
	}

	/// <summary>
	/// Restarts the attached animation, then eases from _defaultPos to _targetPos with 1 -
	/// cos(t/T·π/2) and snaps to the target once _moveSec is reached.
	/// </summary>
	private IEnumerator MoveUp()
	{
		_effectAnim.Stop();
		_effectAnim.Play();
		
		float _currentTime = 0.0F;
		Vector3 _startPos = _defaultPos;
		
		while(true)
		{
			_currentTime = _currentTime + Time.deltaTime;
			if( _currentTime >=  _moveSec)
			{
				_transform.localPosition = _targetPos;				
				break;
			}
			
			_transform.localPosition = _startPos - (_startPos-_targetPos)*(1.0f-Mathf.Cos((_currentTime/_moveSec)*Mathf.PI*0.5f));
			yield return null;
		}
	}
	
	/// <summary>
	/// While _isShow is held, calls to Show return at once. After the delay this either shows the
	/// next reward or starts the fade.
	/// </summary>
	private IEnumerator CheckNextDelay()
	{
		_isShow = true;
		yield return new WaitForSeconds(_nextShowDelaySec);
		_isShow = false;
		Show();
	}

	private IEnumerator FadeOut()
	{
		yield return new WaitForSeconds(_fadeOutWaitingSec);		
		
		float _currentTime = 0.0f;
		float _startAlpha = 1.0f;	
		while( true )
		{
			_currentTime = _currentTime + Time.deltaTime;
			if( _currentTime >=  _fadeOutSec )
			{
				_widgetFade.alpha = 0.0f;
				
				// The callback object is told only when it is active.
				if( _objectEndCallback != null && _objectEndCallback.activeSelf)
				{
					_objectEndCallback.SendMessage("OnCompleteRewardPopup");
				}				
				
				gameObject.SetActive(false);
				break;
			}
			
			// Alpha equals cos(t/T·π/2). With 0.8 s it is about 0.71 at 0.4 s and falls faster
			// near the end.
			_widgetFade.alpha = _startAlpha - _startAlpha*(1.0f-Mathf.Cos((_currentTime/_fadeOutSec)*Mathf.PI*0.5f));
			yield return null;
		}
	}
}
