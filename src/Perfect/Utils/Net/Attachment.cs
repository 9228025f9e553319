/*
 * Describes a local file as a base64 mail attachment. The constructor reads the file's name, size
 * and extension once and looks up a MIME type for the extension in the Windows registry.
 * GetMimeMessage later turns those stored values into MIME part headers followed by the encoded
 * file content. If the path is empty or the file does not exist, name, size and content type keep
 * their defaults of null and zero, while the path is still kept for encoding.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace Perfect.Utils.Net
{
    /// <summary>
    /// 附件数据类，可以用于邮件发送的附件处理，或者实现常规的文件下载功能
    /// </summary>
    public class Attachment
    {
        private string mContentType;
        private string mFileName;
        string mFilePath;
        string mEncodings;
        long mSize;

        /// <summary>
        /// 根据文件路径创建附件
        /// </summary>
        /// <param name="file_path"></param>
        public Attachment(string file_path)
        {
            mFilePath = file_path;
            mEncodings = "base64";
            // Only an existing file fills in the metadata, and an empty path skips the FileInfo
            // lookup entirely.
            if (mFilePath.Length > 0)
            {
                FileInfo fi = new FileInfo(mFilePath);
                if (fi.Exists)
                {
                    mFileName = fi.Name;
                    mSize = fi.Length;
                    mContentType = GetMIMEType(fi.Extension);
                }
            }
        }
        /// <summary>
        /// 编码类型
        /// </summary>
        public string ContentType { get { return mContentType; } }
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get { return mFileName; } }
        /// <summary>
        /// 编码方式，目前只支持Base64编码
        /// </summary>
        public string EncodingType { get { return mEncodings; } }
        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileSize { get { return mSize; } }

        /// <summary>
        /// 获取Base64编码的附件数据
        /// </summary>
        /// <returns></returns>
        public string GetMimeMessage()
        {
            //将file部分编写mime格式
            StringBuilder sb = new StringBuilder();
            // Content-Type and the name parameter share one header line joined by a semicolon, so
            // the output reads like Content-Type:image/png;name="a.png".
            sb.Append("Content-Type:" + mContentType + ";");
            sb.Append("name=\"" + mFileName + "\"\r\n");
            sb.Append("Content-Transfer-Encoding:" + mEncodings + "\r\n");
            //Content-Disposition:attachment;filename="附件的名字"
            sb.Append("Content-Disposition:attachment;filename=\"" + mFileName + "\"\r\n\r\n");
            //base64编码过的附件.
            sb.Append(MailEncoder.GetBase64String(mFilePath));
            return sb.ToString();
        }
        /// <summary>
        /// 根据文件扩展名获得文件的MIME类型
        /// </summary>
        /// <param name="fileExt"></param>
        /// <returns></returns>
        private String GetMIMEType(String fileExt)
        {
            try
            {
                RegistryKey regKey;
                String fileContentType;
                // Reads the "Content Type" value of the extension's key under HKEY_CLASSES_ROOT,
                // for example the key ".txt". A missing key or value makes this chained call
                // throw, and the catch below turns that into the generic type.
                using (regKey = Registry.ClassesRoot.OpenSubKey(fileExt))
                    fileContentType = regKey.GetValue("Content Type").ToString();
                if (fileContentType != String.Empty && fileContentType != null)
                    return fileContentType;
                else
                    return "application/octet-stream";
            }
            catch (Exception)
            {
                return "application/octet-stream";
            }
        }
    }
}
