/// <summary>
/// INDEX: the sheet's row range and the offsets of its DBCELL records.
/// </summary>
internal sealed class DimensionsRecord : BinaryRecord
{
    internal DimensionsRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal DimensionsRecord(byte[] data) : this(data, 0u)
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
        return biff8 ? aak(4) : aaj(4);
    }

    /// <summary>
    /// One past the last row that is used.
    /// </summary>
    public uint GetLastRow()
    {
        return biff8 ? aak(8) : aaj(6);
    }

    /// <summary>
    /// Stream offsets of the DBCELL records, four bytes each after the fixed fields.
    /// </summary>
    public uint[] GetRowOffsets()
    {
        int start = biff8 ? 16 : 12;
        uint[] offsets = new uint[(ez() - start) / 4];
        for (int i = 0; i < offsets.Length; i++)
        {
            offsets[i] = aak(start + i * 4);
        }
        return offsets;
    }
}
