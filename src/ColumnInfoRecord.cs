/// <summary>
/// DIMENSIONS: the used range of a sheet.
/// </summary>
internal sealed class ColumnInfoRecord : BinaryRecord
{
    internal ColumnInfoRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal ColumnInfoRecord(byte[] data) : this(data, 0u)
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
        return biff8 ? aaj(10) : aaj(6);
    }
}
