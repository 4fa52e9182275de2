/*
 * Shows two growth stats for a character, before and after growth. The first row holds either the
 * support rate or damage, and the second row holds max health; each row shows the new value and an
 * increase note. SetBeforeGrowStatInfo must run first, because SetAfterGrowStatInfo reads the
 * stored before data for every difference. Icons and labels are updated through messages, and each
 * row's sort object is messaged after its text changes.
 */
using UnityEngine;

public class CharacterGrowStatInfo : MonoBehaviour
{
	public GameObject _objectSort1 = null;
	public GameObject _objectSort2 = null;
	
	public GameObject _objectStatIcon1 = null;
	public GameObject _objectStatIcon2 = null;
	public GameObject _objectAfterValue1 = null;
	public GameObject _objectAfterValue2 = null;
	public GameObject _objectIncreaseValue1 = null;
	public GameObject _objectIncreaseValue2 = null;
	
	public string _supportIconName = "card_icon_support";
	public string _attckIconName = "card_icon_attack";
	public string _healthIconName = "card_icon_life";
		
	private BattleCharData _beforeBattleData = null;
	
	private void SetBeforeGrowStatInfo(BattleCharData _battleCharData)
	{
		_beforeBattleData = _battleCharData;
	}
	
	private void SetAfterGrowStatInfo( BattleCharData _afterBattleCharData )
	{
		float _beforeValue = 0.0f;
		float _afterValue = 0.0f;
		
		float _beforeHp = 0.0f;
		float _afterHp = 0.0f;
		
		string _increaseValueStr = string.Empty;
				
		// 공격 or 지원
		if( _afterBattleCharData.GetChar()._type == 4 )
		{
			_objectStatIcon1.SendMessage( "ChangeSpriteByName", _supportIconName );
			
			// 지원
			_beforeValue = _beforeBattleData.GetCharStat().GetSupportValue();		
			_afterValue = _afterBattleCharData.GetCharStat().GetSupportValue();
			
			// The rate is scaled by 100 and shown with up to two decimals: 0.125 prints "12.5%",
			// and a rise from 0.1 to 0.125 prints "(▲2.5%)".
			_objectAfterValue1.SendMessage( "SetText", string.Format( "{0}%", (_afterValue*100.0f).ToString("0.##")) );
			if( _afterValue == _beforeValue )
			{
				_increaseValueStr = string.Empty;
			}
			else			
			{
				_increaseValueStr = string.Format( "(▲{0}%)", ((_afterValue-_beforeValue)*100.0f).ToString("0.##") );
			}
		}
		else
		{
			_objectStatIcon1.SendMessage( "ChangeSpriteByName", _attckIconName );
			
			// 공격
			_beforeValue = _beforeBattleData.GetCharStat().GetDamageValue();
			_afterValue = _afterBattleCharData.GetCharStat().GetDamageValue();
		
			_objectAfterValue1.SendMessage( "SetText", ((int)_afterValue).ToString() );
			if( _afterValue == _beforeValue )
			{
				_increaseValueStr = string.Empty;
			}
			else			
			{
				// The difference uses values truncated to int: before 10.9 and after 12.2 print
				// "12" and "(▲2)". Only exact float equality gives an empty note, so a rise within
				// the same integer prints "(▲0)".
				_increaseValueStr = string.Format( "(▲{0})", (int)((int)_afterValue-(int)_beforeValue));
			}
		}
		
		_objectIncreaseValue1.SendMessage( "SetText", _increaseValueStr );
		_objectSort1.SendMessage("Sort");	
				
		_objectStatIcon2.SendMessage( "ChangeSpriteByName", _healthIconName );
		
		// Max health follows the same truncation rule as damage.
		_beforeHp = _beforeBattleData.GetCharStat().GetMaxHealth();
		_afterHp = _afterBattleCharData.GetCharStat().GetMaxHealth();
		
		_objectAfterValue2.SendMessage( "SetText", ((int)_afterHp).ToString()   );
		if( _afterHp == _beforeHp )
		{
			_increaseValueStr = string.Empty;
		}
		else
		{
			_increaseValueStr = string.Format( "(▲{0})", (int)((int)_afterHp-(int)_beforeHp));
		}

		_objectIncreaseValue2.SendMessage( "SetText", _increaseValueStr );
		_objectSort2.SendMessage("Sort");					
	}
}
