/// <summary>
/// INDEX: the sheet's row range and the offsets of its DBCELL records.
/// </summary>
internal sealed class IndexRecord : BinaryRecord
{
    internal IndexRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal IndexRecord(byte[] data) : this(data, 0u)
    {
    }

    /// <summary>
    /// BIFF8 rows take four bytes, earlier versions two.
    /// </summary>
    private bool biff8 = true;

    public void SetBiff8(bool value)
    {
        biff8 = value;
    }

    public uint GetFirstRow()
    {
        return biff8 ? ReadUInt32(4) : ReadUInt16(4);
    }

    /// <summary>
    /// One past the last row that is used.
    /// </summary>
    public uint GetLastRow()
    {
        return biff8 ? ReadUInt32(8) : ReadUInt16(6);
    }

    /// <summary>
    /// Stream offsets of the DBCELL records, four bytes each after the fixed fields.
    /// </summary>
    public uint[] GetRowOffsets()
    {
        int start = biff8 ? 16 : 12;
        uint[] offsets = new uint[(GetContentSize() - start) / 4];
        for (int i = 0; i < offsets.Length; i++)
        {
            offsets[i] = ReadUInt32(start + i * 4);
        }
        return offsets;
    }
}
