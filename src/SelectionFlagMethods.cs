/// <summary>
/// True when group has every bit of flag set; an empty flag always matches.
/// </summary>
public static class SelectionFlagMethods
{
    public static bool Contains(this SelectionFlag group, SelectionFlag flag)
    {
        return (group & flag) == flag;
    }
}
