#region

using System;

#endregion

/// <summary>
/// NUMBER: a cell holding a double.
/// </summary>
internal class NumberRecord : CellRecord
{
    internal NumberRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal NumberRecord(byte[] data) : this(data, 0u)
    {
    }

    public double GetNumber()
    {
        return BitConverter.Int64BitsToDouble(ReadInt64(6));
    }
}
