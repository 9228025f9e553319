/// <summary>
/// Record holding header fields.
/// </summary>
internal sealed partial class HeaderRecord : BinaryRecord
{
    /// <summary>
    /// Fields lie two bytes apart at offsets 0 to 16. Nothing is cached, so every getter reads on
    /// each call.
    /// </summary>
    internal HeaderRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal HeaderRecord(byte[] data) : this(data, 0u)
    {
    }

    public ushort GetCode()
    {
        return aaj(0);
    }

    public ushort GetSize()
    {
        return aaj(2);
    }

    public ushort GetOffset()
    {
        return aaj(4);
    }

    public ushort GetCount()
    {
        return aaj(6);
    }

    public RecordKind GetRecordKind()
    {
        return (RecordKind)aaj(8);
    }

    public ushort GetFlagsA()
    {
        return aaj(10);
    }

    public ushort GetFlagsB()
    {
        return aaj(12);
    }

    public ushort GetLengthA()
    {
        return aaj(14);
    }

    public ushort GetLengthB()
    {
        return aaj(16);
    }
}
