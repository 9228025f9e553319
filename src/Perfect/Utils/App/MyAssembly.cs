using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace Perfect.Utils.App
{
    public class MyAssembly
    {
        /// <summary>
        /// Every member is static, so an instance carries no state.
        /// </summary>
        public MyAssembly()
        {
        }

        /// <summary>
        /// 获取当前程序的标题。可通过设置配置文件指定程序标题。否则以文件名的形式作为标题。
        /// </summary>
        public static string AssemblyTitle
        {
            get
            {
                // With inherit set to false, only attributes declared on this assembly itself are
                // seen. A Title that is empty counts as missing and drops to the fallback below.
                object[] attributes = Assembly.LoadFile(Application.ExecutablePath).
                                           GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != string.Empty)
                        return titleAttribute.Title;
                }

                // The fallback reads the assembly that contains this class, not the executable
                // loaded above. CodeBase is a file URI, and GetFileNameWithoutExtension keeps only
                // the name after the last slash without its extension, so a path ending in
                // Tool.exe gives Tool.
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                return System.IO.Path.GetFileNameWithoutExtension(codeBase);
            }
        }

        /// <summary>
        /// 获取当前程序的版本号。
        /// </summary>
        public static string AssemblyVersion
        {
            // The version comes from the assembly name, not from an attribute, and prints all four
            // parts, for example 1.2.0.0.
            get { return Assembly.LoadFile(Application.ExecutablePath).GetName().Version.ToString(); }
        }

        /// <summary>
        /// 获取当前程序的详细说明。
        /// </summary>
        public static string AssemblyDescription
        {
            get
            {
                object[] attributes = Assembly.LoadFile(Application.ExecutablePath)
                                              .GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);

                if (attributes.Length == 0)
                    return string.Empty;
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        /// <summary>
        /// 获取当前程序的产品标识。
        /// </summary>
        public static string AssemblyProduct
        {
            get
            {
                object[] attributes = Assembly.LoadFile(Application.ExecutablePath)
                                            .GetCustomAttributes(typeof(AssemblyProductAttribute), false);

                if (attributes.Length == 0)
                    return string.Empty;
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        /// <summary>
        /// 获取制造商商标。
        /// </summary>
        public static string AssemblyTradeMark
        {
            get
            {
                object[] attributes = Assembly.LoadFile(Application.ExecutablePath).
                                           GetCustomAttributes(typeof(AssemblyTrademarkAttribute), false);

                if (attributes.Length == 0)
                    return string.Empty;
                return ((AssemblyTrademarkAttribute)attributes[0]).Trademark;
            }
        }

        /// <summary>
        /// 获取当前程序的版权说明。
        /// </summary>
        public static string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.LoadFile(Application.ExecutablePath).
                                           GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);

                if (attributes.Length == 0)
                    return string.Empty;
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        /// <summary>
        /// 获取制造商公司名称。
        /// </summary>
        public static string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.LoadFile(Application.ExecutablePath).
                                           GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);

                if (attributes.Length == 0)
                    return string.Empty;
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
    }
}
