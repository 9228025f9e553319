/// <summary>
/// DBCELL: ends a block of rows and points back to its first ROW record.
/// </summary>
internal sealed class DbCellRecord : BinaryRecord
{
    internal DbCellRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal DbCellRecord(byte[] data) : this(data, 0u)
    {
    }

    /// <summary>
    /// Content offset 0 is the distance back from this record to the block's first ROW record;
    /// the result is that record's offset in the stream.
    /// </summary>
    public int GetFirstCellOffset()
    {
        return GetOffset() - (int)ReadUInt32(0);
    }
}
