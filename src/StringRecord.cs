#region

using System.Text;

#endregion

/// <summary>
/// Record holding a text value.
/// </summary>
internal sealed class StringRecord : BinaryRecord
{
    internal StringRecord(byte[] data) : this(data, 0u)
    {
    }

    /// <summary>
    /// Stays Encoding.Default until SetEncoding is called.
    /// </summary>
    private Encoding encoding = Encoding.Default;

    internal StringRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    public Encoding GetEncoding()
    {
        return encoding;
    }

    public void SetEncoding(Encoding value)
    {
        encoding = value;
    }

    public ushort GetLength()
    {
        return ReadUInt16(0);
    }

    /// <summary>
    /// GetLength counts characters, not bytes. A multi-byte encoding reads twice as many bytes,
    /// starting one byte later: length 4 reads 8 bytes from contentOffset + 3, unless bit 0 of the
    /// flags byte at contentOffset + 2 is clear, which stores one byte a character.
    /// </summary>
    public string GetText()
    {
        if (!encoding.IsSingleByte && (ReadByte(2) & 1) == 0) return GetChars(buffer, contentOffset + 3, GetLength(), false);
        return encoding.GetString(buffer, contentOffset + (encoding.IsSingleByte ? 2 : 3), GetLength() * (encoding.IsSingleByte ? 1 : 2));
    }
}
