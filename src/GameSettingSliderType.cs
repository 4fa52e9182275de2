/// <summary>
/// Sliders 0 to 2: effects, BGM and voice; GSST_MAX is 3, the count.
/// </summary>
public enum GameSettingSliderType
{
    GSST_SOUND_EFFECTS,
    GSST_SOUND_BGM,
    GSST_SOUND_VOICE,
    GSST_MAX
}
