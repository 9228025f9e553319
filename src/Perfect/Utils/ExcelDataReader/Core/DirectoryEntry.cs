using System;
using System.Text;

namespace Perfect.Utils.ExcelDataReader.Core
{
    /// <summary>
    /// A 128-byte compound file directory entry.
    /// </summary>
    internal sealed class DirectoryEntry
    {
        private string name;
        private EntryKind kind;
        private uint startSector;

        /// <summary>
        /// The UTF-16 name starts the entry and 0x40 gives its length in bytes, the closing zero
        /// character included; 0x42 is the kind and 0x74 the first sector.
        /// </summary>
        public DirectoryEntry(byte[] data, int offset)
        {
            int length = BitConverter.ToUInt16(data, offset + 0x40);
            name = length < 2 ? string.Empty : Encoding.Unicode.GetString(data, offset, length - 2);
            kind = (EntryKind)data[offset + 0x42];
            startSector = BitConverter.ToUInt32(data, offset + 0x74);
        }

        public string GetName()
        {
            return name;
        }

        public EntryKind GetEntryKind()
        {
            return kind;
        }

        public uint GetStartSector()
        {
            return startSector;
        }
    }
}
