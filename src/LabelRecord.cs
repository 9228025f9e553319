/// <summary>
/// INTEGER: a cell holding an unsigned 16-bit whole number.
/// </summary>
internal sealed class LabelRecord : CellRecord
{
    internal LabelRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal LabelRecord(byte[] data) : this(data, 0u)
    {
    }

    public ushort GetIntValue()
    {
        return aaj(6);
    }
}
