public enum TeachLimit
{
    // TeachControl shows limitTime for value 2.
    Limit_Time = 2,
}
