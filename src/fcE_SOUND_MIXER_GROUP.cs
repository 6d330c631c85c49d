/// <summary>
/// Mixer groups take 0–7 and Count is 8; the four voice groups carry fcAttrMixerType with KOR or
/// ENG.
/// </summary>
public enum fcE_SOUND_MIXER_GROUP
{
    None,
    UI,
    BattleSFX,
    BGM,

    [fcAttrMixerType(fcE_VOICE_TYPE.KOR)]
    NPC_Voice,

    [fcAttrMixerType(fcE_VOICE_TYPE.KOR)]
    Battle_Voice,

    [fcAttrMixerType(fcE_VOICE_TYPE.ENG)]
    NPC_Voice_ENG,

    [fcAttrMixerType(fcE_VOICE_TYPE.ENG)]
    Battle_Voice_ENG,

    Count,
}
