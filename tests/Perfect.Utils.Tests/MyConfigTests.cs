/*
 * A small appSettings file is written beside the executable and a MyConfig is pointed at it by
 * name, with keys given as XPath built by Key. GetValue is checked for text, bool and int results
 * and for what a missing key gives, while SetValue and removeElement are checked in the file
 * itself by reloading it in ValueInFile. Each test instance has its own file, which Dispose
 * deletes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Perfect.Utils.App;
using Xunit;

namespace Perfect.Utils.Tests
{
    // MyConfig takes its file name relative to the startup folder, so the file is written there.
    public class MyConfigTests : IDisposable
    {
        const string Settings = "/configuration/appSettings";
        readonly string name = "perfect-config-" + Guid.NewGuid() + ".config";
        readonly string path;
        readonly MyConfig config = new MyConfig();

        public MyConfigTests()
        {
            path = Path.Combine(Application.StartupPath, name);
            // The shop value holds an escaped ampersand, so reading it back shows that the entity
            // is decoded.
            File.WriteAllText(path, "<?xml version=\"1.0\"?><configuration><appSettings>"
                + "<add key=\"Shop\" value=\"Tea &amp; Rice\" /><add key=\"Debug\" value=\"True\" />"
                + "<add key=\"Port\" value=\"8080\" /></appSettings></configuration>");
            config.ConfigFile = name;
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        static string Key(string key)
        {
            return Settings + "/add[@key='" + key + "']";
        }

        string ValueInFile(string key)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement el = (XmlElement)doc.SelectSingleNode(Key(key));
            // Null when the element is gone, which tells a removed key apart from an empty value.
            return el == null ? null : el.GetAttribute("value");
        }

        [Fact]
        public void ValuesAreReadByType()
        {
            Assert.Equal("Tea & Rice", config.GetValue(Key("Shop")));
            Assert.Equal(true, config.GetValue(Key("Debug"), typeof(bool)));
            Assert.Equal(8080, config.GetValue(Key("Port"), typeof(int)));
            // A value that is not a bool gives false rather than throwing.
            Assert.Equal(false, config.GetValue(Key("Shop"), typeof(bool)));
        }

        [Fact]
        public void MissingKeyGivesEmptyOrFalse()
        {
            Assert.Equal("", config.GetValue(Key("Nope")));
            // A missing key asked for as int gives the empty string, not 0.
            Assert.Equal("", config.GetValue(Key("Nope"), typeof(int)));
            Assert.Equal(false, config.GetValue(Key("Nope"), typeof(bool)));
        }

        [Fact]
        public void SetValueAndRemoveElementChangeTheFile()
        {
            Assert.True(config.SetValue(Key("Port"), "9090"));
            Assert.Equal("9090", ValueInFile("Port"));
            Assert.Equal(9090, config.GetValue(Key("Port"), typeof(int)));

            Assert.True(config.removeElement(Key("Port")));
            Assert.Null(ValueInFile("Port"));
            Assert.Equal("Tea & Rice", ValueInFile("Shop"));
            // Removing a key that is already gone reports false.
            Assert.False(config.removeElement(Key("Port")));

            // A file that another handle holds can't be written, and that is no success.
            using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                Assert.False(config.SetValue(Key("Shop"), "Tea"));
        }
    }
}
