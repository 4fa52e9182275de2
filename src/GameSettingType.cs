/// <summary>
/// Seventeen settings take 0 to 16 and GST_MAX_DEFAULT is 17; GST_MAX and GST_PUSH_AD_NIGHT are
/// aliases, so inserting a setting before GST_MAX_DEFAULT moves GST_MAX too.
/// </summary>
public enum GameSettingType
{
    GST_SOUND_EFFECTS,
    GST_SOUND_BGM,
    GST_QUEST_ALARM,
    GST_VIBRATION,
    GST_BOSS_DIRECTOR,
    GST_SELECT_LANGUAGE,
    GST_PUSH_MOVEMENT,
    GST_PUSH_ARENA,
    GST_PUSH_ROULETTE,
    GST_PUSH_ADVERTISE,
    GST_PUSH_ADVERTISE_NIGHT,
    GST_FULLSCREEN_RESOLUTION,
    GST_PUSH_TERRITORY,
    GST_SOUND_VOICE,
    GST_VOICE_LANGUAGE,
    GST_AUTO_IDLEMODE,
    GST_SAVING_MODE,
    GST_MAX_DEFAULT,
    GST_MAX = GST_MAX_DEFAULT,
    GST_PUSH_AD_NIGHT = GST_PUSH_ADVERTISE_NIGHT
}
