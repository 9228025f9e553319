namespace Perfect.Utils.ExcelDataReader.Core
{
    /// <summary>
    /// Object type of a compound file directory entry; STREAM holds data such as the workbook.
    /// </summary>
    internal enum EntryKind : byte
    {
        EMPTY = 0,
        STORAGE = 1,
        STREAM = 2,
        ROOT = 5
    }
}
