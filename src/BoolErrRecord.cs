/// <summary>
/// LABEL or RSTRING: a cell holding its own BIFF8 text.
/// </summary>
internal sealed class BoolErrRecord : CellRecord
{
    internal BoolErrRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal BoolErrRecord(byte[] data) : this(data, 0u)
    {
    }

    /// <summary>
    /// Offset 6 is the length in characters and 8 the flags; bit 0 set means two bytes a character.
    /// </summary>
    public string GetText()
    {
        return GetChars(ew, ex + 9, aaj(6), (ey(8) & 1) != 0);
    }
}
