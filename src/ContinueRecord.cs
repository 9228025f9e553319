/// <summary>
/// CONTINUE: the next piece of the record before it.
/// </summary>
internal sealed class ContinueRecord : BinaryRecord
{
    internal ContinueRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal ContinueRecord(byte[] data) : this(data, 0u)
    {
    }
}
