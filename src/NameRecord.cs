#region

using System.Text;

#endregion

/// <summary>
/// Record holding a named entry with its position and kind.
/// </summary>
internal sealed partial class NameRecord : BinaryRecord
{
    private Encoding encoding = Encoding.Default;
    /// <summary>
    /// Read by GetName, so set it before the name is read.
    /// </summary>
    private bool unicode = true;

    internal NameRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal NameRecord(byte[] data) : this(data, 0u)
    {
    }

    public uint GetId()
    {
        return aak(0);
    }

    public DataKind GetDataKind()
    {
        return (DataKind)ey(4);
    }

    public StorageKind GetStorageKind()
    {
        // Only the low two bits of byte 5 count.
        return (StorageKind)(byte)(ey(5) & 3);
    }

    /// <summary>
    /// Byte 6 is the length in characters. With unicode set, a zero byte 7 means one byte per
    /// character in Encoding.Default; otherwise the set encoding is used, taking twice the length
    /// if it is multi-byte. Length 5 in two bytes reads 10 bytes from offset 8. Without unicode,
    /// the name starts at offset 7.
    /// </summary>
    public string GetName()
    {
        ushort length = ey(6);
        aai();
        int start = 8;
        if (unicode)
        {
            if (ey(7) == 0)
            {
                return Encoding.Default.GetString(ew, ex + start, (int)length);
            }
            return encoding.GetString(ew, ex + start, encoding.IsSingleByte ? length : length * 2);
        }
        return Encoding.Default.GetString(ew, ex + start - 1, (int)length);
    }

    public Encoding GetEncoding()
    {
        return encoding;
    }

    public void SetEncoding(Encoding value)
    {
        encoding = value;
    }

    public bool IsUnicode()
    {
        return unicode;
    }

    public void SetUnicode(bool value)
    {
        unicode = value;
    }
}
