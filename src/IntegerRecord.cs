/// <summary>
/// INTEGER: a cell holding an unsigned 16-bit whole number.
/// </summary>
internal sealed class IntegerRecord : CellRecord
{
    internal IntegerRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal IntegerRecord(byte[] data) : this(data, 0u)
    {
    }

    public ushort GetIntValue()
    {
        return ReadUInt16(6);
    }
}
