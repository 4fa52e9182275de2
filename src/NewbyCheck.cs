/// <summary>
/// Holds the newbie steps as the login reply's newbie_state gives them.
/// </summary>
public class NewbyCheck
{
	/// <summary>
	/// Same values as NewbieState: CLEAR is 5, the state the other callers compare with.
	/// </summary>
	public enum TYPE
	{
		CLEAR = 5
	}
}
