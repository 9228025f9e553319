#region

using System.Data;

#endregion

/// <summary>
/// Describes one table read from a BOUNDSHEET record and the records that belong to it.
/// </summary>
internal sealed class TableInfo
{
    private int tableId;
    private uint offset;
    /// <summary>
    /// This field and the ones after it stay null until their setters run.
    /// </summary>
    private DataTable table;
    private CodePageRecord primaryKey;
    private CodePageRecord foreignKey;
    private CodePageRecord uniqueKey;
    private CodePageRecord checkKey;
    private BinaryRecord dataPage;
    private DimensionsRecord dimensions;
    private BinaryRecord auxPage;
    private string tableName = string.Empty;

    /// <summary>
    /// Name and id are copied once. Set the sheet record's encoding and BIFF8 flag before
    /// constructing, because later changes never reach tableName. A null record throws
    /// NullReferenceException.
    /// </summary>
    public TableInfo(int id, BoundSheetRecord sheetRecord)
    {
        tableId = id;
        tableName = sheetRecord.GetName();
        // offset holds the value returned by GetStreamPosition.
        offset = sheetRecord.GetStreamPosition();
    }

    public string GetTableName()
    {
        return tableName;
    }

    public int GetTableId()
    {
        return tableId;
    }

    public uint GetOffset()
    {
        return offset;
    }

    public DataTable GetTable()
    {
        return table;
    }

    public void SetTable(DataTable value)
    {
        table = value;
    }

    public CodePageRecord GetPrimaryKey()
    {
        return primaryKey;
    }

    public void SetPrimaryKey(CodePageRecord value)
    {
        primaryKey = value;
    }

    public CodePageRecord GetForeignKey()
    {
        return foreignKey;
    }

    public void SetForeignKey(CodePageRecord value)
    {
        foreignKey = value;
    }

    public CodePageRecord GetUniqueKey()
    {
        return uniqueKey;
    }

    public void SetUniqueKey(CodePageRecord value)
    {
        uniqueKey = value;
    }

    public CodePageRecord GetCheckKey()
    {
        return checkKey;
    }

    public void SetCheckKey(CodePageRecord value)
    {
        checkKey = value;
    }

    public BinaryRecord GetDataPage()
    {
        return dataPage;
    }

    public void SetDataPage(BinaryRecord value)
    {
        dataPage = value;
    }

    public DimensionsRecord GetDimensions()
    {
        return dimensions;
    }

    public void SetDimensions(DimensionsRecord value)
    {
        dimensions = value;
    }

    public BinaryRecord GetAuxPage()
    {
        return auxPage;
    }

    public void SetAuxPage(BinaryRecord value)
    {
        auxPage = value;
    }
}
