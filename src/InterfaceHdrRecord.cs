/// <summary>
/// INTERFACEHDR: start of the user interface records.
/// </summary>
internal sealed class InterfaceHdrRecord : BinaryRecord
{
    internal InterfaceHdrRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal InterfaceHdrRecord(byte[] data) : this(data, 0u)
    {
    }
}
