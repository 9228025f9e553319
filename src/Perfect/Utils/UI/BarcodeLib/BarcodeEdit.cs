namespace Perfect.Utils.UI.BarcodeLib
{
    /// <summary>
    /// Checks on the text of a barcode.
    /// </summary>
    static class BarcodeEdit
    {
        /// <summary>
        /// True when the text is not empty and every character is a decimal digit 0 to 9.
        /// </summary>
        public static bool IsDigits(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            foreach (char c in text)
            {
                if (c < '0' || c > '9')
                    return false;
            }
            return true;
        }
    }
}
