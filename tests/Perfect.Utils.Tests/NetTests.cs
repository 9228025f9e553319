/*
 * Runs DownLoadHelper against a local HttpListener that answers one request with a fixed payload,
 * and checks progress, completion, cancellation and a refused connection, then the ping helper and
 * Rtf2Html. Each download test gets its own temp folder, and stops the listener and deletes the
 * folder in finally. Cancle is a static flag, so the cancel test clears it in finally too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Perfect.Utils.Lib;
using Perfect.Utils.Net;
using Xunit;

namespace Perfect.Utils.Tests
{
    // Downloads from an HttpListener on a free loopback port, the ping check and the RTF to HTML
    // conversion.
    public class NetTests
    {
        /// <summary>
        /// Byte i holds i mod 251, so byte 300 holds 49; a lost, doubled or reordered chunk changes
        /// the file compared later.
        /// </summary>
        static readonly byte[] Payload = Enumerable.Range(0, 10000).Select(i => (byte)(i % 251)).ToArray();

        static int FreePort()
        {
            // Port 0 makes the system pick an unused port, which is read back from the endpoint.
            // Stopping the probe frees the port for the listener, or leaves nothing listening
            // there for the refused test.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // Serves Payload with its length to one request, then stops; the caller's Stop ends it
        // early.
        static HttpListener ServeOnce(out string url)
        {
            var listener = new HttpListener();
            url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            // GetContext blocks until a request comes, so it runs on a pool thread; if Stop comes
            // first it throws and the empty catch ends the task.
            Task.Run(() =>
            {
                try
                {
                    var response = listener.GetContext().Response;
                    // The length lets the helper report a total, and every progress event is
                    // checked to carry it.
                    response.ContentLength64 = Payload.Length;
                    response.OutputStream.Write(Payload, 0, Payload.Length);
                    response.Close();
                }
                catch (Exception) { }
            });
            // Added after registering because a listener prefix must end with a slash; the request
            // itself goes to a file under it.
            url += "issue9.bin";
            return listener;
        }

        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "issue9-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void StartDownloadsTheFile()
        {
            string url, folder = NewFolder();
            var listener = ServeOnce(out url);
            try
            {
                var positions = new List<long>();
                bool complete = false, cancelled = false;
                var download = new DownLoadHelper(url, folder);
                download.DownloadProcess += (s, length, position, percent, speed) =>
                {
                    Assert.Equal(Payload.Length, length);
                    positions.Add(position);
                };
                download.CompleteDownload += s => complete = true;
                download.CancleDownload += (s, e) => cancelled = true;
                // Start returns only after the events have fired, which the assertions right after
                // it need.
                download.Start();

                Assert.True(complete);
                Assert.False(cancelled);
                Assert.Equal(Payload, File.ReadAllBytes(Path.Combine(folder, "issue9.bin")));
                // Several progress events in rising order and ending at the full length show that
                // the body came in chunks and progress reached the end.
                Assert.True(positions.Count > 2);
                Assert.Equal(positions.OrderBy(p => p), positions);
                Assert.Equal(Payload.Length, positions.Last());
            }
            finally
            {
                listener.Stop();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CancleDeletesTheFile()
        {
            string url, folder = NewFolder();
            var listener = ServeOnce(out url);
            try
            {
                string message = null;
                bool complete = false;
                var download = new DownLoadHelper(url, folder);
                download.CancleDownload += (s, e) => message = e;
                download.CompleteDownload += s => complete = true;
                // With the flag set before Start, the handler gets the fixed cancel message,
                // completion never fires and no partial file is left.
                DownLoadHelper.Cancle = true;
                download.Start();

                Assert.Equal("取消操作", message);
                Assert.False(complete);
                Assert.Empty(Directory.GetFiles(folder));
            }
            finally
            {
                DownLoadHelper.Cancle = false;
                listener.Stop();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RefusedAddressCancelsWithTheError()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/issue9.bin", folder = NewFolder();
            try
            {
                string message = null;
                var download = new DownLoadHelper(url, folder);
                download.CancleDownload += (s, e) => message = e;
                download.Start();

                // The same request made directly gives the WebException whose message the helper
                // should hand to CancleDownload unchanged.
                var error = Assert.Throws<WebException>(() => WebRequest.Create(url).GetResponse());
                Assert.Equal(error.Message, message);
                Assert.Empty(Directory.GetFiles(folder));
            }
            finally { Directory.Delete(folder, true); }
        }

        [Fact]
        public void IsAddressAvailablePingsResolvedNames()
        {
            Assert.True(MyLib.IsAddressAvailable("localhost"));
            // Names under .invalid never resolve, so this host counts as unavailable.
            Assert.False(MyLib.IsAddressAvailable("no-such-host.invalid"));
        }

        [Fact]
        public void ConvertRtfToHtmlKeepsTextAndFont()
        {
            using (var box = new RichTextBox())
            {
                box.Text = "Hello World";
                // Red bold "Hello" and blue " World" make two formatting runs.
                box.Select(0, 5);
                box.SelectionColor = Color.Red;
                box.SelectionFont = new Font(box.Font, FontStyle.Bold);
                box.Select(5, 6);
                box.SelectionColor = Color.Blue;
                string html = new Rtf2Html().ConvertRtfToHtml(box);

                // One tag opens the text and one more where the colour changes.
                string family = box.Font.FontFamily.Name;
                Assert.Equal(2, Regex.Matches(html, Regex.Escape(family)).Count);
                Assert.True(html.IndexOf(family) < html.IndexOf("Hello"));
                Assert.True(html.IndexOf("Hello") < html.LastIndexOf(family));
                Assert.True(html.LastIndexOf(family) < html.IndexOf(" World"));
                // The conversion leaves the selection at 10, not where the last Select put it.
                Assert.Equal(10, box.SelectionStart);
            }
        }

        [Fact]
        public void ConvertRtfToHtmlOfEmptyBoxLeavesSelection()
        {
            using (var box = new RichTextBox())
            {
                int changes = 0;
                // For an empty box the conversion must not change the selection at all.
                box.SelectionChanged += (s, e) => changes++;
                new Rtf2Html().ConvertRtfToHtml(box);
                Assert.Equal(0, changes);
            }
        }
    }
}
