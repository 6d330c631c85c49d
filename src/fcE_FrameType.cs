/// <summary>
/// Sixteen frame entry kinds numbered 0–15, running from Effect and Sound through the camera
/// actions to DissolveCharacter.
/// </summary>
public enum fcE_FrameType {
    Effect,
    Sound,
    Trail,
    Attack,
    Lighting,
    Decal,
    EnableTag,
    ShakeCamera,
    Model,
    CharacterIlluminated,
    CharacterWaterFX,
    CameraAction_CharacterFocusView,
    CameraAction_StartActionView,
    CameraAction_CameraEffect,
    LerpDirection,
    DissolveCharacter,
}
