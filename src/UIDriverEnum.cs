// UiDriver StateI values: 39 is the entrance and 40 the special idle.
public enum UIDriverEnum
{
    Happy = 39,
    Special,
    Rabbit_Come,
}
