#region

using System;

#endregion

/// <summary>
/// A BIFF record at an offset of a byte array: a 4-byte header of id and length, then the content.
/// </summary>
internal class BinaryRecord
{
    /// <summary>
    /// The bytes that hold the record, shared with the records around it.
    /// </summary>
    internal readonly byte[] buffer;
    /// <summary>
    /// Offset of the content in buffer, just past the header.
    /// </summary>
    internal readonly int contentOffset;

    internal BinaryRecord(byte[] data, uint offset)
    {
        buffer = data;
        contentOffset = (int)offset + 4;
    }

    internal BinaryRecord(byte[] data) : this(data, 0u)
    {
    }

    /// <summary>
    /// Returns the record at the offset as the class for its id, or as a plain BinaryRecord.
    /// </summary>
    public static BinaryRecord GetRecord(byte[] data, uint offset)
    {
        switch ((RecordId)BitConverter.ToUInt16(data, (int)offset))
        {
            case RecordId.BOF:
            case RecordId.BOF_V2:
            case RecordId.BOF_V3:
            case RecordId.BOF_V4:
                return new BofRecord(data, offset);
            case RecordId.EOF:
                return new EofRecord(data, offset);
            case RecordId.INTERFACEHDR:
                return new InterfaceHdrRecord(data, offset);
            case RecordId.CODEPAGE:
                return new CodePageRecord(data, offset);
            case RecordId.BOUNDSHEET:
                return new BoundSheetRecord(data, offset);
            case RecordId.SST:
                return new SstRecord(data, offset);
            case RecordId.CONTINUE:
                return new ContinueRecord(data, offset);
            case RecordId.WINDOW1:
                return new Window1Record(data, offset);
            case RecordId.INDEX:
                return new IndexRecord(data, offset);
            case RecordId.DIMENSIONS:
                return new DimensionsRecord(data, offset);
            case RecordId.DBCELL:
                return new DbCellRecord(data, offset);
            case RecordId.ROW:
                return new RowRecord(data, offset);
            case RecordId.BLANK:
                return new CellRecord(data, offset);
            case RecordId.INTEGER:
                return new IntegerRecord(data, offset);
            case RecordId.NUMBER:
                return new NumberRecord(data, offset);
            case RecordId.RK:
                return new RkRecord(data, offset);
            case RecordId.LABEL:
            case RecordId.RSTRING:
                return new LabelRecord(data, offset);
            case RecordId.LABELSST:
                return new LabelSstRecord(data, offset);
            case RecordId.MULRK:
                return new MulRkRecord(data, offset);
            case RecordId.BOOLERR:
                return new BoolErrRecord(data, offset);
            case RecordId.FORMULA:
                return new FormulaRecord(data, offset);
            case RecordId.STRING:
                return new StringRecord(data, offset);
            default:
                return new BinaryRecord(data, offset);
        }
    }

    /// <summary>
    /// Reads count characters of a BIFF8 string: two bytes each (UTF-16) when highByte is set,
    /// otherwise one byte each, the character's low byte.
    /// </summary>
    internal static string GetChars(byte[] data, int offset, int count, bool highByte)
    {
        char[] chars = new char[count];
        for (int i = 0; i < count; i++)
        {
            chars[i] = highByte ? (char)BitConverter.ToUInt16(data, offset + i * 2) : (char)data[offset + i];
        }
        return new string(chars);
    }

    public RecordId GetRecordId()
    {
        return (RecordId)BitConverter.ToUInt16(buffer, contentOffset - 4);
    }

    /// <summary>
    /// Header plus content: the step to the next record.
    /// </summary>
    public int GetSize()
    {
        return 4 + GetContentSize();
    }

    /// <summary>
    /// Offset of the content in buffer; adding GetContentSize() gives the offset of the next
    /// record.
    /// </summary>
    public int GetContentOffset()
    {
        return contentOffset;
    }

    /// <summary>
    /// Length of the content, from the header.
    /// </summary>
    public int GetContentSize()
    {
        return BitConverter.ToUInt16(buffer, contentOffset - 2);
    }

    /// <summary>
    /// Offset of the record's header in buffer.
    /// </summary>
    public int GetOffset()
    {
        return contentOffset - 4;
    }

    public byte ReadByte(int n)
    {
        return buffer[contentOffset + n];
    }

    public ushort ReadUInt16(int n)
    {
        return BitConverter.ToUInt16(buffer, contentOffset + n);
    }

    public uint ReadUInt32(int n)
    {
        return BitConverter.ToUInt32(buffer, contentOffset + n);
    }

    public long ReadInt64(int n)
    {
        return BitConverter.ToInt64(buffer, contentOffset + n);
    }

    /// <summary>
    /// A copy of count content bytes from n.
    /// </summary>
    public byte[] ReadBytes(int n, int count)
    {
        byte[] bytes = new byte[count];
        Buffer.BlockCopy(buffer, contentOffset + n, bytes, 0, count);
        return bytes;
    }
}
