/// <summary>
/// Cell record carrying a link value and flags.
/// </summary>
internal sealed class FlagRecord : CellRecord
{
    internal FlagRecord(byte[] data) : this(data, 0u)
    {
    }

    internal FlagRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    /// <summary>
    /// Byte 6 is cast without a range check. HasTarget is true exactly when this same byte is
    /// nonzero.
    /// </summary>
    public RecordLink GetTarget()
    {
        return (RecordLink)ey(6);
    }

    public bool HasTarget()
    {
        return ey(6) != 0;
    }

    public bool HasAlternate()
    {
        return ey(7) != 0;
    }
}
