#region

using System;

#endregion

namespace Perfect.Utils.UI.BarcodeLib
{
    /// <summary>
    /// EAN-13 encoding, shared by the codes that are EAN-13 numbers.
    /// </summary>
    sealed class BarcodeEncoder : BarcodeBase, IBarcodeEncoder
    {
        /// <summary>
        /// The L set; the R set is its complement and the G set the R pattern reversed.
        /// </summary>
        private static readonly string[] lEncoding = new string[] {"0001101", "0011001", "0010011", "0111101", "0100011",
                                                                    "0110001", "0101111", "0111011", "0110111", "0001011"};

        /// <summary>
        /// The first digit picks which of the six left digits use the G set.
        /// </summary>
        private static readonly string[] parityPattern = new string[] {"LLLLLL", "LLGLGG", "LLGGLG", "LLGGGL", "LGLLGG",
                                                                       "LGGLLG", "LGGGLL", "LGLGLG", "LGLGGL", "LGGLGL"};

        /// <summary>
        /// EAN-13 encoding.
        /// </summary>
        /// <param name="sourceString">12 digits, or 13 with the check digit.</param>
        public BarcodeEncoder(string sourceString)
        {
            this.sourceString = sourceString;
        }

        /// <summary>
        /// Appends the check digit to 12 digits and checks it on 13; any other length, a
        /// non-digit or a wrong check digit throws. Returns the 95 modules.
        /// </summary>
        private string EncodeEan13()
        {
            if (sourceString == null || (sourceString.Length != 12 && sourceString.Length != 13))
            {
                throw new Exception("EAN-13 takes 12 or 13 digits.");
            }
            if (BarcodeEdit.IsDigits(sourceString) == false)
            {
                throw new Exception("EAN-13 takes digits only.");
            }
            // Digits at even indexes are weighted 1 and those at odd indexes 3.
            int total = 0;
            for (int index = 0; index < 12; index++)
            {
                total += (sourceString[index] - '0') * (index % 2 == 0 ? 1 : 3);
            }
            char checkDigit = (char)('0' + (10 - total % 10) % 10);
            string digits = sourceString.Substring(0, 12) + checkDigit;
            if (sourceString.Length == 13 && sourceString[12] != checkDigit)
            {
                throw new Exception("EAN-13 check digit is wrong.");
            }
            string parity = parityPattern[digits[0] - '0'];
            string barCode = "101";
            for (int i = 1; i <= 6; i++)
            {
                string code = lEncoding[digits[i] - '0'];
                barCode += parity[i - 1] == 'G' ? Reverse(Complement(code)) : code;
            }
            barCode += "01010";
            for (int i = 7; i <= 12; i++)
            {
                barCode += Complement(lEncoding[digits[i] - '0']);
            }
            return barCode + "101";
        }

        private static string Complement(string code)
        {
            return code.Replace('0', 'x').Replace('1', '0').Replace('x', '1');
        }

        private static string Reverse(string code)
        {
            char[] chars = code.ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }

        public string Encode()
        {
            return EncodeEan13();
        }
    }
}
