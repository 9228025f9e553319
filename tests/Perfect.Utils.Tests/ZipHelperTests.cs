/*
 * Packs a small tree built by the constructor under a GUID-named root and unpacks it with each
 * ZipHelper pair: bytes with DecompressFolder, ZipFiles with Unzipfile, a filtered CompressFolder
 * with Decompress, and CompressFile with UncompressFile. Dispose deletes the whole root after each
 * test. UnzipProcess and UnzipFail are static events, so handlers are detached in finally to keep
 * them out of other tests. The last two tests use a streamed archive from the Data folder and a
 * hand-built archive whose entry climbs out of the target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Perfect.Utils.Utils;
using Xunit;

namespace Perfect.Utils.Tests
{
    // Each test packs a small folder tree in a temp folder and unpacks it somewhere else.
    public class ZipHelperTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "perfect-zip-" + Guid.NewGuid());
        readonly string src;

        public ZipHelperTests()
        {
            src = Path.Combine(root, "src");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            File.WriteAllText(Path.Combine(src, "a.txt"), "alpha");
            File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "beta");
            File.WriteAllText(Path.Combine(src, "sub", "c.log"), "log");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Parts are relative to root, so Read("out", "sub", "b.txt") opens root/out/sub/b.txt.
        /// </summary>
        string Read(params string[] parts)
        {
            return File.ReadAllText(Path.Combine(root, Path.Combine(parts)));
        }

        [Fact]
        public void FolderRoundTripsThroughBytes()
        {
            // Paths in the bytes are relative to src, so the files unpack straight under out; an
            // empty folder path gives null.
            byte[] zip = ZipHelper.CompressFolder(src);
            ZipHelper.DecompressFolder(zip, Path.Combine(root, "out"));

            Assert.Equal("alpha", Read("out", "a.txt"));
            Assert.Equal("beta", Read("out", "sub", "b.txt"));
            Assert.Equal("log", Read("out", "sub", "c.log"));
            Assert.Null(ZipHelper.CompressFolder(""));
        }

        [Fact]
        public void ZipFilesRoundTripsThroughUnzipfile()
        {
            Directory.CreateDirectory(Path.Combine(src, "empty"));
            // 50000 bytes make one entry large enough to give a progress value strictly between 0
            // and 100, which the assertion below needs.
            File.WriteAllBytes(Path.Combine(src, "big.bin"), new byte[50000]);
            // The archive is written inside the folder it packs; the last check shows it does not
            // end up inside itself.
            ZipHelper.ZipFiles(src, "all.zip");
            string zip = Path.Combine(src, "all.zip");
            Assert.True(File.Exists(zip));

            // Progress is each entry's own percent, so it climbs through the big file and never
            // passes 100.
            var percents = new List<long>();
            ZipHelper.UnzipProcessEventHander onProcess = (sender, position) => percents.Add(position);
            ZipHelper.UnzipProcess += onProcess;
            try
            {
                ZipHelper.Unzipfile(zip, Path.Combine(root, "out"));
            }
            finally
            {
                ZipHelper.UnzipProcess -= onProcess;
            }
            Assert.All(percents, percent => Assert.InRange(percent, 0, 100));
            Assert.Contains(percents, percent => percent > 0 && percent < 100);

            // Entries keep the folder name src as their top level, and the empty folder comes back
            // as a directory.
            Assert.Equal("alpha", Read("out", "src", "a.txt"));
            Assert.Equal("beta", Read("out", "src", "sub", "b.txt"));
            Assert.True(Directory.Exists(Path.Combine(root, "out", "src", "empty")));
            Assert.False(File.Exists(Path.Combine(root, "out", "src", "all.zip")));
        }

        [Fact]
        public void FilteredFolderRoundTripsThroughDecompress()
        {
            string zip = Path.Combine(root, "txt.zip");
            // The filter also applies in sub, so b.txt is packed and c.log is left out.
            ZipHelper.CompressFolder(src, zip, "*.txt");
            ZipHelper.Decompress(zip, Path.Combine(root, "out"));

            Assert.Equal("alpha", Read("out", "a.txt"));
            Assert.Equal("beta", Read("out", "sub", "b.txt"));
            Assert.False(File.Exists(Path.Combine(root, "out", "sub", "c.log")));
        }

        [Fact]
        public void FileRoundTripsThroughUncompressFile()
        {
            string zip = Path.Combine(root, "a.zip");
            ZipHelper.CompressFile(Path.Combine(src, "a.txt"), zip);
            Directory.CreateDirectory(Path.Combine(root, "out"));
            ZipHelper.UncompressFile(zip, Path.Combine(root, "out"));

            Assert.Equal("alpha", Read("out", "a.txt"));
        }

        // Data/Streamed.zip was written to a pipe: a folder entry "docs/", then "docs/readme.txt",
        // whose size its local header leaves unknown.
        [Fact]
        public void FolderEntriesAndEntriesOfUnknownSizeAreExtracted()
        {
            // Read from the test output folder, so the archive must be copied there with the
            // build.
            string zip = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Streamed.zip");
            // The same archive goes through all three unpacking paths, each into its own folder.
            ZipHelper.Decompress(zip, Path.Combine(root, "d"));
            Directory.CreateDirectory(Path.Combine(root, "u"));
            ZipHelper.UncompressFile(zip, Path.Combine(root, "u"));
            ZipHelper.DecompressFolder(File.ReadAllBytes(zip), Path.Combine(root, "f"));

            foreach (string folder in new[] { "d", "u", "f" })
                Assert.Equal("read me", Read(folder, "docs", "readme.txt"));
            // Decompress and UncompressFile have let go of the archive.
            File.Open(zip, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        }

        [Fact]
        public void EntryClimbingOutOfTheTargetIsRefused()
        {
            string zip = Path.Combine(root, "evil.zip");
            // Hand-builds an archive whose only entry name climbs out of the target with "..".
            using (ZipOutputStream zos = new ZipOutputStream(File.Create(zip)))
            {
                zos.PutNextEntry(new ZipEntry("../evil.txt"));
                zos.Write(new byte[] { 65 }, 0, 1);
            }
            string target = Path.Combine(root, "out");
            Directory.CreateDirectory(target);

            // Decompress refuses it with an IOException, and the exclusive open that follows shows
            // the archive was closed despite the throw.
            Assert.Throws<IOException>(() => ZipHelper.Decompress(zip, target));
            File.Open(zip, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();

            string failure = null;
            ZipHelper.UnzipFailEventHander onFail = (sender, message) => failure = message;
            ZipHelper.UnzipFail += onFail;
            try
            {
                // Unzipfile instead reports through UnzipFail and returns an empty string; the
                // last check shows nothing was written one level above out.
                Assert.Equal("", ZipHelper.Unzipfile(zip, target));
            }
            finally
            {
                ZipHelper.UnzipFail -= onFail;
            }
            Assert.NotNull(failure);
            Assert.False(File.Exists(Path.Combine(root, "evil.txt")));
        }
    }
}
