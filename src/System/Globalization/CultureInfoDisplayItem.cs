namespace System.Globalization
{
    /// <summary>
    /// 多国语言CombobBox的选项结构体
    /// </summary>
    public class CultureInfoDisplayItem
    {
        /// <summary>
        /// 显示的名称
        /// </summary>
        public string DisplayName;

        /// <summary>
        /// 国际化代码
        /// </summary>
        public readonly CultureInfo CultureInfo;

        /// <summary>
        /// 多国语言CombobBox的选项结构体的构造函数
        /// </summary>
        /// <param name="displayName">显示的名称</param>
        /// <param name="cultureInfo">国际化代码</param>
        public CultureInfoDisplayItem(string displayName, CultureInfo cultureInfo)
        {
            DisplayName = displayName;
            CultureInfo = cultureInfo;
        }

        /// <summary>
        /// 重新显示名称
        /// </summary>
        /// <returns>返回当前名称</returns>
        public override string ToString()
        {
            // Windows Forms list controls show ToString() when no DisplayMember is set, so this is
            // the text the user sees for each language.
            return DisplayName;
        }
    }
}
