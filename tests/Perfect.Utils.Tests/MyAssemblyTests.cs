/*
 * Each MyAssembly property is compared with the matching attribute of the running executable,
 * loaded from Application.ExecutablePath. A missing attribute should read as an empty string, and
 * a missing or empty title should fall back to the file name, without extension, of the assembly
 * holding MyAssembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Perfect.Utils.App;
using Xunit;

namespace Perfect.Utils.Tests
{
    public class MyAssemblyTests
    {
        [Fact]
        public void PropertiesMatchTheExecutablesAttributes()
        {
            // Under a test runner the process executable is the runner's host, so the expected
            // values are computed from it rather than written as fixed strings.
            Assembly exe = Assembly.LoadFile(Application.ExecutablePath);
            AssemblyTitleAttribute title = exe.GetCustomAttribute<AssemblyTitleAttribute>();
            string expectedTitle = title != null && title.Title != ""
                ? title.Title
                : Path.GetFileNameWithoutExtension(typeof(MyAssembly).Assembly.Location);

            Assert.Equal(expectedTitle, MyAssembly.AssemblyTitle);
            Assert.Equal(exe.GetName().Version.ToString(), MyAssembly.AssemblyVersion);
            Assert.Equal(exe.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description ?? "", MyAssembly.AssemblyDescription);
            Assert.Equal(exe.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? "", MyAssembly.AssemblyProduct);
            Assert.Equal(exe.GetCustomAttribute<AssemblyTrademarkAttribute>()?.Trademark ?? "", MyAssembly.AssemblyTradeMark);
            Assert.Equal(exe.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? "", MyAssembly.AssemblyCopyright);
            Assert.Equal(exe.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? "", MyAssembly.AssemblyCompany);
        }
    }
}
