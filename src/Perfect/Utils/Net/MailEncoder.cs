/*
 * Static encoders for mail content that share no state. GetBase64String reads a whole file,
 * Base64-encodes it and cuts the text into chunks of at most 76 characters, each followed by a
 * lookup separator. ConvertToQP writes escaped characters as hex bytes of a chosen charset, treats
 * Environment.NewLine as a hard break, and splits lines that reach 76 characters with a lookup
 * soft-break string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Perfect.Utils.Net
{
    public class MailEncoder
    {
        public MailEncoder() { }
        public static string GetBase64String(string filePath)//以Base64編碼檔案
        {
            string Base64Str = string.Empty;
            // A missing file gives null. An empty file gives an empty string, because the chunk
            // loop never runs.
            if (File.Exists(filePath))
            {
                FileStream fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                byte[] BinaryData = new Byte[fs.Length];
                int iBytesRead = fs.Read(BinaryData, 0, BinaryData.Length);
                Base64Str = Convert.ToBase64String(BinaryData, 0, iBytesRead);
                fs.Close();
                StringBuilder strTemp = new StringBuilder();
                int iCntr = 76;
                // Example: 200 Base64 characters give chunks starting at 0, 76 and 152. At 152,
                // 200 − 228 is negative, so iCntr shrinks to 48. The last chunk also gets a
                // separator.
                for (int i = 0; i < Base64Str.Length; i += iCntr)
                {
                    if (Base64Str.Length - (i + iCntr) < 0)
                        iCntr = Base64Str.Length - i;
                    strTemp.Append(Base64Str.Substring(i, iCntr));
                    strTemp.Append(StringLookup.ma(659888327));
                }
                return strTemp.ToString();
            }
            else
                return null;
        }

        #region ConvertToQP

        public static string ConvertToQP(string s, string charset)
        {
            if (s == null)
                return null;

            // A null charset falls back to a lookup name. An unknown name makes
            // Encoding.GetEncoding throw.
            if (charset == null)
                charset = StringLookup.ma(659888334);

            char[] sn = Environment.NewLine.ToCharArray();
            char[] ss = s.ToCharArray();
            char c;

            StringBuilder ret = new StringBuilder();
            StringBuilder line = new StringBuilder();

            bool bHardLine = false;
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding(charset);

            for (int i = 0; i < s.Length; i++)
            {
                c = ss[i];
                // A newline counts only when the whole Environment.NewLine sequence matches. Its
                // characters are consumed rather than copied, and bHardLine flushes the line
                // below. A non-empty line implies i ≥ 1, so ss[i - 1] is in range. A trailing
                // space or tab before the newline is swapped for a lookup string.
                if (c == sn[0] && i <= s.Length - sn.Length)
                {
                    if (s.Substring(i, sn.Length) == Environment.NewLine)
                    {
                        if (line.Length > 0)
                        {
                            if (ss[i - 1] == 32)
                            {
                                line.Remove(line.Length - 1, 1);
                                line.Append(StringLookup.ma(659888317));
                            }
                            else if (ss[i - 1] == 9)
                            {
                                line.Remove(line.Length - 1, 1);
                                line.Append(StringLookup.ma(659888291));
                            }
                        }
                        bHardLine = true;
                        i = i + sn.Length - 1;
                    }
                    else
                    {
                        // A lone first newline character becomes a lookup prefix plus its byte in
                        // uppercase hex with no padding; for example, 13 gives D.
                        line.Append(StringLookup.ma(659888297) + Convert.ToString((byte)c, 16).ToUpper());
                    }
                }
                else
                {
                    // Characters above 126, control characters other than tab, and '=' are written
                    // as hex of their bytes in the given charset; a surrogate pair is encoded whole.
                    if (c > 126 || (c < 32 && c != 9) || c == 61)
                    {
                        // A surrogate pair is encoded as one code point, and i skips its low half.
                        // Bytes below 16 and bytes of 16 and up get different lookup prefixes,
                        // both without zero padding.
                        byte[] bar = new byte[10];
                        int nChars = char.IsSurrogatePair(s, i) ? 2 : 1;
                        int nBytes = enc.GetBytes(s, i, nChars, bar, 0);
                        i = i + nChars - 1;

                        for (int j = 0; j < nBytes; j++)
                        {
                            if (bar[j] < 16)
                                line.Append(StringLookup.ma(659888297) + Convert.ToString(bar[j], 16).ToUpper());
                            else
                                line.Append(StringLookup.ma(659888272) + Convert.ToString(bar[j], 16).ToUpper());
                        }
                    }
                    else
                    {
                        line.Append(c);
                    }
                }

                // The cut goes at the last occurrence of the prefix used for bytes of 16 and up.
                // If that prefix is absent or sits before index 70, the cut falls at 74. Example:
                // a 76-character line with no escapes emits 74 characters plus the soft-break
                // string and carries 2 over. At most one split happens per input character.
                if (line.Length >= 76)
                {
                    string tline = line.ToString();
                    int fWS = tline.LastIndexOf(StringLookup.ma(659888272));
                    if (fWS < 70)
                        fWS = 74;

                    ret.Append(tline.Substring(0, fWS) + StringLookup.ma(659888280));
                    line = new StringBuilder(tline.Substring(fWS));
                }

                if (bHardLine)
                {
                    ret.Append(line.ToString() + StringLookup.ma(659888327));
                    line = new StringBuilder();
                    bHardLine = false;
                }
            }

            ret.Append(line.ToString());

            return ret.ToString();
        }

        #endregion//ConvertToQP
    }
}
