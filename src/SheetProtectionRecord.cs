/// <summary>
/// CONTINUE: the next piece of the record before it.
/// </summary>
internal sealed class SheetProtectionRecord : BinaryRecord
{
    internal SheetProtectionRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal SheetProtectionRecord(byte[] data) : this(data, 0u)
    {
    }
}
