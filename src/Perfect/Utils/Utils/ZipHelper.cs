/*
 * Packs folders and single files into zip archives with SharpZipLib and unpacks them, either in
 * memory or to and from files on disk. Compression walks a folder recursively, reads each file
 * whole and writes it as one entry whose name is its path relative to a chosen root folder. Each
 * unpacking method loops over entries with GetNextEntry and passes every output path through
 * GetEntryPath, which throws IOException when the path would land outside the target folder.
 * Unzipfile also reports progress, failure and completion through three static events, always with
 * a null sender. Two methods return the elapsed time as milliseconds text.
 */
using System;
using System.IO;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace Perfect.Utils.Utils
{
    /// <summary>
    /// 压缩和解压类
    /// </summary>
    public class ZipHelper
    {
        #region 压缩
        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static byte[] CompressFolder(string folderPath)
        {
            // A null or empty path gives null rather than an empty archive.
            if (folderPath == null || folderPath.Length <= 0)
                return null;
            using (MemoryStream mStream = new MemoryStream())
            {
                using (ZipOutputStream zipStream = new ZipOutputStream(mStream))
                {
                    Crc32 crc32     = new Crc32();
                    // Level 9 is the strongest compression SharpZipLib offers.
                    zipStream.SetLevel(9);
                    // The same path is passed as root and start folder, so entry names come out
                    // relative to folderPath itself.
                    ProcessDirectory(mStream, zipStream, crc32, folderPath, folderPath);
                    zipStream.Finish();
                    // After Finish the memory stream holds the whole archive, central directory
                    // included. The bytes are copied out before Close, because closing the zip
                    // stream also closes the memory stream it wraps by default.
                    byte[] buffer   = new byte[mStream.Length];
                    mStream.Seek(0, SeekOrigin.Begin);
                    mStream.Read(buffer, 0, buffer.Length);
                    zipStream.Close();
                    return buffer;
                }
            }
        }
        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="mStream"></param>
        /// <param name="zipStream"></param>
        /// <param name="crc32"></param>
        /// <param name="rootPath"></param>
        /// <param name="currentPath"></param>
        private static void ProcessDirectory(MemoryStream mStream, ZipOutputStream zipStream, Crc32 crc32, string rootPath, string currentPath)
        {
            // Files of the current folder are written before any subfolder is visited, so entries
            // appear folder by folder, depth first.
            string[] fileNameArray  = Directory.GetFiles(currentPath);
            string zipFilePath;
            foreach (string fileName in fileNameArray)
            {
                // The root prefix is cut off and backslashes trimmed: with root "C:\data" and file
                // "C:\data\sub\a.txt" the entry is named "sub\a.txt".
                zipFilePath         = fileName.Substring(rootPath.Length).Trim('\\');
                FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                using (BinaryReader binaryReader = new BinaryReader(fileStream))
                {
                    byte[] buffer       = new byte[fileStream.Length];
                    fileStream.Read(buffer, 0, buffer.Length);
                    ZipEntry zipEntry   = new ZipEntry(zipFilePath);
                    zipEntry.DateTime   = DateTime.Now;
                    zipEntry.Size       = buffer.Length;
                    // One Crc32 object is shared across all entries, so it must be reset before
                    // each file; the checksum and size are set on the entry before PutNextEntry
                    // writes its header.
                    crc32.Reset();
                    crc32.Update(buffer);
                    zipEntry.Crc        = crc32.Value;
                    zipStream.PutNextEntry(zipEntry);
                    zipStream.Write(buffer, 0, buffer.Length);
                }
            }
            // Recursion passes the unchanged rootPath so nested entry names stay relative to the
            // top folder.
            string[] dirNameArray       = Directory.GetDirectories(currentPath);
            foreach (string dirName in dirNameArray)
                ProcessDirectory(mStream, zipStream, crc32, rootPath, dirName);
        }
        #endregion

        #region 解压
        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="input"></param>
        /// <param name="folderPath"></param>
        public static void DecompressFolder(byte[] input, string folderPath)
        {
            // The target folder is created up front because GetEntryPath resolves paths against
            // it.
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
            using (MemoryStream mStream = new MemoryStream(input))
            {
                using (ZipInputStream zipStream = new ZipInputStream(mStream))
                {
                    ZipEntry zipEntry;
                    while ((zipEntry = zipStream.GetNextEntry()) != null)
                    {
                        #region 写入文件
                        // The entry is read fully into memory before its path is checked or any
                        // file is touched.
                        using (MemoryStream tempStream = new MemoryStream())
                        {
                            byte[] buffer = new byte[4096];
                            int read;
                            while ((read = zipStream.Read(buffer, 0, buffer.Length)) > 0)
                                tempStream.Write(buffer, 0, read);
                            // Path.Combine joins the entry name to folderPath; GetEntryPath throws
                            // for names such as "..\x.txt" that resolve outside it, which ends the
                            // whole unpack.
                            string filePath = GetEntryPath(folderPath, Path.Combine(folderPath, zipEntry.Name));
                            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
                                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                            // A folder entry, such as ZipFiles' empty-folder marker, is done once
                            // its folder exists.
                            if (zipEntry.IsDirectory)
                                continue;
                            // An existing file is deleted first because FileMode.CreateNew below
                            // fails if the file is already there.
                            if (File.Exists(filePath))
                                File.Delete(filePath);
                            using (BinaryReader binaryReader = new BinaryReader(tempStream))
                            {
                                using (FileStream fileStream = new FileStream(filePath, FileMode.CreateNew, FileAccess.Write))
                                {
                                    using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
                                    {
                                        byte[] array = new byte[tempStream.Length];
                                        tempStream.Seek(0, SeekOrigin.Begin);
                                        binaryReader.Read(array, 0, (int)tempStream.Length);
                                        binaryWriter.Write(array);
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
        }
        #endregion

        #region Zip
        /// <summary>
        /// 文件压缩，一次多个文件压缩。可压缩文件夹及子文件夹
        /// Adds the files folders to zip.
        /// </summary>
        /// <param name="inputFolderPath">需要压缩的文件夹路径</param>
        /// <param name="outputPathAndFile">输出的压缩文件名</param>
        public static void ZipFiles(string inputFolderPath,string outputPathAndFile)
        {
            // The file list is gathered before the archive is created inside this same folder, so
            // a newly created archive is not in the list.
            ArrayList arrPath = GetAllDirs(inputFolderPath);
            //需要压缩的文件绝对路径集合

            int outPathLength = Directory.GetParent(inputFolderPath).ToString().Length + 1;
            //子文件在压缩文件中的层级

            String sOutPath = inputFolderPath + "\\" + outputPathAndFile; //输出的压缩文件路径
            // The archive is written to inputFolderPath plus "\" plus the given name, so
            // outputPathAndFile is taken as a file name, not a full path.
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream ZipOut = new ZipOutputStream(File.Create(sOutPath));
            // The archive is closed even when a file can't be read.
            try
            {
                ZipOut.SetLevel(9); //声明压缩质量9最好
                FileStream fileStream; //文件流
                byte[] data; 
                foreach (string dir in arrPath)
                {
                    // Removing the parent path keeps the input folder's own name: input
                    // "C:\data\proj" has parent "C:\data" (7 characters), so 8 characters are
                    // removed and "C:\data\proj\a.txt" becomes "proj\a.txt".
                    ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ZipEntry(dir.Remove(0, outPathLength)); //创建压缩实体，并设置相对路径，删除不需要的文件夹
                    ZipOut.PutNextEntry(entry);
                    // A path ending in "/" is an empty-folder marker from GetAllDirs; its entry
                    // has no data, and SharpZipLib treats such a name as a folder.
                    if (!dir.EndsWith(@"/"))
                    {
                        fileStream = File.OpenRead(@dir);
                        data = new byte[fileStream.Length];
                        fileStream.Read(data, 0, data.Length);
                        fileStream.Close();
                        ZipOut.Write(data, 0, data.Length);
                    }
                }
                ZipOut.Finish(); //写入压缩文件
            }
            finally
            {
                ZipOut.Close(); //关闭
            }
        }


        //进度代理
        public delegate void UnzipProcessEventHander(object sender, long position);
        //进度事件
        public static event UnzipProcessEventHander UnzipProcess;
        //进度激发方法
        private static void OnUnzipProcess(long position)
        {
            // Events are static, so handlers stay attached across calls until removed.
            if (UnzipProcess != null)
                UnzipProcess(null, position);
        }

        //异常代理
        public delegate void UnzipFailEventHander(object sender, string Message);
        //异常事件
        public static event UnzipFailEventHander UnzipFail;
        //异常方法
        private static void OnUnzipFail(string Message)
        {
            if (UnzipFail != null)
                UnzipFail(null, Message);
        }

        //压缩完事代理
        public delegate void UnzipCompleteEventHander(object sender);
        //压缩完事事件
        public static event UnzipCompleteEventHander UnzipComplete;
        //压缩完事方法
        private static void OnUnzipComplete()
        {
            if (UnzipComplete != null)
                UnzipComplete(null);
        }

        /// <summary>
        /// Returns the name of the last entry handled (empty when it was a folder), an empty string
        /// after a failure inside the loop, or the exception message when opening the archive
        /// fails.
        /// </summary>
        public static string Unzipfile(string ZipPath, string UnzipPath)
        {
            try
            {
                // Progress starts at 0 before the archive is opened; later values are percents of
                // the current entry.
                OnUnzipProcess(0);
                ZipInputStream s = new ZipInputStream(File.OpenRead(ZipPath));
                ZipEntry theEntry;
                FileStream fileStreamOut = null;
                string FileName = string.Empty;
                long allSize = 0;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directorName = string.Empty;
                    try
                    {
                        directorName = Path.GetDirectoryName(theEntry.Name);
                        // Only the check matters here: the returned path is unused, and an entry
                        // folder outside UnzipPath throws, which is caught below and ends the
                        // unpack.
                        GetEntryPath(UnzipPath + "\\", UnzipPath + "\\" + directorName);
                        if (!Directory.Exists(UnzipPath + "\\" + directorName))
                        {
                            Directory.CreateDirectory(UnzipPath + "\\" + directorName);
                        }
                    }
                    catch (Exception IOE)
                    {
                        s.Close();
                        OnUnzipFail(IOE.Message);
                        return string.Empty;
                    }
                    // For a folder entry such as "docs/" the file name is empty, so only its
                    // folder is created and no file is written.
                    FileName = Path.GetFileName(theEntry.Name);
                    try
                    {
                        if (FileName != string.Empty)
                        {
                            fileStreamOut = File.Create(GetEntryPath(UnzipPath + "\\", UnzipPath + "\\" + directorName + "\\" + FileName));
                            int size = 1024 * 20;
                            byte[] data = new byte[1024 * 20];
                            // The byte count restarts for each entry so the percent refers to the
                            // current file: with Size 40960 and a first read of 20480, 50 is
                            // reported.
                            allSize = 0;
                            while (true)
                            {
                                size = s.Read(data, 0, data.Length);
                                allSize = allSize + size;
                                // Progress is the percent of this entry written so far. It is
                                // skipped when Size is zero or unknown, which also avoids dividing
                                // by zero.
                                if (theEntry.Size > 0)
                                    OnUnzipProcess(allSize * 100 / theEntry.Size);
                                if (size > 0)
                                {
                                    fileStreamOut.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            fileStreamOut.Close();
                        }
                    }
                    catch (Exception IOE)
                    {
                        if (fileStreamOut != null)
                            fileStreamOut.Close();
                        s.Close();
                        OnUnzipFail(IOE.Message);
                        return string.Empty;
                    }
                }
                if(fileStreamOut != null) 
                fileStreamOut.Close();
                s.Close();
                OnUnzipComplete();
                // Reaching here means every entry was written; the completion event fires before
                // the name is returned.
                return FileName;
            }
            catch (Exception e)
            {
                OnUnzipFail(e.Message);
                // Errors outside the per-entry handlers, such as a missing archive, come back as
                // their message text, so callers can't tell this apart from a file name by type
                // alone.
                return e.Message;
            }
        }
        /// <summary>
        /// Returns targetPath unchanged when its full form lies inside baseDir; both paths are made
        /// absolute so ".." segments are resolved before comparing.
        /// </summary>
        private static string GetEntryPath(string baseDir, string targetPath)
        {
            // An empty or null base means the current working folder.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(targetPath);
            // Root gets a trailing separator so "C:\out" does not match "C:\outside". The second
            // test lets the target be the root itself: "C:\out" plus separator equals the root.
            // Comparison ignores case. Example: base "C:\out", target "C:\out\..\x.txt" resolves
            // to "C:\x.txt" and throws.
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(full + Path.DirectorySeparatorChar, root, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Zip entry is outside the target directory: " + targetPath);
            return targetPath;
        }
        /// <summary>
        /// Returns absolute file paths in depth-first order, plus a path ending in "/" for each
        /// folder that has neither files nor subfolders; a folder with only subfolders gets no
        /// marker.
        /// </summary>
        private static ArrayList GetAllDirs(string inputFolderPath)
        {
            ArrayList arr = new ArrayList();
            bool flag = true; //flag为真时文件夹为空，压缩时加上"/"
            string[] files = Directory.GetFiles(inputFolderPath);
            foreach (string filePath in files)
            {
                arr.Add(filePath);
                flag = false;
            }
            // A folder with subfolders but no files is left out, since its subfolders produce
            // their own entries.
            if(flag && Directory.GetDirectories(inputFolderPath).Length == 0) //空目录而且没有子目录，目录为空
            {
                arr.Add(inputFolderPath + @"/");
            }

            // Results of each subfolder are appended after the current folder's files.
            foreach (string subFolder in Directory.GetDirectories(inputFolderPath))
            {
                //递归目录
                foreach (object file in GetAllDirs(subFolder))
                {
                    arr.Add(file);
                }
            }
            return arr;
        }
        #endregion


        /// <summary>
        /// filter is a search pattern applied in every folder, so folders with no matching file add
        /// no entries. The return value is the elapsed milliseconds with a Chinese unit suffix.
        /// </summary>
        public static string CompressFolder(string srcDir, string destZipFile, string filter)
        {
            DateTime startDate = DateTime.Now;
            ZipOutputStream zos = new ZipOutputStream(File.Create(destZipFile));
            AddFilesFoldersToZip(srcDir, srcDir, filter, ref zos);
            zos.Finish();
            zos.Flush();
            zos.Close();
            DateTime endDate = DateTime.Now;
            TimeSpan timeDiff = endDate - startDate;
            // "0" rounds the milliseconds to a whole number.
            string TimeDiff = timeDiff.TotalMilliseconds.ToString("0") + "毫秒";
            return TimeDiff;
        }
        public static void AddFilesFoldersToZip(string srcDir, string rootDir, string filter, ref ZipOutputStream zos)
        {
            // rootDir stays fixed through recursion while srcDir moves down the tree.
            string[] filenames = Directory.GetFiles(srcDir, filter);
            foreach (string file in filenames)
            {
                zos.SetLevel(9);
                FileInfo fi = new FileInfo(file);
                // The name is the folder path minus rootDir, a backslash, then the file name: with
                // root "C:\src", folder "C:\src\a" and file "b.txt" it is "\a\b.txt", and a
                // top-level file becomes "\b.txt".
                ZipEntry entry = new ZipEntry((srcDir.Remove(0, rootDir.Length)) + @"\" + fi.Name);
                FileStream fs = File.OpenRead(file);
                // Convert.ToInt32 throws OverflowException for files larger than Int32.MaxValue
                // bytes.
                byte[] buffer = new byte[Convert.ToInt32(fs.Length)];
                fs.Read(buffer, 0, (int)fs.Length);
                entry.DateTime = fi.LastWriteTime;
                entry.Size = fs.Length;
                fs.Close();
                zos.PutNextEntry(entry);
                zos.Write(buffer, 0, buffer.Length);
                buffer = null;
            }
            String[] folders = Directory.GetDirectories(srcDir);
            foreach (string folder in folders)
            {
                AddFilesFoldersToZip(folder, rootDir, filter, ref zos);
            }
        }

        /// <summary>
        /// Returns the elapsed time as text, like the three-argument CompressFolder; the archive is
        /// closed even when an entry fails.
        /// </summary>
        public static string Decompress(string zipFile, string destDir)
        {
            DateTime startDate = DateTime.Now;
            ZipInputStream zip = new ZipInputStream(File.OpenRead(zipFile));
            try
            {
                ZipEntry theEntry;
                while ((theEntry = zip.GetNextEntry()) != null)
                {
                    // An entry resolving outside destDir throws IOException, ending the unpack
                    // with the entries already written left in place.
                    string filePath = GetEntryPath(destDir, Path.Combine(destDir, theEntry.Name));
                    FileInfo fi = new FileInfo(filePath);

                    if (!Directory.Exists(fi.DirectoryName))
                    {
                        Directory.CreateDirectory(fi.DirectoryName);
                    }
                    // A folder entry ("sub/") has nothing more to write once its folder exists.
                    if (theEntry.IsDirectory)
                    {
                        continue;
                    }

                    FileStream fs = File.Create(filePath);
                    long size = theEntry.Size;
                    // The entry is copied in blocks, so a size that the header leaves unknown
                    // (-1) does no harm.
                    byte[] data = new byte[4096];

                    while (true)
                    {
                        size = zip.Read(data, 0, data.Length);
                        if (size <= 0)
                        {
                            break;
                        }
                        fs.Write(data, 0, (int)size);
                    }
                    fs.Close();
                }
            }
            finally
            {
                zip.Close();
            }
            DateTime endDate = DateTime.Now;
            TimeSpan timeDiff = endDate - startDate;
            // The time covers opening, unpacking and closing the archive.
            string TimeDiff = timeDiff.TotalMilliseconds.ToString("0") + "毫秒";
            return TimeDiff;
        }
        public static void CompressFile(string sPath, string descZipFile)
        {
            // Writes a one-entry archive; an existing destination file is replaced by File.Create.
            ZipOutputStream zos = new ZipOutputStream(File.Create(descZipFile));
            FileInfo fi = new FileInfo(sPath);
            // Only the file name is stored, with no folder part.
            ZipEntry entry = new ZipEntry(fi.Name);
            FileStream fs = File.OpenRead(sPath);
            byte[] buffer = new byte[Convert.ToInt32(fs.Length)];
            fs.Read(buffer, 0, (int)fs.Length);
            entry.DateTime = fi.LastWriteTime;
            entry.Size = fs.Length;
            fs.Close();
            zos.PutNextEntry(entry);
            zos.Write(buffer, 0, buffer.Length);
            zos.Finish();
            zos.Close();
        }

        /// <summary> 
        /// 解压文件并替换文件 
        /// </summary> 
        /// <param name="zipFile"></param> 
        /// <param name="destDir"></param> 
        public static void UncompressFile(string zipFile, string destDir)
        {
            ZipInputStream zip = new ZipInputStream(File.OpenRead(zipFile));
            try
            {
                ZipEntry theEntry;
                while ((theEntry = zip.GetNextEntry()) != null)
                {
                    // Only folder entries create folders, so an entry in a subfolder needs that
                    // folder to exist already or to come as an entry first. File.Create replaces
                    // existing files.
                    if (theEntry.IsDirectory)
                    {
                        // Folder names are joined with "\"; GetEntryPath throws if the folder
                        // would lie outside destDir.
                        Directory.CreateDirectory(GetEntryPath(destDir + "\\", destDir + "\\" + theEntry.Name));
                        continue;
                    }
                    FileStream fs = File.Create(GetEntryPath(destDir + "\\", destDir + "\\" + theEntry.Name));
                    long size = theEntry.Size;
                    byte[] data = new byte[4096];
                    while (true)
                    {
                        size = zip.Read(data, 0, data.Length);
                        if (size <= 0)
                        {
                            break;
                        }
                        fs.Write(data, 0, (int)size);
                    }
                    fs.Close();
                }
            }
            finally
            {
                zip.Close();
            }
            // Success is reported only on the console; failures leave this method as exceptions
            // after the finally block closes the archive.
            Console.WriteLine(" 解压压缩文件成功！");
        }
    }
}
