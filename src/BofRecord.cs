/// <summary>
/// BOF: starts the globals or a sheet.
/// </summary>
internal sealed class BofRecord : BinaryRecord
{
    internal BofRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal BofRecord(byte[] data) : this(data, 0u)
    {
    }

    public ushort GetVersion()
    {
        return ReadUInt16(0);
    }

    public BofType GetBofType()
    {
        return (BofType)ReadUInt16(2);
    }
}
