/// <summary>
/// A cell: row at offset 0, column at 2, format index at 4. A plain one is BLANK.
/// </summary>
internal class CellRecord : BinaryRecord
{
    internal CellRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal CellRecord(byte[] data) : this(data, 0u)
    {
    }

    public ushort GetRow()
    {
        return ReadUInt16(0);
    }

    public ushort GetColumn()
    {
        return ReadUInt16(2);
    }
}
