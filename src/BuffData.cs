/// <summary>
/// Buff constants used by the battle logic.
/// </summary>
public static class BuffData
{
	/// <summary>
	/// The action a copied buff carries; BuffBasic.IsCopyIgnore treats action 1 on its own.
	/// </summary>
	public enum BUFF_COPY_ACTION_TYPE
	{
		BCAT_COPY
	}

	/// <summary>
	/// The use types of BuffBasic._useType: 0 both, 1 arena (see BuffBasic), 2 a debuff, which the
	/// create-buff lists take first.
	/// </summary>
	public enum BUFF_USE_TYPE
	{
		BUT_DEBUFF = 2
	}
}
