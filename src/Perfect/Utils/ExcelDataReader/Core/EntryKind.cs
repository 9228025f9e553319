namespace Perfect.Utils.ExcelDataReader.Core
{
    /// <summary>
    /// Object type of a compound file directory entry; WORKBOOK is a stream.
    /// </summary>
    internal enum EntryKind : byte
    {
        EMPTY = 0,
        STORAGE = 1,
        WORKBOOK = 2,
        ROOT = 5
    }
}
