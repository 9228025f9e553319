using System.IO;

namespace Perfect.Utils.ExcelDataReader.Core
{
    /// <summary>
    /// A BIFF stream read along its FAT chain, and its records.
    /// </summary>
    internal sealed class BiffStreamReader
    {
        private byte[] data;
        private int position;

        public BiffStreamReader(WorkbookContainer container, uint startSector)
        {
            data = container.ReadChain(startSector);
        }

        public void Seek(int offset, SeekOrigin origin)
        {
            if (origin == SeekOrigin.Current) offset += position;
            else if (origin == SeekOrigin.End) offset += data.Length;
            position = offset;
        }

        /// <summary>
        /// The record at the current position, which then moves past it; null at the end.
        /// </summary>
        public BinaryRecord Read()
        {
            BinaryRecord record = ReadAt(position);
            if (record != null) position += record.GetSize();
            return record;
        }

        /// <summary>
        /// The record at the stream offset, or null past the end. The chain ends on a whole
        /// sector, so the stream's last record may be followed by padding.
        /// </summary>
        public BinaryRecord ReadAt(int offset)
        {
            if (offset + 4 > data.Length) return null;
            return BinaryRecord.GetRecord(data, (uint)offset);
        }
    }
}
