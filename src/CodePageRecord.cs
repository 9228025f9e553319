/// <summary>
/// CODEPAGE: the code page of the workbook's byte strings (1200 is UTF-16).
/// </summary>
internal sealed class CodePageRecord : BinaryRecord
{
    internal CodePageRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal CodePageRecord(byte[] data) : this(data, 0u)
    {
    }

    public ushort GetCodePage()
    {
        return ReadUInt16(0);
    }
}
