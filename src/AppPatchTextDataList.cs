/// <summary>
/// Codes of the patch step's texts in AppPatchTextBasicList; they take 1 to 6, below the other
/// patch texts, which start at 25.
/// </summary>
public enum AppPatchTextDataList
{
	ATT_BUNDLE_CONNECT = 1,
	ATT_BUNDLE_ERROR = 2,
	ATT_BUNDLE_FAILD = 3,
	ATT_BUNDLELOADING = 4,
	ATT_BUNDLE_DOWN = 5,
	ATT_BUNDLE_SIZE = 6
}
