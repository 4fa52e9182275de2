// The prologue's prefabs (scene 5): the step prefabs PrologSetData loads by the steps' names, the NPCs
// the step manager and the nickname screen load, and the card viewers the bonus window takes from
// PrefabsManager. Blank placeholders: the code only places, shows and hides them.
namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterProlog()
		{
			Bundle("prolog_01");
			Bundle("npc1_6");
			Bundle("npc2_6");
			foreach (string _viewer in new[] { "RandomBoxViewer", "ResourcesViewer", "CurrencyViewer", "CostumeViewer" })
			{
				Resource("Prefabs/ViewerGUI/" + _viewer);
			}
		}
	}
}
