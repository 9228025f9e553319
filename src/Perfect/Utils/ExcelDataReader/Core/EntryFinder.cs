namespace Perfect.Utils.ExcelDataReader.Core
{
    /// <summary>
    /// Looks up entries in the directory of a compound file.
    /// </summary>
    internal sealed class EntryFinder
    {
        private WorkbookContainer container;

        public EntryFinder(WorkbookContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// The first entry whose name matches exactly, or null.
        /// </summary>
        public DirectoryEntry FindEntry(string name)
        {
            byte[] directory = container.ReadChain(container.GetDirectorySector());
            for (int offset = 0; offset + 128 <= directory.Length; offset += 128)
            {
                DirectoryEntry entry = new DirectoryEntry(directory, offset);
                if (entry.GetName() == name) return entry;
            }
            return null;
        }
    }
}
