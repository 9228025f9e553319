/// <summary>
/// DIMENSIONS: the used range of a sheet.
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
    /// BIFF8 rows take four bytes, earlier versions two, so the columns come later.
    /// </summary>
    private bool biff8 = true;

    public void SetBiff8(bool value)
    {
        biff8 = value;
    }

    /// <summary>
    /// One past the last column that is used.
    /// </summary>
    public ushort GetLastColumn()
    {
        return biff8 ? ReadUInt16(10) : ReadUInt16(6);
    }
}
