using System;
using System.Collections.Generic;
using System.IO;

namespace Perfect.Utils.ExcelDataReader.Core
{
    /// <summary>
    /// An OLE2 compound file held in memory: its sectors and the FAT that chains them.
    /// </summary>
    internal sealed class WorkbookContainer
    {
        private static readonly byte[] Signature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
        private byte[] data;
        private int sectorSize;
        private uint directorySector;
        private uint[] fat;

        private WorkbookContainer()
        {
        }

        /// <summary>
        /// Reads the whole stream. Header offset 0x1E gives the sector size as a power of two,
        /// 0x2C the number of FAT sectors, 0x30 the first directory sector, 0x44 the first DIFAT
        /// sector; the first 109 FAT sector numbers follow from 0x4C.
        /// </summary>
        public static WorkbookContainer Load(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            WorkbookContainer container = new WorkbookContainer();
            byte[] data = container.data = copy.ToArray();
            if (data.Length < 512) throw new InvalidHeaderException("The file is too short for a compound file header.");
            for (int i = 0; i < Signature.Length; i++)
            {
                if (data[i] != Signature[i]) throw new InvalidHeaderException("The file is not a compound file.");
            }

            int sectorSize = container.sectorSize = 1 << BitConverter.ToUInt16(data, 0x1E);
            container.directorySector = BitConverter.ToUInt32(data, 0x30);
            int fatCount = (int)BitConverter.ToUInt32(data, 0x2C);
            List<uint> fatSectors = new List<uint>();
            for (int i = 0; i < 109 && fatSectors.Count < fatCount; i++)
            {
                fatSectors.Add(BitConverter.ToUInt32(data, 0x4C + i * 4));
            }
            // Each DIFAT sector holds more FAT sector numbers; its last four bytes give the next one.
            uint difat = BitConverter.ToUInt32(data, 0x44);
            while (fatSectors.Count < fatCount)
            {
                int at = container.GetSectorOffset(difat);
                for (int i = 0; i < sectorSize / 4 - 1 && fatSectors.Count < fatCount; i++)
                {
                    fatSectors.Add(BitConverter.ToUInt32(data, at + i * 4));
                }
                difat = BitConverter.ToUInt32(data, at + sectorSize - 4);
            }

            container.fat = new uint[fatCount * sectorSize / 4];
            for (int i = 0; i < fatCount; i++)
            {
                Buffer.BlockCopy(data, container.GetSectorOffset(fatSectors[i]), container.fat, i * sectorSize, sectorSize);
            }
            return container;
        }

        public uint GetDirectorySector()
        {
            return directorySector;
        }

        /// <summary>
        /// The sectors of the chain that starts at the sector, joined in order. The FAT gives each
        /// sector's next; numbers from 0xFFFFFFFA up mark the end.
        /// </summary>
        public byte[] ReadChain(uint sector)
        {
            MemoryStream chain = new MemoryStream();
            while (sector < 0xFFFFFFFA)
            {
                int at = GetSectorOffset(sector);
                // The last sector of a file may be cut short.
                chain.Write(data, at, Math.Min(sectorSize, data.Length - at));
                sector = fat[sector];
            }
            return chain.ToArray();
        }

        /// <summary>
        /// The header takes the place of sector -1.
        /// </summary>
        private int GetSectorOffset(uint sector)
        {
            return (int)(sector + 1) * sectorSize;
        }
    }
}
