/*
 * Builds one growth request for a single target character. Setting TargetIndex looks up the
 * target's inventory entry, its growth rules and its sort score. The Add/Remove methods then put
 * material indexes into the one shared _stuffList and keep running totals of experience, gold and
 * skill levels, which the IsMax checks and the auto-select counts read. Level-up, skill-up,
 * upgrade and synthesis all share the list and the gold total. ClearData resets them together with
 * the target. ApplyExpert and CreateGrowEffectWindowData use the totals once the materials are
 * chosen.
 */
using System;

public class CharGrowthUpRequestData {
	/// <summary>
	/// Growth request types, as GrowthWindowType: a unit upgrade is an evolution.
	/// </summary>
	public enum UpgradeType
	{
		ULT_UNIT = (int)GrowthWindowType.GWT_EVOLUTION
	}

	/// <summary>
	/// Selected card index: DEFAULT, 0, is no card.
	/// </summary>
	public enum SCI : uint
	{
		DEFAULT = 0
	}

	/// <summary>
	/// Caps the level-up list in IsMaxLevelupStuff and sets the remainder in
	/// GetRequireLevelUpAutoSelectCount.
	/// </summary>
	private const int MAX_LEVELUP_STUFF = 10;	//현재 한번에 할수 있는 레벨업 재료

	//우선 <<<<
	public System.Collections.Generic.List<uint> _stuffList;	//리스트에 추가된 char index
	private bool _autoSelectMode = false;     //자동선택 처리중인지
   private UInt32 _targetIndex;				//대상 char index
   /// <summary>
   /// Updated step by step as materials are added and removed, not recomputed from the list.
   /// </summary>
   private int _gainExp;				//재료(들)이 주는 합계 exp
	private int _levelupGold;		//레벨업 처리에 필요한 Gold
	private int _stuffSkillLevel;	//재료(들)이 주는 합계 skilllevel

	private bool _addSkillStuffe;	//현재 스킬레벨 증가만 선택한 상태

	private CharGrowthBasic _growthBasic;
	private CharInvenBasic _charInvenBasic;
   private GrowEffectWindowData _growEffectWindowData;

   /// <summary>
   /// Picks the experience multiplier in ApplyExpert and is passed into the grow effect data.
   /// </summary>
   private CharLevelUpSuccessType _levelUpSuccessType = CharLevelUpSuccessType.CLUST_SUCCESS;  //재료에 의한 레벨업 성공 체크
	//우선 >>>>

   //장비 강화
   private int _useStuffCount;   //실제 사용된 재료 숫자


   private const int MAX_SYNTHESIS_STUFF = 2;   //현재 한번에 할수 있는 펫 합성 재료 갯수

	public CharLevelUpSuccessType LevelUpSuceesType 
	{
		get { return _levelUpSuccessType; }
		set { _levelUpSuccessType = value; }
	}


   public CharGrowthUpRequestData()
   {
		_stuffList = new System.Collections.Generic.List<uint>();
   }

   /// <summary>
   /// The parameter hides the field, so assigning through the TargetIndex property is what runs the
   /// inventory lookup.
   /// </summary>
   public CharGrowthUpRequestData(UInt32 _targetIndex)
   {
      TargetIndex = _targetIndex;
      _stuffList = new System.Collections.Generic.List<uint>();
   }

   public bool AutoSelectMode
   {
      get { return _autoSelectMode; }
      set { _autoSelectMode = value; }
   }

   public CharInvenBasic CharInfo { get { return _charInvenBasic; } }
   
   public UInt32 TargetIndex  {
		get{ return _targetIndex; }
		// _growthBasic and the sort score are refreshed only when the lookup succeeds. A failed
		// lookup leaves _charInvenBasic null but keeps the earlier growth info.
		set{
         _targetIndex = value;
			_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_targetIndex);

         if (_charInvenBasic != null)
         {
            _growthBasic = _charInvenBasic.GetGrowthInfo();
            SortUtil.CharInvenCreteSortTotalScore(_charInvenBasic, CharSortType.CIST_STAR, null);
         }
		}
	}

	public int GainExp {
		get{ return _gainExp; }
		set{ _gainExp = value; }
	}
	
	public int LevelupGold {
		get{ return _levelupGold; }
		set{ _levelupGold = value; }
	}
	
	public int StuffSkillLevel {
		get{ return _stuffSkillLevel; }
		set{ _stuffSkillLevel = value; }
	}
	
	public bool AddSkillStuff {
		get{ return _addSkillStuffe; }
		set{ _addSkillStuffe = value; }
	}

	/// <summary>
	/// Leaves _autoSelectMode, _addSkillStuffe, _useStuffCount, _arrayIndex and the skill result
	/// slots unchanged.
	/// </summary>
	public void ClearData(UInt32 _targetIndex = 0){
		TargetIndex = _targetIndex;
		_gainExp = 0;
		_levelupGold = 0;
		_stuffSkillLevel = 0;
		_stuffList.Clear();
      _growEffectWindowData = null;
		_randomBoxBasic = null;
		_synthesisBasic = null;

      _levelUpSuccessType = CharLevelUpSuccessType.CLUST_SUCCESS;
	}

   public Int64 GetListSortValue()
   {
      if(_charInvenBasic == null)
      {
         return 0;
      }
      return _charInvenBasic.GetSortTotalScore();
   }

	//업그레이드에 재료추가
	public bool AddUpgradeStuff(UInt32 _stuffIndex){
		if(IsMaxUpgradeStuff()){
			//MaxCount
			return false;
		}

		_stuffList.Add(_stuffIndex);
		return true;
	}

   //레벨업에 재료추가
   public bool AddLevelupStuff(UInt32 _stuffIndex){

      // Refuses once the exp already gained would simulate the target to its max level. The
      // message box is shown only outside auto-select mode.
      if(IsTargetMaxLevel())
      {
         if(!_autoSelectMode && FindObjectManager.instance)
         {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2067), null, MsgBoxType.MSG_TIMECLOSE, 1.0f,MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));   //타겟 레벨이 MAX이므로 재료추가가 불가합니다.
         }
         return false;
      }

		if(IsMaxLevelupStuff()){
			//MaxCount
			return false;
		}

		// The index is appended before the lookup. A failed lookup returns false with the index
		// still in the list and no totals added.
		_stuffList.Add(_stuffIndex);

		CharInvenBasic stuff = CharInvenManager.GetCharInvenByIndex(_stuffIndex);

		if(stuff == null){
			return false;
		}

		//계산
		_gainExp += stuff.GetStuffExpValue();
		_levelupGold += stuff.GetStuffGoldValue();

		return true;
	}

	public void RemoveLevelupStuff(UInt32 _stuffIndex){
		// If the material no longer resolves after removal, its exp and gold stay in the totals.
		if(!_stuffList.Contains(_stuffIndex)){
			GameUtil.Log("Not Remove LevelupStuff // Contains false "+_stuffIndex);
			return;
		}

		_stuffList.Remove(_stuffIndex);

		CharInvenBasic stuff = CharInvenManager.GetCharInvenByIndex(_stuffIndex);

		if(stuff == null){
			return;
		}

		_gainExp -= stuff.GetStuffExpValue();
		_levelupGold -= stuff.GetStuffGoldValue();
	}

	//스킬업에 재료추가
	//_stuffIndex <- Char Index
	public bool AddSkillupStuff(UInt32 _stuffIndex){
      if (_charInvenBasic == null)
      {
         return false;
      }
      
      if (IsMaxSkillLevel())
      {
         if (!_autoSelectMode && FindObjectManager.instance)
         {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2067), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));   //타겟 레벨이 MAX이므로 재료추가가 불가합니다.
         }
         return false;
      }

		CharInvenBasic stuff = CharInvenManager.GetCharInvenByIndex(_stuffIndex);

		if(stuff == null){
			return false;
		}

		_addSkillStuffe = true;

		_stuffList.Add(_stuffIndex);
		// Each material adds its own skill level plus one; a level-2 material adds 3. The gold per
		// material comes from the target's _skillGrowGoldValue, not from the material.
		_stuffSkillLevel += stuff.GetSkillLevel() + 1;

		_levelupGold += _charInvenBasic.GetGrowthInfo()._skillGrowGoldValue;


      // Going past the max only shows notice 1841; the material stays added and true is still
      // returned.
      if (IsOverMAXSkillLevel() && !_autoSelectMode && FindObjectManager.instance)
      {
         FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1841), null, MsgBoxType.MSG_SHADOW_OK, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
      }

      return true;
	}

	public void RemoveSkillupStuff(UInt32 _stuffIndex){
		if(!_stuffList.Contains(_stuffIndex)){
			GameUtil.Log("Not Remove LevelupStuff // Contains false "+_stuffIndex);
			return;
		}

		// The flag is cleared on any removal, even when other skill materials remain in the list.
		_addSkillStuffe = false;

		_stuffList.Remove(_stuffIndex);
		
		CharInvenBasic stuff = CharInvenManager.GetCharInvenByIndex(_stuffIndex);
		
		if(stuff == null){
			return;
		}
		
		_stuffSkillLevel -= stuff.GetSkillLevel() + 1;
		_levelupGold -= _charInvenBasic.GetGrowthInfo()._skillGrowGoldValue;
	}

	public bool IsMaxUpgradeStuff(){
		if(_charInvenBasic == null){
			return false;
		}
		
		if(_growthBasic == null){
			return false;
		}
		
		// The upgrade cap comes from the target's growth info. Without a target or growth info
		// there is no cap.
		if(_stuffList.Count >= _growthBasic._growResourceCharCount){
			return true;
		}

		return false;
	}
	
	public bool IsMaxSkillLevel(){
		if(_charInvenBasic == null){
			return false;
		}
		
		if(_growthBasic == null){
			return false;
		}

		// Uses >=, while IsOverMAXSkillLevel uses >. With skill 3, material levels 2 and max 5,
		// this returns true and the other returns false.
		if(_charInvenBasic.GetSkillLevel() + _stuffSkillLevel >= _growthBasic._skillGrowMaxLevel){
			return true;
		}
		
		return false;
   }
   
   public bool IsOverMAXSkillLevel()
   {
      if(_charInvenBasic == null)
      {  
         return false;
      }
      
      if (_growthBasic == null)
      {
         return false;
      }

      if (_charInvenBasic.GetSkillLevel() + _stuffSkillLevel > _growthBasic._skillGrowMaxLevel)
      {
         return true;
      }
      
      return false;
   }

	public bool IsMaxLevelupStuff(){
		if(_stuffList.Count >= MAX_LEVELUP_STUFF){
			return true;
		}

		return false;
	}

	public bool IsTargetMaxLevel(){
		if(_charInvenBasic == null){
			return false;
		}

		// Simulates the levels gained from current exp plus _gainExp. For example: level 1, exp
		// 50, gain 200, thresholds 100 then 150, max level 10. Then 250 becomes level 2 with 150,
		// which becomes level 3 with 0. The loop stops when exp falls below the next threshold or
		// the max level is reached.
		Int32 SimulationLevel = _charInvenBasic.GetLevel();
		Int32 SimulationExpert = _charInvenBasic.GetExpert();
		Int32 SimulationMaxLevel = _charInvenBasic.GetGrowthInfo()._maxLevel;

		SimulationExpert += _gainExp;
		Int32 CurrMaxExpert = 0;

		while(true)
		{
			CurrMaxExpert = _charInvenBasic.GetGrowthInfo().GetNextMaxExperience(SimulationLevel);
			if (SimulationExpert >= CurrMaxExpert)
			{//최대경험치에 도달 했으면
				if (SimulationLevel < SimulationMaxLevel)
				{//최대 레벨보다 낮으면
					SimulationLevel += 1;				//그 이상 레벨업을 시도
					SimulationExpert -= CurrMaxExpert;
				}
				else
				{//최대 레벨이면
					break;				//그 이상 레벨업을 시도 하지 않는다
				}
			}
			else
			{
				break;				//다음 레벨업이 필요한 경험치가 계산되었으므로 while loop 끝냄
			}
		}

		if (SimulationLevel >= SimulationMaxLevel)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Reports whether the target's character is a combination character.
	/// </summary>
	public bool IsSpecialTarget(){
		return _charInvenBasic.GetCharBasic().IsCombinationChar();
	}

	/// <summary>
	/// Entries that no longer resolve are skipped. The first material in the warning list makes
	/// this return true.
	/// </summary>
	public bool IsSpecialStuff(){

		for(int i = 0, iMax = _stuffList.Count; i < iMax; ++i){
			 CharInvenBasic io_CharInvenData = CharInvenManager.GetCharInvenByIndex(_stuffList[i]);
			 if(io_CharInvenData == null)
			 {
				 continue;
			 }
			if(io_CharInvenData.IsIncludeWarningList(true)){
				return true;
			}
		}


		return false;
	}

	public int GetUpgradeCurrency(){
		if(_growthBasic == null){
			return 0;
		}

		return _growthBasic._growGoldValue;
	}

	public int GetRequireUpgradeAutoSelectCount(){
		if(_growthBasic == null){
			return 0;
		}
		
		// With 4 required materials and 1 in the list, 3 remain to auto-select.
		return _growthBasic._growResourceCharCount - _stuffList.Count;
	}

	public int GetRequireSkillUpAutoSelectCount(){
		if(_growthBasic == null){
			return 0;
		}
		
		// Subtracts the material count, not the accumulated _stuffSkillLevel, from the max skill
		// level. A max of 5 with 2 materials gives 3.
		return _growthBasic._skillGrowMaxLevel - _stuffList.Count;
	}

	public int GetRequireLevelUpAutoSelectCount(){
		return MAX_LEVELUP_STUFF - _stuffList.Count;
	}

	public string GetTargetCharName(){
		if(_charInvenBasic == null){
			return string.Empty;
		}

		CharBasic charBasic = _charInvenBasic.GetCharBasic();

		if(charBasic == null){
			return string.Empty;
		}

		return charBasic._name;
	}

	public void ApplyExpert()
	{
		if(_charInvenBasic == null)
		{
			return;
		}

		// With no exp gained nothing is sent. Otherwise exp is scaled by the success multiplier
		// and truncated to Int32; 350 at 1.5 sends 525.
		if(_gainExp == 0)
		{
			return;
		}

		CharInvenManager.AddCharExpertByClient(_targetIndex, (Int32)(_gainExp * CharBalanceData.GetLevelUpSuccessMultiply(_levelUpSuccessType)));
	}

   public void CreateGrowEffectWindowData()
   {
      // A target index of 0 means no target.
      if (_targetIndex == 0)
      {
         return;
      }

      // Built once from the current level, exp, gain and success type. Later calls keep that
      // snapshot until ClearData sets it to null.
      if (_growEffectWindowData == null)
      {
         _growEffectWindowData = new GrowEffectWindowData(GameUtil.ParseInt(0), _charInvenBasic.GetCharBasic()._code, (float)_charInvenBasic.GetLevel(),(float)_charInvenBasic.GetExpert(), (float)_gainExp, (float)_levelUpSuccessType);
      } 
   }

   public GrowEffectWindowData GetGrowEffectWindowData()
   {
      return _growEffectWindowData;     
   }

   #region Log Data

   //장착 강화에 사용된 재료계수
   public int UseStuffCount {
      get { return _useStuffCount; }
      set { _useStuffCount = value; }
   }

   #endregion


   #region SkillUp

   /// <summary>
   /// Holds five result slots; an index outside 0 to 4 throws.
   /// </summary>
   private CharSkillBuffUpgradeDataType[] _skillUpResultType = new CharSkillBuffUpgradeDataType[5];

   public void ClearSkillResultType()
   {
      for (int i = 0, iMax = _skillUpResultType.Length; i < iMax; ++i)
      {
         _skillUpResultType[i] = CharSkillBuffUpgradeDataType.CSBUDT_NONE;
      }
   }

   public void SetSkillUpResultType(int _array, CharSkillBuffUpgradeDataType _type)
   {
      // Once a slot is NEW or NEW_UPGRADE, any later set turns it into NEW_UPGRADE. A NEW followed
      // by an UPGRADE therefore reads NEW_UPGRADE.
      if(_skillUpResultType[_array] == CharSkillBuffUpgradeDataType.CSBUDT_NEW || _skillUpResultType[_array] == CharSkillBuffUpgradeDataType.CSBUDT_NEW_UPGRADE)
      {
         _skillUpResultType[_array] = CharSkillBuffUpgradeDataType.CSBUDT_NEW_UPGRADE;
      }
      else
      {
         _skillUpResultType[_array] = _type;
      }
   }

   public CharSkillBuffUpgradeDataType GetSkillUpResultType(int _array)
   {
      return _skillUpResultType[_array];
        }
    #endregion


    #region 펫축복

    //펫축복 뽑기에 사용됨
    private UInt32 _arrayIndex;
    /// <summary>
    /// Reset to null by ClearData.
    /// </summary>
    public RandomBoxBasic _randomBoxBasic;


    public UInt32 ArrayIndex
    {
        get { return _arrayIndex; }
        set { _arrayIndex = value; }

    }
    #endregion

    #region 펫 합성

    public SynthesisBasic _synthesisBasic;

    //펫 합성 재료 추가
    public bool AddSynthesisStuff(UInt32 _stuffIndex)
    {
        // Synthesis accepts at most MAX_SYNTHESIS_STUFF materials, counted in the shared list.
        if(MAX_SYNTHESIS_STUFF <= _stuffList.Count)
        {
            //MaxCount
            return false;
        }

        CharInvenBasic stuff = CharInvenManager.GetCharInvenByIndex(_stuffIndex);

        if (stuff == null)
        {
            return false;
        }

        //동일 2개까지 추가된 경우는 없을거지만 혹시나?
        if(0 != _stuffList.Count)
        {
            CharInvenBasic prevStuff = CharInvenManager.GetCharInvenByIndex(GetStuffIndex(0));
            if(null == prevStuff)
            {
                _stuffList.Clear();
                _levelupGold = 0;
            }
            else
            {
                //동일 그룹인지 확인
                if(prevStuff.GetCharBasic()._groupCode != stuff.GetCharBasic()._groupCode)
                {
                    //동일 그룹 아님 그냥 나감
                    return false;
                }
            }
        }

        //조합 가능한지 정보 얻기
        _synthesisBasic = CharSynthesisData.GetSynthesisBasicByGroupCode(stuff.GetCharBasic()._groupCode);
        if(null == _synthesisBasic)
        {
            //조합이 존재하지 않음
            return false;
        }

        _stuffList.Add(_stuffIndex);

        // The recipe's gold is charged only once the pair is complete; a single material shows
        // zero gold.
        if(2 == _stuffList.Count)
        {   //이때 설명내용을 셋팅해준다
            _levelupGold = _synthesisBasic._gold;
        }

        return true;
    }

    public void RemoveSynthesisStuff(UInt32 _stuffIndex)
    {
        if (false == _stuffList.Contains(_stuffIndex))
        {
            GameUtil.Log("Not Remove LevelupStuff // Contains false " + _stuffIndex);
            return;
        }

        _stuffList.Remove(_stuffIndex);
        CharInvenBasic stuff = CharInvenManager.GetCharInvenByIndex(_stuffIndex);
        if (stuff == null)
        {
            //서버에서 이미 삭제 됨 무시한다
            return;
        }

        // Gold is zeroed only when the removed material still resolves. Otherwise the earlier cost
        // remains.
        _levelupGold = 0;

    }


    public bool IsMaxSynthesisStuff()
    {
        // Compares for equality with the cap, which AddSynthesisStuff never exceeds.
        if(MAX_SYNTHESIS_STUFF == _stuffList.Count)
        {
            return true;
        }

        return false;

    }

    public uint GetStuffIndex(int _array)
    {
        // Returns 0 for an index past the end of the list.
        if(_array < _stuffList.Count)
        {
            return _stuffList[_array];
        }

        return 0;

    }

    /// <summary>
    /// Returns 0 when no synthesis recipe has been chosen.
    /// </summary>
    public int GetSynthesisCode()
    {
        if(null == _synthesisBasic)
        {
            return 0;
        }

        return _synthesisBasic._code;

    }

    #endregion
}
