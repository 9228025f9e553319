/// <summary>
/// LABELSST: a cell whose text is a string of the shared string table.
/// </summary>
internal sealed class LabelSstRecord : CellRecord
{
    internal LabelSstRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal LabelSstRecord(byte[] data) : this(data, 0u)
    {
    }

    public uint GetIndex()
    {
        return ReadUInt32(6);
    }
}
