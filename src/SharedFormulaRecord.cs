/// <summary>
/// ROW: the height and format of one row; its cells follow the block's rows.
/// </summary>
internal sealed class SharedFormulaRecord : BinaryRecord
{
    internal SharedFormulaRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal SharedFormulaRecord(byte[] data) : this(data, 0u)
    {
    }
}
