public enum RoleName
{
    // A driver's value is its sheep index plus one.
    暖羊羊 = 1,
    美羊羊,
}
