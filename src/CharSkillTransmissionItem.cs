/*
 * Shows one hero in a transmission slot, either as it is or as the trade preview. Awake creates a
 * CharIcon prefab as a child. SetInvenIndex shows the hero unchanged, while SetTransferCharAfter
 * and SetReciverCharAfter store minus or plus GetTransferCount as a skill offset. CreateButton
 * fills the icon with that offset added to the total skill level and sets the deck label, and
 * OnClickInfo opens the info window with the same offset.
 */
using UnityEngine;

public class CharSkillTransmissionItem : MonoBehaviour {	
	// 버튼 및 버튼 컨택
	public UnityEngine.GameObject 	_objectContain		= null;							// 이벤트 트리거를 위한 표시
	public UnityEngine.GameObject	_objectMark			= null;
	public UILabel			_labelMarkValue		= null;
	public UnityEngine.GameObject	_objectDeckStateLabel	= null;							// 현재 분대, 저장 분대
	public Color _colorCurrentDeckTop;
	public Color _colorCurrentDeckBot;
	public Color _colorSaveDeckTop;
	public Color _colorSaveDeckBot;
	public Color _colorTerritoryDeckTop;
	public Color _colorTerritoryDeckBot;
	
	//--------------------------------------------------
	// 변수 선언
	UnityEngine.GameObject 			_objectCharIcon		= null;							// 표시된 캐릭터 버튼
	CharInvenBasic			_charInvenBasic		= null;							// 현재 표시할 캐릭터 인벤
	/// <summary>
	/// Offset added to the shown and the info skill level; 0 for the plain view.
	/// </summary>
	int 					_transferSkillLevel = 0;
	
	//--------------------------------------------------
	// 초기화
	void Awake()
	{
		// The icon is created only here and refilled by later calls, so Awake must run before any
		// Set message arrives.
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(UnityEngine.GameObject)), Vector3.zero, Quaternion.identity) as UnityEngine.GameObject;
		Transform iconTransform = _objectCharIcon.transform;
		iconTransform.parent = this.transform;
		iconTransform.localScale = Vector3.one;
		iconTransform.localPosition = Vector3.zero;
		_objectCharIcon.SetActive(false); // 미리 꺼준다.
	}
	/// <summary>
	/// 기본 설정
	/// </summary>
	void SetEmpty()
	{
		_transferSkillLevel = 0;
		_charInvenBasic = null;
		_objectCharIcon.SetActive(false);
		_objectDeckStateLabel.SetActive(false);
		SetMarkActive(false);// 강화할 캐릭터 유무 표시
	}
	
	void SetMarkActive(bool _isActive)
	{
		if (_objectMark != null)
		{
			_objectMark.SetActive(_isActive);
		}
	}
	/// <summary>
	/// Stores the offset and labels it. Negative values print with their own minus sign and the
	/// rest get '+', so 0 shows as '+0' and 2 as '+2'.
	/// </summary>
	void SetMarkValue(int _value)
	{
		_transferSkillLevel = _value;
		if (_labelMarkValue != null)
		{
			if (_value < 0)
			{
				_labelMarkValue.text = _value.ToString();
			}
			else
			{
				_labelMarkValue.text = string.Format("+{0}", _value.ToString());
			}
		}
	}
	/// <summary>
	/// 캐릭터 인벤 인덱스 설정
	/// </summary>
	/// <param name="_index"></param>
	void SetInvenIndex(uint _index)
	{
		// Index 0 empties the slot. A missing inventory entry logs and returns without filling the
		// icon.
		if (_index == 0)
		{
			SetEmpty();
			return;
		}
		_objectCharIcon.SetActive(true);
		
		// 캐릭터 인벤 검색
		_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);
		if (_charInvenBasic == null)
		{
			GameUtil.Log("CharGridItem - SetInvenIndex Inven = null");
			return;
		}
		SetMarkValue(0);
		CreateButton();
	}
	
	void SetTransferCharAfter(uint _index)
	{
		if (_index == 0)
		{
			SetEmpty();
			return;
		}
		_objectCharIcon.SetActive(true);
		
		// 캐릭터 인벤 검색
		_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);
		if (_charInvenBasic == null)
		{
			GameUtil.Log("CharGridItem - SetInvenIndex Inven = null");
			return;
		}
		
		// Preview for the giver uses a negative offset. For example, a transfer count of 2 shows a
		// total skill level of 7 as 5, with '-2'.
		SetMarkValue(-CharSkillTransmissionData.GetTransferCount());
		CreateButton();
	}
	
	void SetReciverCharAfter(uint _index)
	{
		if (_index == 0)
		{
			SetEmpty();
			return;
		}
		_objectCharIcon.SetActive(true);
		
		// 캐릭터 인벤 검색
		_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);
		if (_charInvenBasic == null)
		{
			GameUtil.Log("CharGridItem - SetInvenIndex Inven = null");
			return;
		}
		
		// Preview for the receiver uses a positive offset, so 7 with a count of 2 shows as 9, with
		// '+2'.
		SetMarkValue(CharSkillTransmissionData.GetTransferCount());
		CreateButton();
	}
	
	
	/// <summary>
	/// Fills the icon from _charInvenBasic. A missing base record empties the slot instead.
	/// </summary>
	void CreateButton()
	{
		if( _charInvenBasic != null ) 
		{
			CharBasic charBasic1 = _charInvenBasic.GetCharBasic();
			if( charBasic1 == null ) 
			{
				SetEmpty();
				GameUtil.Log("CharGridItem - CreateButton Char 1 = null");
				return;
			}
			
			_objectCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());
			_objectCharIcon.SendMessage("SetEventTrigger", _objectContain);
			_objectCharIcon.SendMessage("SetStar", charBasic1);
			_objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName );
			_objectCharIcon.SendMessage("SetCharType", charBasic1._type);
			_objectCharIcon.SendMessage("SetCharInvenBasic", _charInvenBasic);
			_objectCharIcon.SendMessage("SetDisable", false);
			_objectCharIcon.SendMessage("SetUsable", true); 
			
			_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData( _charInvenBasic.GetLevel(), charBasic1._growthInfo._maxLevel));
			_objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel() + _transferSkillLevel);
			_objectCharIcon.SendMessage("SetRune", _charInvenBasic);
			// 저장 덱 여부 표시
			int arrayID = CharDeckManager.GetCurrentDeckArrayByInvenIndex( _charInvenBasic.GetIndex() );
			if( arrayID != -1 ) 
			{
				_objectDeckStateLabel.SetActive( true );			
				_objectDeckStateLabel.SendMessage( "SetText" , LocalTextData.GetLocalText(13));
				_objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorCurrentDeckTop);
				_objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorCurrentDeckBot);
			}
			else if( CharDeckManager.IsDeckCharCheckByInvenIndex( _charInvenBasic.GetIndex() ) ) 
			{
				_objectDeckStateLabel.SetActive( true );			
				_objectDeckStateLabel.SendMessage( "SetText" , LocalTextData.GetLocalText(381));
				_objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorSaveDeckTop);
				_objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorSaveDeckBot);
			}
			else if( _charInvenBasic.IsTerritory() ) 
			{
				_objectDeckStateLabel.SetActive( true );			
				_objectDeckStateLabel.SendMessage( "SetText" , LocalTextData.GetLocalText(352));
				_objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorSaveDeckTop);
				_objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorSaveDeckBot);
			}
			else
			{
				_objectDeckStateLabel.SetActive( false );
			}
		}
		
		// The mark is shown whenever CreateButton does not return early.
		SetMarkActive(true);  // 강화할 캐릭터 유무 표시
	}
	
	// 정보를 누르면
	public void OnClickInfo()
	{
		SimpleBattleData simpleBattleData = GameUtil.ConvertSimpleByCharInven(_charInvenBasic, 0);
		
		// Applies the same offset, so the info window matches the preview.
		simpleBattleData._skillLevel = simpleBattleData._skillLevel + _transferSkillLevel;

		if (FindObjectManager.instance != null) 
		{
			FindObjectManager.instance.SetSimpleCharWindowByCharData(new BattleCharData(simpleBattleData));
		}
	}
}
