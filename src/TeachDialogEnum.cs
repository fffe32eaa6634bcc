public enum TeachDialogEnum
{
    // TeachControl shows dialogPos for values 1 and 2.
    Dialog_Nomal_Left = 1,
    Dialog_Nomal_Right,
}
