/// <summary>
/// One resource an enchant consumes.
/// </summary>
public class EnchantResource
{
	public int _code;
	public int _count;
}
