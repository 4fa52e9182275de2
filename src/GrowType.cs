/// <summary>
/// GT_EVOLUTION_STUFF is -5, so GT_SKILLUP to GT_STUFF are -4 to -1. GT_LEVELUP restarts at 0, and
/// GT_SORTADD_VALUE is 6.
/// </summary>
public enum GrowType
{
    GT_SORTADD_VALUE = 6,
    GT_EVOLUTION_STUFF = -5,
    GT_SKILLUP,
    GT_DISASSEMBLE,
    GT_SELL,
    GT_STUFF,
    GT_LEVELUP = 0,
    GT_EVOLUTION,
    GT_AWAKEN,
    GT_AWAKEN_COMPLETE,
    GT_GROW_SOULITEM,
    GRT_STUFFUPGRADE,
    GT_SIZE,
    GT_REGEN,
    /// <summary>CharInvenManager.InsertCollectionChar's reward state reads the grow types at or below it (the stuff types) as no growth.</summary>
    GT_NO_GROW = GT_STUFF,
    /// <summary>CharacterViewer.SetBattleCharData's window line shows it gold beside the complete one: awakening open.</summary>
    GT_GROW_AVAILABLE = GT_AWAKEN,
    /// <summary>The gold form that awakens: CharAilltyAwakenInfo.SetCharIcon compares it with the awakened one (an awakened character has none: "Awakening complete"), and CharacterViewer.SetBattleCharData draws it gold.</summary>
    GT_GROW_COMPLETE = GT_AWAKEN,
    /// <summary>SkillUseCharListItem.SetSkillIcon reads it apart from the grown ones; the readers that skip growth (CharCardModalWindow, SortUtil: _growType &lt; 0) take negative types: the next below GT_EVOLUTION_STUFF.</summary>
    GT_NPC = -6
}
