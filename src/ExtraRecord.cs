/// <summary>
/// INTERFACEHDR: start of the user interface records.
/// </summary>
internal sealed class ExtraRecord : BinaryRecord
{
    internal ExtraRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal ExtraRecord(byte[] data) : this(data, 0u)
    {
    }
}
