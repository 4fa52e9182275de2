/// <summary>
/// Windows a UIMoveControllerBasic moves to (UIMoveTargetWindowsType).
/// </summary>
public static class UIMoveType
{
	public const int UIMF_SHOP = (int)UIMoveTargetWindowsType.UTWT_SHOP_NORMAL;
}
