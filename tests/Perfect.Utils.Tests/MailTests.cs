/*
 * Email sends a mail through a loopback SMTP server that Serve plays on a background task, and the
 * recorded session is then searched for the envelope sender, every recipient, the headers, the
 * absence of the blind copy from the message and a base64 body that decodes back to the HTML.
 * Other tests expect SmtpException when nothing listens, Attachment to take its content type from
 * HKEY_CLASSES_ROOT or fall back to octet-stream, and MailEncoder to round-trip a file through
 * base64 and give null for a missing file or null text.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using Perfect.Utils.Net;
using Xunit;
using Attachment = Perfect.Utils.Net.Attachment;

namespace Perfect.Utils.Tests
{
    // Email against an SMTP listener on port 25 of the loopback address, and the attachment and
    // encoder helpers a mail is built from.
    public class MailTests
    {
        // Answers one SMTP session and returns the lines the client sent. Bounded in lines and,
        // by the read timeout, in time.
        static string Serve(TcpListener server)
        {
            using (var client = server.AcceptTcpClient())
            {
                client.ReceiveTimeout = 5000;
                var reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                var log = new StringBuilder();
                // True between DATA and the lone dot; lines in that span are message content and
                // get no reply until the dot, which is answered with 250.
                bool data = false;
                // The greeting goes first, since an SMTP client waits for it before sending any
                // command.
                writer.WriteLine("220 localhost");
                for (int i = 0; i < 1000; i++)
                {
                    string line = reader.ReadLine();
                    if (line == null) break;
                    // ReadLine strips the line end and each line is logged with a bare newline, so
                    // the assertions below match on a newline alone.
                    log.Append(line).Append('\n');
                    if (data) { if (line == ".") { data = false; writer.WriteLine("250 OK"); } }
                    else if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 Go on"); }
                    else if (line.StartsWith("QUIT")) { writer.WriteLine("221 Bye"); break; }
                    else writer.WriteLine("250 OK");
                }
                return log.ToString();
            }
        }

        [Fact]
        public async Task SendDeliversOneMessage()
        {
            // Port 25 must be free; Start throws a SocketException if it is taken or cannot be
            // bound.
            var server = new TcpListener(IPAddress.Loopback, 25);
            server.Start();
            try
            {
                // Serve runs on a pool thread so its blocking accept and reads don't stall Send.
                var served = Task.Run(() => Serve(server));
                var mail = new Email("from@example.com", "Sender");
                mail.AssignSmtp("localhost");
                mail.AddToAddress("to@example.com", "To");
                mail.AddCCAddess("cc@example.com", "Copy");
                mail.AddBccAddress("bcc@example.com", "Blind");
                mail.Content("Monthly report", "<p>Hello mail</p>");
                mail.Send();
                // The delay bounds the wait: if the session never ends, the delay task wins
                // WhenAny and Assert.Same fails.
                Assert.Same(served, await Task.WhenAny(served, Task.Delay(10000)));
                string log = await served;

                Assert.Contains("MAIL FROM:<from@example.com>\n", log);
                foreach (var to in new[] { "to", "cc", "bcc" })
                    Assert.Contains("RCPT TO:<" + to + "@example.com>\n", log);
                // Only the text from the DATA command on is searched, so header checks can't match
                // envelope lines.
                string message = log.Substring(log.IndexOf("DATA\n"));
                Assert.Contains("\nFrom: \"Sender\" <from@example.com>\n", message);
                Assert.Contains("\nTo: \"To\" <to@example.com>\n", message);
                Assert.Contains("\nCc: \"Copy\" <cc@example.com>\n", message);
                Assert.Contains("\nSubject: Monthly report\n", message);
                // The blind copy address may appear only in RCPT TO, never in the headers.
                Assert.DoesNotContain("bcc@", message);
                Assert.Contains("Content-Transfer-Encoding: base64\n", message);
                // The body runs from after the first blank line of the DATA part to just before
                // the terminating dot; its line breaks are removed before base64 decoding.
                int start = message.IndexOf("\n\n") + 2;
                string body = message.Substring(start, message.IndexOf("\n.\n") - start);
                Assert.Equal("<p>Hello mail</p>", Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\n", ""))));
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void SendWithoutServerThrows()
        {
            var mail = new Email("from@example.com", "Sender");
            mail.AssignSmtp("localhost");
            mail.AddToAddress("to@example.com", "To");
            mail.Content("Monthly report", "body");
            // Nothing listens on port 25 in this test, so the connection fails and Send is
            // expected to surface that as SmtpException.
            Assert.Throws<SmtpException>(() => mail.Send());
        }

        [Fact]
        public void AttachmentTakesTypeFromRegistry()
        {
            string file = Path.Combine(Path.GetTempPath(), "issue9.p9mail");
            byte[] bytes = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(file, bytes);
            // A Content Type value under the extension's key in HKEY_CLASSES_ROOT is where
            // Attachment is expected to find the type.
            using (var key = Registry.ClassesRoot.CreateSubKey(".p9mail"))
                key.SetValue("Content Type", "application/x-issue9");
            try
            {
                var attachment = new Attachment(file);
                Assert.Equal("application/x-issue9", attachment.ContentType);
                Assert.Equal("issue9.p9mail", attachment.FileName);
                Assert.Equal(100, attachment.FileSize);
                string mime = attachment.GetMimeMessage();
                // The whole base64 of the file, with no line breaks, must close the MIME text.
                Assert.EndsWith(Convert.ToBase64String(bytes), mime);
                // The headers end at the first blank line, after the disposition.
                Assert.EndsWith("Content-Disposition:attachment;filename=\"issue9.p9mail\"", mime.Substring(0, mime.IndexOf("\r\n\r\n")));
            }
            finally
            {
                // Passing false means no exception if the key is already gone.
                Registry.ClassesRoot.DeleteSubKeyTree(".p9mail", false);
                File.Delete(file);
            }
        }

        [Fact]
        public void AttachmentOfUnregisteredExtensionIsOctetStream()
        {
            string file = Path.Combine(Path.GetTempPath(), "issue9.p9none");
            File.WriteAllText(file, "x");
            try
            {
                // No Content Type is registered for this extension, so the generic binary type is
                // expected.
                Assert.Equal("application/octet-stream", new Attachment(file).ContentType);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void GetBase64StringDecodesToTheFile()
        {
            // 200 bytes make several 76-character chunks; the separator between them is hidden
            // and empty here.
            string file = Path.GetTempFileName();
            // The cast to byte wraps past 255, giving varied values: i = 40 gives 280, stored as
            // 24.
            byte[] bytes = Enumerable.Range(0, 200).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(file, bytes);
            try
            {
                Assert.Equal(bytes, Convert.FromBase64String(MailEncoder.GetBase64String(file)));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void MissingInputGivesNull()
        {
            // A missing path and null text each give null rather than an exception.
            Assert.Null(MailEncoder.GetBase64String(Path.Combine(Path.GetTempPath(), "issue9-missing.bin")));
            Assert.Null(MailEncoder.ConvertToQP(null, "utf-8"));
        }
    }
}
