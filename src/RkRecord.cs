#region

using System;

#endregion

/// <summary>
/// RK: a cell holding a number in the 4-byte RK form.
/// </summary>
internal sealed class RkRecord : CellRecord
{
    internal RkRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal RkRecord(byte[] data) : this(data, 0u)
    {
    }

    public double GetRkValue()
    {
        return ToDouble(ReadUInt32(6));
    }

    /// <summary>
    /// Bit 1 set: the top 30 bits are a signed whole number; clear: they are the top 30 bits of a
    /// double. Bit 0 set divides the result by 100.
    /// </summary>
    internal static double ToDouble(uint rk)
    {
        double value = (rk & 2) != 0 ? (double)((int)rk >> 2) : BitConverter.Int64BitsToDouble((long)(rk & 0xFFFFFFFC) << 32);
        return (rk & 1) != 0 ? value / 100 : value;
    }
}
