/// <summary>
/// BOOLERR: a cell holding a boolean or an error code.
/// </summary>
internal sealed class BoolErrRecord : CellRecord
{
    internal BoolErrRecord(byte[] data) : this(data, 0u)
    {
    }

    internal BoolErrRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    /// <summary>
    /// Byte 6 is cast without a range check. GetBoolValue is true exactly when this same byte is
    /// nonzero.
    /// </summary>
    public ErrorCode GetErrorCode()
    {
        return (ErrorCode)ReadByte(6);
    }

    public bool GetBoolValue()
    {
        return ReadByte(6) != 0;
    }

    public bool IsError()
    {
        return ReadByte(7) != 0;
    }
}
