/// <summary>
/// Fifteen switches take 0 to 14, with GSST_MAX at 15; their order differs from GameSettingType, so
/// language is 0 here but 5 there.
/// </summary>
public enum GameSettingSwitchType
{
    GGST_SELECT_LANGUAGE,
    GGST_SOUND_EFFECTS,
    GGST_SOUND_BGM,
    GGST_QUEST_ALARM,
    GGST_VIBRATION,
    GGST_BOSS_DIRECTOR,
    GGST_PUSH_MOVEMENT,
    GGST_PUSH_ARENA,
    GGST_PUSH_ROULETTE,
    GGST_FULLSCREEN_RESOLUTION,
    GGST_PUSH_TERRITORY,
    GGST_SOUND_VOICE,
    GGST_VOICE_LANGUAGE,
    GGST_AUTO_IDLEMODE,
    GGST_SAVING_MODE,
    GSST_MAX
}
