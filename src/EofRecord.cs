/// <summary>
/// EOF: ends the globals or a worksheet.
/// </summary>
internal sealed class EofRecord : BinaryRecord
{
    internal EofRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal EofRecord(byte[] data) : this(data, 0u)
    {
    }
}
