/// <summary>
/// NONE is 0 and the members count up from it. A finished fade-out (BSS_FADE_OUT) is the resting
/// state: its readers (BlackScene.SetFadeIn, BackButtonChecker, PrologStepManager) take it as NONE.
/// </summary>
public enum BlackSceneState
{
	NONE,
	BSS_FADE_OUT_ING,
	BSS_FADE_OUT_CALLFUN,
	BSS_FADE_IN,
	BSS_FADE_IN_CALLFUN,
	BSS_FADE_IN_ING,
	BSS_FADE_OUT = NONE
}
