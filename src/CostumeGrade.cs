/// <summary>
/// Two grades by order: CG_NOMAL is 0, the default, and CG_SPECIAL is 1.
/// </summary>
internal enum CostumeGrade
{
    CG_NOMAL,
    CG_SPECIAL
}
