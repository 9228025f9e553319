#region

using System.Text;

#endregion

/// <summary>
/// BOUNDSHEET: a sheet's name, visibility and type, and the stream position of its BOF.
/// </summary>
internal sealed partial class BoundSheetRecord : BinaryRecord
{
    private Encoding encoding = Encoding.Default;
    /// <summary>
    /// Read by GetName, so set it before the name is read.
    /// </summary>
    private bool biff8 = true;

    internal BoundSheetRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal BoundSheetRecord(byte[] data) : this(data, 0u)
    {
    }

    public uint GetStreamPosition()
    {
        return ReadUInt32(0);
    }

    public SheetVisibility GetVisibility()
    {
        return (SheetVisibility)ReadByte(4);
    }

    public SheetType GetSheetType()
    {
        // Only the low two bits of byte 5 count.
        return (SheetType)(ReadByte(5) & 3);
    }

    /// <summary>
    /// Byte 6 is the length in characters. With biff8 set, a zero byte 7 means one byte per
    /// character in Encoding.Default; otherwise the set encoding is used, taking twice the length
    /// if it is multi-byte. Length 5 in two bytes reads 10 bytes from offset 8. Without biff8,
    /// the name starts at offset 7.
    /// </summary>
    public string GetName()
    {
        ushort length = ReadByte(6);
        int start = 8;
        if (biff8)
        {
            if (ReadByte(7) == 0)
            {
                return Encoding.Default.GetString(buffer, contentOffset + start, length);
            }
            return encoding.GetString(buffer, contentOffset + start, encoding.IsSingleByte ? length : length * 2);
        }
        return Encoding.Default.GetString(buffer, contentOffset + start - 1, length);
    }

    public Encoding GetEncoding()
    {
        return encoding;
    }

    public void SetEncoding(Encoding value)
    {
        encoding = value;
    }

    public bool IsBiff8()
    {
        return biff8;
    }

    public void SetBiff8(bool value)
    {
        biff8 = value;
    }
}
