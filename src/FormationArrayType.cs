/// <summary>
/// FAT_NORMAL is 0 and the members count up from it.
/// </summary>
public enum FormationArrayType
{
	FAT_NORMAL
}
