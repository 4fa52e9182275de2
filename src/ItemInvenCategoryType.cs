/// <summary>
/// IIC_RANDOMBOX is 0 and the members count up from it.
/// </summary>
public enum ItemInvenCategoryType
{
	IIC_RANDOMBOX,
	IIC_RESOURCE
}
