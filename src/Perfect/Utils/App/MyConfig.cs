/*
 * Reads, writes and removes elements of an XML settings file, by default the executable's .config
 * file, each addressed by an XPath key. Every public call loads a fresh XmlDocument from disk and
 * finds the parent node named by the key's text before its last '/'. It then works on the child
 * that the whole key selects. For changes, it writes the entire document back through SaveConfig.
 * The parent found is kept in a field that each call overwrites before using it.
 */
using System;
using System.Xml;
using System.Configuration;
using System.Windows.Forms;

namespace Perfect.Utils.App
{
    public class MyConfig : AppSettingsReader
    {
        #region 变量和属性

        /// <summary>
        /// 代表结点资源的私有变量
        /// </summary>
        private XmlNode m_xmlNode;

        /// <summary>
        /// 代表配置文件名称的私有变量
        /// </summary>
        private string m_configFile;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数（默认构造）
        /// </summary>
        public MyConfig()
        {
            m_configFile = Application.ExecutablePath + ".config";
        }

        #endregion

        /// <summary>
        /// 设置或获取给定的xml配置文件名(包括路径). 该属性只接受相对路径
        /// </summary>
        public string ConfigFile
        {
            get { return m_configFile; }
            // The assigned value is always joined to the startup folder with a backslash, so the
            // getter returns that full path, not the text that was assigned.
            set { m_configFile = Application.StartupPath + "\\" + value; }
        }

        #region 读取配置文件的相关方法

        /// <summary>
        /// 通过指定的键在Xml配置文件中进行搜索，并返回该键的值。
        /// </summary>
        /// <param name="key">指定的键</param>
        /// <returns>指定键的值(如未找到,则返回空字符串)</returns>
        public string GetValue(string key)
        {
            return Convert.ToString(GetValue(key, typeof(string)));
        }

        /// <summary>
        /// 通过指定的键在Xml配置文件中进行搜索，并返回该键的值。
        /// </summary>
        /// <param name="key">指定的键</param>
        /// <param name="sType">键值所成的类型(sType.FullName)</param>
        /// <returns>指定键的值(如未找到,则返回空字符串)</returns>
        public object GetValue(string key, Type sType)
        {
            XmlDocument Doc = new XmlDocument();
            object rtnString = string.Empty;

            // Loading and the parent-path split run outside the try. A missing file, or a key with
            // no '/', therefore throws to the caller instead of giving an empty result.
            LoadConfig(Doc);

            string sPth = key.Substring(0, key.LastIndexOf("/"));

            try
            {
                //寻找指定结点资源
                this.m_xmlNode = Doc.SelectSingleNode(sPth);

                //若找到该结点资源,则将结点资源的属性值赋给变量 rtnString
                if (this.m_xmlNode != null)
                {
                    XmlElement el = (XmlElement) this.m_xmlNode.SelectSingleNode(key);

                    if (el != null)
                        rtnString = el.GetAttribute("value");
                }

                //若 sType 与 sString 的类型相同,或 sType 为Object类型,则返回该指定为sTypeName类型的值
                if (sType == typeof(System.String))
                    return Convert.ToString(rtnString);

                // Only the exact texts true and True give true. Any other text, including TRUE or
                // a missing key, gives false.
                if (sType == typeof(System.Boolean))
                {
                    if (rtnString.Equals("true") || rtnString.Equals("True"))
                        return Convert.ToBoolean(rtnString);
                    return false;
                }
                
                // For a missing key, the empty text makes these conversions throw, and the catch
                // then returns string.Empty instead of a value of the requested type. Present
                // values are parsed with the current culture.
                if (sType == typeof(System.Int32))
                    return Convert.ToInt32(rtnString);

                if (sType == typeof(System.Double))
                    return Convert.ToDouble(rtnString);

                if (sType == typeof(System.DateTime))
                    return Convert.ToDateTime(rtnString);

                return Convert.ToString(rtnString);
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion

        #region 写配置文件的相关方法

        /// <summary>
        /// 在Xml配置文件中写入指定键的值
        /// </summary>
        /// <param name="key">指定的键</param>
        /// <param name="val">键所要写入的值</param>
        /// <returns>成功则返回true，失败则返回false</returns>
        public bool SetValue(string key, string val)
        {
            string sTempPath;
            XmlElement xmlEl;
            XmlDocument Doc = new XmlDocument();

            LoadConfig(Doc);

            try
            {
                sTempPath = key.Substring(0, key.LastIndexOf("/"));
                this.m_xmlNode = Doc.SelectSingleNode(sTempPath);

                // Without the parent nothing is created; only a missing last step under an
                // existing parent is added.
                if (this.m_xmlNode == null)
                    return false;

                xmlEl = (XmlElement) this.m_xmlNode.SelectSingleNode(key);

                //如果该指定名的结点资源不存在,则创建该结点并赋值
                if (xmlEl != null)
                {
                    xmlEl.SetAttribute("value", val);
                }
                else
                {
                    // Builds the new element from the key's last step. The text starting two
                    // characters after the last '/', up to the first '=' and trimmed, becomes the
                    // element name. The text between the next two double quotes becomes its name
                    // attribute. A last step lacking '=' or two quotes throws here, and the catch
                    // returns false.
                    sTempPath = key.Substring(key.LastIndexOf("/") + 2);
                    xmlEl = Doc.CreateElement(sTempPath.Substring(0, sTempPath.IndexOf("="))
                                                  .Trim());
                    sTempPath = sTempPath.Substring(sTempPath.IndexOf("\"") + 1);
                    xmlEl.SetAttribute("name", sTempPath.Substring(0, sTempPath.IndexOf("\"")));
                    xmlEl.SetAttribute("value", val);
                    this.m_xmlNode.AppendChild(xmlEl);
                }

                // True only when the file was written.
                return SaveConfig(Doc, m_configFile);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 保存Xml配置文件(永久性)
        /// </summary>
        /// <param name="mDoc">Xml对象</param>
        /// <param name="sFile">要存储的文件路径</param>
        private bool SaveConfig(XmlDocument mDoc, string sFile)
        {
            if (m_configFile.Equals(""))
                return false;

            try
            {
                // A null encoding makes the writer use UTF-8. The whole file is replaced and
                // re-indented, so its earlier layout and spacing are not kept.
                XmlTextWriter w = new XmlTextWriter(sFile, null);
                w.Formatting = Formatting.Indented;
                mDoc.WriteTo(w);
                w.Flush();
                w.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region 从配置文件中删除键的相关方法

        /// <summary>
        /// 删除class等需要特别注意
        /// </summary>
        public bool removeElement(string key)
        {
            XmlDocument Doc = new XmlDocument();
            LoadConfig(Doc);

            try
            {
                // The key is split the same way as in the other methods. Any failure, including a
                // key that selects no child, is printed to the console and gives false.
                string sTmePath = key.Substring(0, key.LastIndexOf("/"));
                this.m_xmlNode = Doc.SelectSingleNode(sTmePath);

                if (this.m_xmlNode == null)
                    return false;

                XmlNode n = this.m_xmlNode.SelectSingleNode(key);
                this.m_xmlNode.RemoveChild(n);

                return SaveConfig(Doc, m_configFile);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        #endregion 

        #region 功能性方法

        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <param name="mDoc">Xml对象</param>
        private void LoadConfig(XmlDocument mDoc)
        {
            // Clearing the resolver stops loading from fetching external resources such as a
            // referenced DTD.
            mDoc.XmlResolver = null;
            mDoc.Load(m_configFile);
        }

        #endregion
    }
}
