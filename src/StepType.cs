/// <summary>
/// Prologue step types as PrologSetBasic._type holds them (the NewbieState of the step played):
/// the dungeon prologue starts at the first story step, any other state at the nickname step.
/// </summary>
public enum StepType
{
	ST_DUNGEON_PROLOUGE = (int)NewbieState.NS_PROLOG,
	ST_LV_UP = (int)NewbieState.NS_NICKNAME
}
