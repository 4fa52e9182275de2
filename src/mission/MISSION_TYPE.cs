namespace mission
{
	/// <summary>
	/// Mission success condition numbers (as MissionSuccessCondition): MT_GUIDE_BOOK is
	/// MSC_ACT_GUIDE.
	/// </summary>
	public static class MISSION_TYPE
	{
		public const int MT_GUIDE_BOOK = 54;
	}
}
