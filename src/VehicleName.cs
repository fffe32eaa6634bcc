/// <summary>
/// Three values numbered 0 to 2 in the order declared here.
/// </summary>
public enum VehicleName
{
    战车,
    汽车人,
    机甲,
}
