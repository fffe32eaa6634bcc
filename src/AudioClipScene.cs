/// <summary>
/// Three values: Game 0, UI 1, all 2; Game is the default.
/// </summary>
public enum AudioClipScene
{
    Game,
    UI,
    all,
}
