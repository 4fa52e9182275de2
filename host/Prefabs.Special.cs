// The special modes' prefabs: the stage row of the special-mode window's list (its caution with its label).
namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterSpecial()
		{
			SpecialModeListItem _row = Script<SpecialModeListItem>("Prefabs/SpecialModeWindow/SpecialModeListItem");
			// The caution takes its text by SetText, on its label.
			Kit.Fill(_row._objectCaution.AddComponent<nguiTextChanger>());
		}
	}
}
