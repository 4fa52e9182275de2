/// <summary>
/// Holds a tab code and the local text that SkillInfoData returns for it.
/// </summary>
public class SkillDictionaryTabName
{
   public int _tabNameCode ;
   public string _tabName;

   public SkillDictionaryTabName(int _code)
   {
       _tabNameCode = _code;
       _tabName = SkillInfoData.GetLocalText(_code);
   }
}
