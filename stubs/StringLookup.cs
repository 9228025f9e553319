// Stand-in for the hidden string table behind StringLookup.ma. The table is not in this
// repository, so this decodes nothing: every id gives the empty string, and the code that asks
// for a fixed text gets an empty one here.

/// <summary>
/// Stand-in for the hidden string table.
/// </summary>
internal static class StringLookup
{
    public static string ma(int id)
    {
        return string.Empty;
    }
}
