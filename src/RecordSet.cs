#region

using System.Collections.Generic;

#endregion

/// <summary>
/// Collects the records read from one source.
/// </summary>
internal sealed class RecordSet
{
    /// <summary>
    /// Plain holder with no checks: setters overwrite, and single records stay null until set, so
    /// callers must handle null.
    /// </summary>
    private ExtraRecord header;
    private BinaryRecord nameRecord;
    private BinaryRecord dataRecord;
    private CodePageRecord indexRecord;
    private BinaryRecord stringRecord;
    private BinaryRecord valueRecord;
    private CodePageRecord keyIndex;
    private FileHeaderRecord metadata;
    private BinaryRecord extraRecord;
    /// <summary>
    /// The lists are created here and never replaced. Getters hand out these same instances, so
    /// callers fill them in place and every holder sees the changes. They are never null, unlike
    /// the single-record fields above.
    /// </summary>
    private List<BinaryRecord> primaryRecords = new List<BinaryRecord>();
    private List<BinaryRecord> secondaryRecords = new List<BinaryRecord>();
    private List<BinaryRecord> tertiaryRecords = new List<BinaryRecord>();
    private List<BinaryRecord> quaternaryRecords = new List<BinaryRecord>();
    private List<NameRecord> nameEntries = new List<NameRecord>();

    public RecordSet()
    {
    }

    public ExtraRecord GetHeader()
    {
        return header;
    }

    public void SetHeader(ExtraRecord value)
    {
        header = value;
    }

    public BinaryRecord GetNameRecord()
    {
        return nameRecord;
    }

    public void SetNameRecord(BinaryRecord value)
    {
        nameRecord = value;
    }

    public BinaryRecord GetDataRecord()
    {
        return dataRecord;
    }

    public void SetDataRecord(BinaryRecord value)
    {
        dataRecord = value;
    }

    public CodePageRecord GetIndexRecord()
    {
        return indexRecord;
    }

    public void SetIndexRecord(CodePageRecord value)
    {
        indexRecord = value;
    }

    public BinaryRecord GetStringRecord()
    {
        return stringRecord;
    }

    public void SetStringRecord(BinaryRecord value)
    {
        stringRecord = value;
    }

    public BinaryRecord GetValueRecord()
    {
        return valueRecord;
    }

    public void SetValueRecord(BinaryRecord value)
    {
        valueRecord = value;
    }

    public CodePageRecord GetKeyIndex()
    {
        return keyIndex;
    }

    public void SetKeyIndex(CodePageRecord value)
    {
        keyIndex = value;
    }

    public List<BinaryRecord> GetPrimaryRecords()
    {
        return primaryRecords;
    }

    public List<BinaryRecord> GetSecondaryRecords()
    {
        return secondaryRecords;
    }

    public List<BinaryRecord> GetTertiaryRecords()
    {
        return tertiaryRecords;
    }

    public List<BinaryRecord> GetQuaternaryRecords()
    {
        return quaternaryRecords;
    }

    public List<NameRecord> GetNameEntries()
    {
        return nameEntries;
    }

    public FileHeaderRecord GetMetadata()
    {
        return metadata;
    }

    public void SetMetadata(FileHeaderRecord value)
    {
        metadata = value;
    }

    public BinaryRecord GetExtraRecord()
    {
        return extraRecord;
    }

    public void SetExtraRecord(BinaryRecord value)
    {
        extraRecord = value;
    }
}
