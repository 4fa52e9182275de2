/// <summary>
/// The new-star duel window sends VMMT_DLC_01 to DeckBatchManager's SetBattleMap and SetTilemapTransform,
/// which read it as a DeckBatchType: its value is DBT_NEWSTAR_DUEL's (4), which picks the new-star duel map.
/// </summary>
public enum VersusModeMapType
{
	VMMT_DLC_01 = 4
}
