/// <summary>
/// Five scene values numbered 0–4, followed by Count at 5.
/// </summary>
public enum fcE_GAME_SCENE_TYPE {
    StartScene,
    LoginScene,
    MainScene,
    BattleScene,
    StoryScene,
    Count
}
