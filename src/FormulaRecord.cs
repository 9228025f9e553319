#region

using System;
using System.Text;

#endregion

/// <summary>
/// FORMULA: a cell holding a computed value: number, text, boolean or error code.
/// </summary>
internal sealed partial class FormulaRecord : NumberRecord
{
    internal FormulaRecord(byte[] data) : this(data, 0u)
    {
    }

    private Encoding encoding = Encoding.Default;

    internal FormulaRecord(byte[] data, uint offset) : base(data, offset)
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

    public FormulaFlags GetFormulaFlags()
    {
        return (FormulaFlags)ReadUInt16(14);
    }

    public byte GetFlags()
    {
        return ReadByte(15);
    }

    /// <summary>
    /// If the top two bytes are all ones (mask 0xFFFF000000000000), the eight bytes are a tag, not
    /// a number. As a double that bit pattern is NaN, so no real number is misread. The low byte
    /// gives the kind, and bits 16 to 23 give the payload.
    /// </summary>
    public object GetValue()
    {
        long raw = ReadInt64(6);
        if ((raw & -281474976710656L) == -281474976710656L)
        {
            byte kind = (byte)(raw & 255L);
            byte data = (byte)(raw >> 16 & 255L);
            switch (kind)
            {
                case 0:
                    // Text is kept in a separate record at GetContentOffset() + GetContentSize().
                    // If that record is missing, the result is an empty string. Otherwise the
                    // record decodes with this record's encoding.
                    StringRecord record = BinaryRecord.GetRecord(buffer, (uint)(GetContentOffset() + GetContentSize())) as StringRecord;
                    if (record == null)
                    {
                        return string.Empty;
                    }
                    record.SetEncoding(encoding);
                    return record.GetText();
                case 1:
                    return data != 0;
                case 2:
                    return (ErrorCode)data;
                // Unknown kinds yield null.
                default:
                    return null;
            }
        }
        return BitConverter.Int64BitsToDouble(raw);
    }

    /// <summary>
    /// Always decodes GetFlags() bytes from offset 16 with Encoding.Default, whatever SetEncoding
    /// was given.
    /// </summary>
    public string GetString()
    {
        return Encoding.Default.GetString(ReadBytes(16, GetFlags()));
    }
}
