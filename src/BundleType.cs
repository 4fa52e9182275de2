/// <summary>
/// Font is 0 and the members count up from it.
/// </summary>
public enum BundleType
{
	Font,
	Prefab,
	Anim,
	Effect_Sound,
	BIN,
	Bgm,
	XML,
	Atlas_Ngui,
	Atlas_Tk2d,
	Voice
}
