/// <summary>
/// PT_MILEAGE is 0 and the members count up from it.
/// </summary>
public enum PackageType
{
	PT_MILEAGE,
	PT_EVENT_COLLECT
}
