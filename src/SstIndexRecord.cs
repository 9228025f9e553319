/// <summary>
/// LABELSST: a cell whose text is a string of the shared string table.
/// </summary>
internal sealed class SstIndexRecord : CellRecord
{
    internal SstIndexRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal SstIndexRecord(byte[] data) : this(data, 0u)
    {
    }

    public uint GetIndex()
    {
        return aak(6);
    }
}
