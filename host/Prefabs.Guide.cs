// The battle guide's prefabs: its topics' list row (GuideListGridItem, whose tap selects its topic) and each topic's preview
// (Prefabs/Guide/<the row's _prefabsName>), blank.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>Called by Register.</summary>
		static void RegisterGuide()
		{
			Kit.Fill(Resource("Prefabs/Guide/GuideListGridItem").AddComponent<GuideListGridItem>());
			foreach (string _name in new[] { "GuideCampaign", "GuideDuel", "GuideHeroPower", "GuideRune", "GuideFormation" })
			{
				Resource("Prefabs/Guide/" + _name);
			}
		}
	}
}
