/*
 * Drives a growth action button: it shows the gold cost, tinted by whether the user has that much
 * gold, and lays out up to four required-resource icons. Initialize, SetEventTrigger,
 * SetEventFunction, SetCurrencyResource and ResetCurrency are private and are not called inside
 * the class, so they are reached by message name. Initialize resets the bar for a growth window
 * type, SetCurrencyResource spreads the icons out, and ResetCurrency collapses them again.
 * ResourceIconOpen and ResourceIconClose move every active icon between the shared anchor
 * _resourcePosition1Piece[0] and a layout chosen by icon count. Each entry point stops running
 * coroutines first, so one animation is not left moving the same transforms as another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterGrowCurrencyBar : MonoBehaviour
{
	public UILabel _labelActionButtonGold;
	public UILabel _labelActionButtonTitle;
	public GameObject[] _objectResourceIcon;
	public Transform[] _transformResourceIcon;
	/// <summary>
	/// Icon layouts by required-resource count: element i is the target of icon i. Element 0 of the
	/// one-piece layout is the anchor that every open animation starts from and every close
	/// animation ends at.
	/// </summary>
	public Vector3[] _resourcePosition1Piece;
	public Vector3[] _resourcePosition2Piece;
	public Vector3[] _resourcePosition3Piece;
	public Vector3[] _resourcePosition4Piece;
	
	/// <summary>
	/// Duration in seconds shared by the open and close animations.
	/// </summary>
	public float _iconMovingSeconds = 0.2f;
	public enum IconMovePiece
	{
		PIECE_1 = 1,
		PIECE_2,
		PIECE_3,
		PIECE_4,
	}
	/// <summary>
	/// The normal gradient is used when the cost is affordable, and the empty gradient when the
	/// cost exceeds the user's gold.
	/// </summary>
	public Color _normalColorTop;
	public Color _normalColorBot;
	public Color _emptyColorTop;
	public Color _emptyColorBot;
	
	private GameObject _eventTrigger = null;
	private string _eventFunction = string.Empty;
	/// <summary>
	/// The label gradient is not reset here, so it keeps whatever SetCurrencyGold last chose.
	/// </summary>
	private void OnDisable()
	{
		_labelActionButtonGold.text = "0";
		StopAllCoroutines();
	}	
	
	private void Initialize( int _growthWindowType )
	{
		StopAllCoroutines();
		SetCurrencyGold( 0 );
		for( int i = 0; i < _objectResourceIcon.Length; i++ )
		{
			_objectResourceIcon[i].SetActive(false);
		}
		
		// Skill-up and level-up return at once and leave every icon hidden. Evolution, awakening,
		// combination and any unlisted value fall through and show icon 0 as an empty slot at the
		// anchor.
		switch( (GrowthWindowType)_growthWindowType )
		{
			case GrowthWindowType.GWT_SKILL_UP:
			{
				_labelActionButtonTitle.text = LocalTextData.GetLocalText(1269);
				return;
			}
			case GrowthWindowType.GWT_LEVEL_UP :
			{
				_labelActionButtonTitle.text = LocalTextData.GetLocalText(213);
				return;
			}
			case GrowthWindowType.GWT_EVOLUTION :
			{
				_labelActionButtonTitle.text = LocalTextData.GetLocalText(215);
				break;
			}
			case GrowthWindowType.GWT_AWAKEN:
			{
				_labelActionButtonTitle.text = LocalTextData.GetLocalText(216);
				break;
			}
			case GrowthWindowType.GWT_COMBINATION:
			{
				_labelActionButtonTitle.text = LocalTextData.GetLocalText(1414);
				break;
			}					
		}
		
		_objectResourceIcon[0].SetActive(true);
		_objectResourceIcon[0].SendMessage( "SetNullIcon" );
		
		_transformResourceIcon[0].localPosition = _resourcePosition1Piece[0];		
	}
	
	private void SetEventTrigger(GameObject _trigger)
	{
		_eventTrigger = _trigger;
	}
	
	private void SetEventFunction(string _func)
	{
		_eventFunction = _func;
	}

	private void SetCurrencyGold(int _gold)
	{
		// n0 adds group separators and no decimals, e.g. 12345 prints as "12,345" under a culture
		// that uses commas.
		_labelActionButtonGold.text = string.Format("{0:n0}", _gold);
		// A cost equal to the user's gold still counts as affordable: a cost of 500 with 500 gold
		// keeps the normal colors.
		if( _gold <= UserDataManager.UserData.GetGold() )
		{
			_labelActionButtonGold.gradientTop = _normalColorTop;
			_labelActionButtonGold.gradientBottom = _normalColorBot;
		}
		else
		{
			_labelActionButtonGold.gradientTop = _emptyColorTop;
			_labelActionButtonGold.gradientBottom = _emptyColorBot;
		}
		gameObject.SendMessage("Sort");
	}
	
	private void SetCurrencyResourceIconDisable()
	{
		for( int i = 0; i < _objectResourceIcon.Length; i++ )
		{
			_objectResourceIcon[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Icon i shows entry i and is parked on the anchor before the animation starts, so the open
	/// animation always begins from a collapsed stack. Icons past the list length are not touched
	/// here.
	/// </summary>
	private void SetCurrencyResource(List<CharGrowthResource> _requireResourceList)
	{
		// 캐릭터 요구재료
		for( int i = 0; i < _requireResourceList.Count; i++ )
		{
			_objectResourceIcon[i].SetActive( true );
			_objectResourceIcon[i].SendMessage("SetResource", _requireResourceList[i]);
			_transformResourceIcon[i].localPosition = _resourcePosition1Piece[0];			
		}		
		
		StopAllCoroutines();
		// Counts of 2 to 4 pick the matching layout. Any other count, including 1, uses the
		// one-piece layout.
		if( _requireResourceList.Count == 2 )
		{
			StartCoroutine("ResourceIconOpen", _resourcePosition2Piece);
		}
		else if( _requireResourceList.Count == 3 )
		{
			StartCoroutine("ResourceIconOpen", _resourcePosition3Piece);
		}
		else if( _requireResourceList.Count == 4 )
		{
			StartCoroutine("ResourceIconOpen", _resourcePosition4Piece);
		}		
		else
		{
			StartCoroutine("ResourceIconOpen", _resourcePosition1Piece);
		}
	}
	
	private void ResetCurrency(int _growthWindowType)
	{
		StopAllCoroutines();		
		SetCurrencyGold(0);
		// Type 0 only zeroes the cost and leaves the icons where they are. Any other type also
		// animates them back to the anchor.
		if( _growthWindowType != 0 )
		{
			StartCoroutine("ResourceIconClose");
		}
	}	
	
	/// <summary>
	/// Eases each active icon from the anchor to _targetList[i] with rate 1 - cos(t/T·π/2), which
	/// starts slow and ends fast. With the default 0.2 s, at t = 0.1 the rate is 1 - cos(π/4) ≈
	/// 0.29, so an icon is about 29% of the way there.
	/// </summary>
	private IEnumerator ResourceIconOpen(Vector3[] _targetList)
	{
		int i = 0;
		
		float _currentTime = 0.0F;
		while(true)
		{
			_currentTime = _currentTime + Time.deltaTime;
			// Once the elapsed time passes the duration, the icons are snapped exactly onto their
			// targets, so a long last frame cannot leave them short or past the target.
			if( _currentTime >  _iconMovingSeconds )
			{
				i = 0;
				for( ; i < _objectResourceIcon.Length; i++ )
				{
					if( _objectResourceIcon[i].activeSelf == false )
					{
						continue;
					}
					_transformResourceIcon[i].localPosition =  _targetList[i];															
				}		
				
				break;
			}		
			
			float _rateCos = 1.0f-Mathf.Cos((_currentTime/_iconMovingSeconds)*Mathf.PI*0.5f);
			i = 0;
			for( ; i < _objectResourceIcon.Length; i++ )
			{
				if( _objectResourceIcon[i].activeSelf == false )
				{
					continue;
				}
				_transformResourceIcon[i].localPosition = _resourcePosition1Piece[0] - (_resourcePosition1Piece[0]-_targetList[i])*_rateCos;
			}
			yield return null;
		}
		yield return null;
		
		i = 0;
		for( ; i < _objectResourceIcon.Length; i++ )
		{
			if( _objectResourceIcon[i].activeSelf == false )
			{
				continue;
			}
			GameUtil.ReverseZPosByTranform( _transformResourceIcon[i] );
		}			
	}
	
	private IEnumerator ResourceIconClose()
	{		
		int i = 0;
		// Records where each active icon sits now, so the close animation eases from there even if
		// an open animation was stopped part way.
		List<Vector3> _startVec = new List<Vector3>();
		i = 0;
		for( ; i < _objectResourceIcon.Length; i++ )
		{
			if( _objectResourceIcon[i].activeSelf == false )
			{
				continue;
			}
			_startVec.Add(_transformResourceIcon[i].localPosition);
		}
		
		// With no active icon the coroutine ends at once and skips the reset to a single empty
		// slot below.
		if(_startVec.Count == 0)
		{
			yield break;
		}
				
		
		float _currentTime = 0.0F;
		while(true)
		{
			_currentTime = _currentTime + Time.deltaTime;
			if( _currentTime >  _iconMovingSeconds )
			{
				i = 0;
				for( ; i < _objectResourceIcon.Length; i++ )
				{
					if( _objectResourceIcon[i].activeSelf == false )
					{
						continue;
					}			
					_transformResourceIcon[i].localPosition = _resourcePosition1Piece[0];
				}
				break;
			}
			float _rateCos = 1.0f-Mathf.Cos((_currentTime/_iconMovingSeconds)*Mathf.PI*0.5f);
			i = 0;
			for( ; i < _objectResourceIcon.Length; i++ )
			{
				if( _objectResourceIcon[i].activeSelf == false )
				{
					continue;
				}
				_transformResourceIcon[i].localPosition =  _startVec[i] - (_startVec[i]-_resourcePosition1Piece[0])*_rateCos;
			}
			yield return null;
		}
		yield return null;
		
		// Ends in the same state as Initialize for the types that do not return early: every icon
		// is off except icon 0, which shows an empty slot at the anchor.
		i = 0;
		for( ; i < _objectResourceIcon.Length; i++ )
		{
			_objectResourceIcon[i].SetActive(false);
		}
				
		_objectResourceIcon[0].SetActive(true);
		_objectResourceIcon[0].SendMessage( "SetNullIcon" );
		
		_transformResourceIcon[0].localPosition = _resourcePosition1Piece[0];
		
		i = 0;
		for( ; i < _objectResourceIcon.Length; i++ )
		{
			if( _objectResourceIcon[i].activeSelf == false )
			{
				continue;
			}
			GameUtil.ReverseZPosByTranform( _transformResourceIcon[i] );
		}	
	}
	
	/// <summary>
	/// Sends the stored method name to the stored target only when both were set through
	/// SetEventTrigger and SetEventFunction. Otherwise the click does nothing.
	/// </summary>
	public void OnClickActionButton()
	{		
		if( _eventTrigger != null && string.IsNullOrEmpty( _eventFunction ) == false )
		{
			_eventTrigger.SendMessage( _eventFunction );
		}
	}
}
