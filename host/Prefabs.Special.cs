// The special modes' prefabs: the stage row of the special-mode window's list.
namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterSpecial()
		{
			Script<SpecialModeListItem>("Prefabs/SpecialModeWindow/SpecialModeListItem");
		}
	}
}
