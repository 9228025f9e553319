/*
 * Holds the records read from one source. Single records sit in typed fields that stay null until
 * their setter runs. Five lists are created empty when the object is built. There are no setters
 * for the lists, so code that fills one adds to the list its getter returns.
 */
#region

using System.Collections.Generic;

#endregion

/// <summary>
/// Collects the records read from one source.
/// </summary>
internal sealed class RecordSet
{
    /// <summary>
    /// Null until SetInterfaceHdr is called. This setter and the others overwrite the field without
    /// checking for null or for an earlier value.
    /// </summary>
    private InterfaceHdrRecord interfaceHdr;
    private BinaryRecord mms;
    private BinaryRecord dataRecord;
    private CodePageRecord codePage;
    private BinaryRecord stringRecord;
    private BinaryRecord country;
    private CodePageRecord keyIndex;
    private SstRecord sst;
    private BinaryRecord extSst;
    /// <summary>
    /// Initialised here and never reassigned, so GetFonts and the other list getters never return
    /// null.
    /// </summary>
    private List<BinaryRecord> fonts = new List<BinaryRecord>();
    private List<BinaryRecord> formats = new List<BinaryRecord>();
    private List<BinaryRecord> extendedFormats = new List<BinaryRecord>();
    private List<BinaryRecord> quaternaryRecords = new List<BinaryRecord>();
    private List<BoundSheetRecord> sheets = new List<BoundSheetRecord>();

    public RecordSet()
    {
    }

    public InterfaceHdrRecord GetInterfaceHdr()
    {
        return interfaceHdr;
    }

    public void SetInterfaceHdr(InterfaceHdrRecord value)
    {
        interfaceHdr = value;
    }

    public BinaryRecord GetMms()
    {
        return mms;
    }

    public void SetMms(BinaryRecord value)
    {
        mms = value;
    }

    public BinaryRecord GetDataRecord()
    {
        return dataRecord;
    }

    public void SetDataRecord(BinaryRecord value)
    {
        dataRecord = value;
    }

    public CodePageRecord GetCodePage()
    {
        return codePage;
    }

    public void SetCodePage(CodePageRecord value)
    {
        codePage = value;
    }

    public BinaryRecord GetStringRecord()
    {
        return stringRecord;
    }

    public void SetStringRecord(BinaryRecord value)
    {
        stringRecord = value;
    }

    public BinaryRecord GetCountry()
    {
        return country;
    }

    public void SetCountry(BinaryRecord value)
    {
        country = value;
    }

    public CodePageRecord GetKeyIndex()
    {
        return keyIndex;
    }

    public void SetKeyIndex(CodePageRecord value)
    {
        keyIndex = value;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so additions through it are seen by every later
    /// caller.
    /// </summary>
    public List<BinaryRecord> GetFonts()
    {
        return fonts;
    }

    public List<BinaryRecord> GetFormats()
    {
        return formats;
    }

    public List<BinaryRecord> GetExtendedFormats()
    {
        return extendedFormats;
    }

    public List<BinaryRecord> GetQuaternaryRecords()
    {
        return quaternaryRecords;
    }

    public List<BoundSheetRecord> GetSheets()
    {
        return sheets;
    }

    /// <summary>
    /// Null until SetSst is called; unlike the other single records it is typed as SstRecord.
    /// </summary>
    public SstRecord GetSst()
    {
        return sst;
    }

    public void SetSst(SstRecord value)
    {
        sst = value;
    }

    public BinaryRecord GetExtSst()
    {
        return extSst;
    }

    public void SetExtSst(BinaryRecord value)
    {
        extSst = value;
    }
}
