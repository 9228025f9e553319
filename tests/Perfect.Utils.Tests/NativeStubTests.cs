/*
 * Checks the internet test and the caption-font round trip of SystemMetricHelper against
 * independent readings. The font test points HOME at a new temp folder so the saved metrics file
 * lands there, then restores HOME and deletes the folder in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Drawing;
using Perfect.Utils.Net;
using Perfect.Utils.System2;
using Xunit;

namespace Perfect.Utils.Tests
{
    // Internet and SystemMetricHelper call wininet.dll and user32.dll, stood in for by
    // libwininet.so and libuser32.so beside the library.
    public class NativeStubTests
    {
        [Fact]
        public void IsConnectedToInternetAgreesWithTheNetworkInterfaces()
        {
            // The expected answer: connected when any non-loopback interface is up.
            bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.OperationalStatus == OperationalStatus.Up);
            Assert.Equal(up, Internet.IsConnectedToInternet());
        }

        [Fact]
        public void AppliedCaptionFontIsWhatTheCurrentMetricsHold()
        {
            string home = Environment.GetEnvironmentVariable("HOME");
            string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(temp);
            Environment.SetEnvironmentVariable("HOME", temp);
            try
            {
                SystemMetricHelper metrics = SystemMetricHelper.CurrentMetrics();
                metrics.CaptionFont = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
                metrics.Apply();

                // CurrentMetrics is called again after Apply, so the asserted values come from a
                // new read, not from the edited object.
                object caption = CaptionLogFont(SystemMetricHelper.CurrentMetrics());
                Assert.Equal(FontFamily.GenericSansSerif.Name, Field(caption, "lfFaceName"));
                // 700 is the bold LOGFONT weight, so the Bold style survived both the apply and
                // the fresh read.
                Assert.Equal(700, Field(caption, "lfWeight"));
                Assert.True(File.Exists(Path.Combine(temp, ".nonclientmetrics")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", home);
                Directory.Delete(temp, true);
            }
        }

        static object CaptionLogFont(SystemMetricHelper metrics)
        {
            // Reads the private ncm field and its members by name through reflection, so renaming
            // any of them fails here only at run time.
            object ncm = typeof(SystemMetricHelper).GetField("ncm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(metrics);
            return Field(ncm, "lfCaptionFont");
        }

        static object Field(object value, string name)
        {
            return value.GetType().GetField(name).GetValue(value);
        }
    }
}
