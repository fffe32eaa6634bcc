/// <summary>
/// Two values in declared order: LoadPage 0 and LoadProgressPage 1.
/// </summary>
public enum UserGuideStep
{
    LoadPage,
    LoadProgressPage,
}
