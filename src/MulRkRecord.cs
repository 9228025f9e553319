/// <summary>
/// MULRK: RK numbers of one row, from GetColumn() to GetLastColumn().
/// </summary>
internal sealed class MulRkRecord : CellRecord
{
    internal MulRkRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal MulRkRecord(byte[] data) : this(data, 0u)
    {
    }

    /// <summary>
    /// The last column is the content's last two bytes.
    /// </summary>
    public ushort GetLastColumn()
    {
        return ReadUInt16(GetContentSize() - 2);
    }

    /// <summary>
    /// Each column takes six bytes from offset 4: a format index, then the RK value.
    /// </summary>
    public double GetRkValue(int column)
    {
        return RkRecord.ToDouble(ReadUInt32(4 + (column - GetColumn()) * 6 + 2));
    }
}
