/// <summary>
/// Program registers a Weather/&lt;name&gt; and a Weather/&lt;name&gt;_big prefab for each value.
/// </summary>
public enum weatherType
{
    Null,
    Snow,
    Leaf,
}
