/// <summary>
/// Element types (ElementType) of the items AddUserItemByClient and RemoveUserCurrencyByClient take:
/// a costume, and the mileage currency, which is a resource item.
/// </summary>
public enum UserItemType
{
	UIT_COSTUME = ElementType.ET_COSTUME,
	UIT_CURRENCY = ElementType.ET_RESOURCES
}
