/// <summary>
/// LABEL or RSTRING: a cell holding its own BIFF8 text.
/// </summary>
internal sealed class LabelRecord : CellRecord
{
    internal LabelRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal LabelRecord(byte[] data) : this(data, 0u)
    {
    }

    /// <summary>
    /// Offset 6 is the length in characters and 8 the flags; bit 0 set means two bytes a character.
    /// </summary>
    public string GetText()
    {
        return GetChars(buffer, contentOffset + 9, ReadUInt16(6), (ReadByte(8) & 1) != 0);
    }
}
