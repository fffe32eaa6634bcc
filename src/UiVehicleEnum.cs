// UiVehicle StateI values, as RoleUiShow.ShowUISpecialIdle sends them.
public enum UiVehicleEnum
{
    RobSpecial = 16,
    RobSpecial2 = 18,
    Happy = 39,
    Special,
}
