/// <summary>
/// ATT_BUNDLE_CONNECT is 0 and the members count up from it.
/// </summary>
public enum AppPatchTextDataList
{
	ATT_BUNDLE_CONNECT,
	ATT_BUNDLE_ERROR,
	ATT_BUNDLE_FAILD,
	ATT_BUNDLELOADING,
	ATT_BUNDLE_DOWN,
	ATT_BUNDLE_SIZE
}
