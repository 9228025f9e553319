/*
 * Downloads one HTTP resource to a local file in fixed-size blocks and reports progress, speed,
 * completion or cancellation through events. A constructor or the Address setter derives the file
 * name from the last '/' segment of the URL and builds the target path. Start then sends the
 * request, copies the response stream block by block on the calling thread, and raises
 * DownloadProcess after every read. Cancellation is a static flag shared by all instances, checked
 * before each block and once more after the copy. DownloadEventArgs holds sizes, a percentage and
 * a state string for progress notifications.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Perfect.Utils.Net
{
    /// <summary>
    /// Download状态变更事件
    /// </summary>
    public class DownloadEventArgs : EventArgs
    {
        private Int32 _percentDone;
        private string _downloadState;
        private Int64 _totalFileSize;
        private Int64 _currentFileSize;

        /// <summary>
        /// 构造函数，根据文件总大小和已下载大小计算已完成百分比
        /// </summary>
        /// <param name="totalFileSize">文件总大小</param>
        /// <param name="currentFileSize">已下载的文件大小</param>
        public DownloadEventArgs(Int64 totalFileSize, Int64 currentFileSize)
        {
            this._totalFileSize = totalFileSize;
            this._currentFileSize = currentFileSize;
            // The percentage is computed in double and truncated by the cast: a total of 2000 with
            // a current size of 500 gives 25, and 999 of 2000 gives 49.
            this._percentDone = (int)((double)currentFileSize / (double)totalFileSize * 100);
        }
        /// <summary>
        /// The constructors taking a state leave the size fields at zero, and this one also leaves
        /// the percentage at zero.
        /// </summary>
        public DownloadEventArgs(string state)
        {
            this._downloadState = state;
        }
        public DownloadEventArgs(int percentDone, string state)
        {
            this._percentDone = percentDone;
            this._downloadState = state;
        }

        /// <summary>
        /// 文件总大小
        /// </summary>
        public Int64 TotalFileSize
        {
            get { return _totalFileSize; }
            set { _totalFileSize = value; }
        }

        /// <summary>
        /// 已下载的文件大小
        /// </summary>
        public Int64 CurrentFileSize
        {
            get { return _currentFileSize; }
            set { _currentFileSize = value; }
        }

        /// <summary>
        /// 已完成百分比
        /// </summary>
        public Int32 PercentDone
        {
            get { return _percentDone; }
        }
        /// <summary>
        /// 下载句柄名
        /// </summary>
        public string DownloadState
        {
            get { return _downloadState; }
        }
    }

    public class DownLoadHelper
    {
        /// <summary>
        /// Defaults to the running application's startup folder, and the single-URL constructor
        /// appends the file name to it.
        /// </summary>
        string targetPath = Application.StartupPath;
        private string address = string.Empty;
        private string filename = string.Empty;
        private string targetFolder = string.Empty;
        /// <summary>
        /// The number of bytes requested per read, 4096 by default. The speed calculation also
        /// assumes every counted block carried this many bytes.
        /// </summary>
        private int blogSizeSet = 1024 * 4;
        public event CancleDownloadEventHander CancleDownload;
        public event DownloadProcessEventHander DownloadProcess;
        public event CompleteDownloadEventHander CompleteDownload;
        private void OnCompleteDownload()
        {
            if (this.CompleteDownload != null) this.CompleteDownload(this);
        }
        private void OnDownloadProcess(long length, long position, double percent, double speed)
        {
            if (this.DownloadProcess != null) this.DownloadProcess(this, length, position, percent, speed);
        }
        private void OnCancleDownload(string msg)
        {
            if (this.CancleDownload != null)
                this.CancleDownload(this, msg);
        }
        /// <summary>
        /// 网站主页
        /// </summary>
        public string Website
        {
            get { return _website; }
            set { _website = value; }
        }

        /// <summary>
        /// 数据块大小
        /// </summary>
        public int BlogSize
        {
            get { return blogSizeSet; }
            set { blogSizeSet = value; }
        }

        /// <summary>
        /// 目标地址
        /// </summary>
        public string Target
        {
            get { return targetPath; }
            set { targetPath = value; }
        }
        /// <summary>
        /// 目标文件夹
        /// </summary>
        public string Folder
        {
            get { return targetFolder; }
            set { targetFolder = value; }
        }

        /// <summary>
        /// 原目标地址
        /// </summary>
        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                string[] str = address.Split('/');
                this.filename = str[address.Split('/').Length - 1];
                targetPath = targetFolder + @"\" + filename;
            }
        }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }
        long fileSize;
        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileSize
        {
            get { return fileSize; }
        }

        /// <summary>
        /// 当前状态
        /// </summary>
        long current = 0;
        public long Position
        {
            get { return current; }
        }

        /// <summary>
        /// 进度
        /// </summary>
        double percent;
        public double Percent
        {
            get { return this.percent; }
        }

        /// <summary>
        /// 速度
        /// </summary>
        double speed;
        public double Speed
        {
            get { return speed; }
        }

        String _website;

        /// <summary>
        /// 取消操作
        /// </summary>
        static bool cancleFlag = false;
        public static bool Cancle
        {
            get { return cancleFlag; }
            set { cancleFlag = value; }
        }

        HttpWebResponse response;
        HttpWebRequest request;
        public DownLoadHelper(string URL)
        {
            string[] str = URL.Split('/');
            filename = str[URL.Split('/').Length - 1];
            address = URL;//文件URL
            targetPath = targetPath + @"\" + filename;
            // Website becomes the URL's host and any port, such as "example.com:8080". new Uri
            // throws for a relative or malformed URL.
            _website = new Uri(URL).Authority;
        }
        public DownLoadHelper(string URL, string TargetFolder)
        {
            string[] str = URL.Split('/');
            this.filename = str[URL.Split('/').Length - 1];
            address = URL;//文件URL
            // This constructor does not fill in Website.
            this.targetFolder = TargetFolder;
            targetPath = targetFolder + @"\" + filename;
        }
        public void Start()
        {
            try
            {
                request = WebRequest.Create(address) as HttpWebRequest;
                // Any failure creating the request or getting the response, including an HTTP
                // error status, is reported through CancleDownload with the exception message
                // instead of being thrown.
                response = request.GetResponse() as HttpWebResponse;
            }
            catch (Exception ex)
            {
                OnCancleDownload(ex.Message);
                return;
            }

            // ContentLength is -1 when the server sends no length, which is why the percentage is
            // only updated when fileSize is positive.
            this.fileSize = response.ContentLength;
            // Reports the size before any bytes are read, using whatever position and percent the
            // fields hold at this point.
            OnDownloadProcess(fileSize, current, percent, speed);

            // The response and the file are closed however the copy ends.
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(targetPath, FileMode.Create);
                current = 0;
                Stopwatch sh = new Stopwatch();
                this.speed = -1;
                int 当前已下载数据块 = 0;

                while (true)
                {
                    // A cancel inside the loop closes both streams and deletes the partial file
                    // before returning, and the finally block below still runs.
                    if (cancleFlag)
                    {
                        OnCancleDownload("取消操作");
                        response.GetResponseStream().Close();
                        fileStream.Close();
                        File.Delete(targetPath);
                        return;
                    }
                    sh.Start();
                    byte[] data = new byte[blogSizeSet];
                    // Read may return fewer bytes than requested, so only size bytes are counted
                    // and written. A return of zero means the stream has ended.
                    int size = response.GetResponseStream().Read(data, 0, blogSizeSet);
                    current += size;
                    if (fileSize > 0)
                        percent = (current * 100) / fileSize;
                    // This is raised before the end-of-stream check, so the last report comes from
                    // the zero-byte read, with the position equal to the total received.
                    OnDownloadProcess(fileSize, current, percent, speed);

                    if (size == 0)
                        break;
                    fileStream.Write(data, 0, size);
                    sh.Stop();

                    当前已下载数据块++;
                    if (当前已下载数据块 >= 5)
                    {
                        // The stopwatch accumulates over five blocks and is reset after each
                        // estimate, giving bytes per second. For example, 4096 × 5 = 20480 bytes
                        // over 500 ms gives 40960. Until the first five blocks finish, speed stays
                        // -1.
                        this.speed = (blogSizeSet * 当前已下载数据块) / (sh.ElapsedMilliseconds / 1000.0);
                        sh.Reset();
                        当前已下载数据块 = 0;
                    }
                }
                response.GetResponseStream().Close();
                fileStream.Close();
            }
            finally
            {
                // This runs however the copy ends, including an exception from creating the file
                // or reading. Such an exception then propagates out of Start after this cleanup.
                response.Close();
                if (fileStream != null)
                    fileStream.Close();
            }

            // Catches a cancel set after the final read: the finished file is deleted and reported
            // as cancelled rather than complete.
            if (cancleFlag)
            {
                File.Delete(targetPath);
                OnCancleDownload("取消操作");
                return;
            }

            OnCompleteDownload();
        }
        public delegate void CompleteDownloadEventHander(object sender);
        /// <summary>
        /// The parameters match the progress call: length is the response content length, position
        /// the bytes read so far, percent 0 to 100 when the length is known, and speed bytes per
        /// second or -1.
        /// </summary>
        public delegate void DownloadProcessEventHander(object sender, long length, long position, double percent, double speed);
        public delegate void CancleDownloadEventHander(object sender, string e);
        public delegate void DownloadStatedEventHander(object sender,string e);

    }
}
