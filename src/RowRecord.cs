/// <summary>
/// ROW: the height and format of one row; its cells follow the block's rows.
/// </summary>
internal sealed class RowRecord : BinaryRecord
{
    internal RowRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal RowRecord(byte[] data) : this(data, 0u)
    {
    }
}
