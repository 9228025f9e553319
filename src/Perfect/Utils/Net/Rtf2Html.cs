/*
 * Turns a RichTextBox's formatted text into a markup string by selecting one character at a time
 * and reading the Selection* properties. The first character gets lookup strings around its font
 * family, size and fore and back colours, plus lookup strings for bold, italic or underline. Each
 * later character adds a new such group when colour, family or size differs from the previous
 * character, and toggle strings when a style flips. The prev* fields carry the previous
 * character's formatting between iterations, so concurrent calls on one instance interfere. The
 * call leaves the box's selection on its last character.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Perfect.Utils.Net
{
    public class Rtf2Html
    {
        /// <summary>
        /// These fields hold the formatting of the last character appended. Each new character is
        /// compared against them to decide which strings to emit.
        /// </summary>
        private string prevBColor;//背景色
        private string prevFColor;//文字色
        private bool prevBold = false;
        private bool prevItalic = false;
        private bool prevUnderline = false;
        private string prevFontFamily;//字型
        private Int16 prevFontSize;//文字大小
        private long charIndex;
        private long charCount;
        public string ConvertRtfToHtml(RichTextBox Box)
        {
            string HtmlCode = string.Empty;
            string CurrFontColor = string.Empty;
            string CurrBackColor = string.Empty;
            if (Box.Text.Length == 0)
            {
                // Empty text returns a fixed lookup string before the selection is touched.
                return StringLookup.ma(659908763);
            }
            //Simulate 101% Html Content
            charIndex = 0;
            charCount = Box.Text.Length;
            //setup first Tag<font>
            Box.Select(0, 1);
            HtmlCode = StringLookup.ma(659908727);
            // A colour string is a lookup prefix followed by R, G and B, each formatted with the
            // same lookup format string. The comparisons below ignore case.
            prevFColor = StringLookup.ma(659882205) + Box.SelectionColor.R.ToString(StringLookup.ma(659914254)) + Box.SelectionColor.G.ToString(StringLookup.ma(659914254)) + Box.SelectionColor.B.ToString(StringLookup.ma(659914254));
            prevBColor = StringLookup.ma(659882205) + Box.SelectionBackColor.R.ToString(StringLookup.ma(659914254)) + Box.SelectionBackColor.G.ToString(StringLookup.ma(659914254)) + Box.SelectionBackColor.B.ToString(StringLookup.ma(659914254));
            prevBold = Box.SelectionFont.Bold;
            prevItalic = Box.SelectionFont.Italic;
            prevUnderline = Box.SelectionFont.Underline;
            prevFontFamily = Box.SelectionFont.FontFamily.Name;
            // Convert.ToInt16 rounds the float size to the nearest integer, with halves going to
            // even. So 9.75 and 10.25 both store 10 and count as unchanged.
            prevFontSize = System.Convert.ToInt16(Box.SelectionFont.Size);
            //如果此TEXT為第一個字串時加入字型標籤參數
            HtmlCode = HtmlCode + StringLookup.ma(659908730) + prevFontFamily + StringLookup.ma(659908697) + prevFontSize + StringLookup.ma(659908661) + prevFColor + StringLookup.ma(659908643) + prevBColor + StringLookup.ma(659890566);
            if (prevBold) { HtmlCode += StringLookup.ma(659908632); }
            if (prevItalic) { HtmlCode += StringLookup.ma(659908622); }
            if (prevUnderline) { HtmlCode += StringLookup.ma(659909108); }
            // A line feed (10) and one lookup-matched character are replaced by lookup strings.
            // Any other first character is appended as it is.
            if (Box.Text.Substring(0, 1) == System.Convert.ToChar(10).ToString())
            {
                HtmlCode += StringLookup.ma(659909114);
            }
            else if (Box.Text.Substring(0, 1) == StringLookup.ma(659885980))
            {
                HtmlCode += StringLookup.ma(659909103);
            }
            else
            {
                HtmlCode += Box.Text.Substring(0, 1);
            }
            //one by one ,to simulate 101%
            for (int j = 2; j <= Box.Text.Length; j++)
            {
                // j runs from 2, so j - 1 indexes the second through last character; for a length
                // of 3 it selects indices 1 and 2.
                Box.Select(j - 1, 1);
                // A line feed's replacement has no continue after it, so the formatting checks
                // still run and the raw character is also appended below.
                if (Box.Text.Substring(j - 1, 1) == System.Convert.ToChar(10).ToString())
                {
                    HtmlCode += StringLookup.ma(659909114);
                }
                else if (Box.Text.Substring(j - 1, 1) == StringLookup.ma(659885980))
                {
                    HtmlCode += StringLookup.ma(659909103);
                    // This character skips the formatting checks and the prev* update, so the next
                    // character is compared with the one before it.
                    continue;
                }
                //end<tag>&&start<tag>
                CurrFontColor = StringLookup.ma(659882205) + Box.SelectionColor.R.ToString(StringLookup.ma(659914254)) + Box.SelectionColor.G.ToString(StringLookup.ma(659914254)) + Box.SelectionColor.B.ToString(StringLookup.ma(659914254));
                CurrBackColor = StringLookup.ma(659882205) + Box.SelectionBackColor.R.ToString(StringLookup.ma(659914254)) + Box.SelectionBackColor.G.ToString(StringLookup.ma(659914254)) + Box.SelectionBackColor.B.ToString(StringLookup.ma(659914254));
                if (CurrFontColor.Equals(prevFColor, System.StringComparison.OrdinalIgnoreCase) == false || CurrBackColor.Equals(prevBColor, System.StringComparison.OrdinalIgnoreCase) == false || Box.SelectionFont.FontFamily.Name.Equals(prevFontFamily, System.StringComparison.OrdinalIgnoreCase) == false || System.Convert.ToInt16(Box.SelectionFont.Size) != prevFontSize)
                {
                    // This group writes the unrounded Size, while the first group wrote the
                    // rounded prevFontSize.
                    HtmlCode += StringLookup.ma(659909074) + Box.SelectionFont.FontFamily.Name.ToString() + StringLookup.ma(659908697) + Box.SelectionFont.Size.ToString() + StringLookup.ma(659908661) + CurrFontColor + StringLookup.ma(659908643) + CurrBackColor + StringLookup.ma(659890566);
                }
                // Style strings appear only on a change: the closing lookup string when the flag
                // turns off, and the opening one when it turns on.
                if (Box.SelectionFont.Bold != prevBold)
                {
                    if (!Box.SelectionFont.Bold)
                    {
                        HtmlCode += StringLookup.ma(659909050);
                    }
                    else
                    {
                        HtmlCode += StringLookup.ma(659908632);
                    }
                }
                if (Box.SelectionFont.Italic != prevItalic)
                {
                    if (!Box.SelectionFont.Italic)
                    {
                        HtmlCode += StringLookup.ma(659909039);
                    }
                    else
                    {
                        HtmlCode += StringLookup.ma(659908622);
                    }
                }
                if (Box.SelectionFont.Underline != prevUnderline)
                {
                    if (!Box.SelectionFont.Underline)
                    {
                        HtmlCode += StringLookup.ma(659909012);
                    }
                    else
                    {
                        HtmlCode += StringLookup.ma(659909108);
                    }
                }
                //store
                HtmlCode += Box.Text.Substring(j - 1, 1);
                prevFColor = StringLookup.ma(659882205) + Box.SelectionColor.R.ToString(StringLookup.ma(659914254)) + Box.SelectionColor.G.ToString(StringLookup.ma(659914254)) + Box.SelectionColor.B.ToString(StringLookup.ma(659914254));
                prevBColor = StringLookup.ma(659882205) + Box.SelectionBackColor.R.ToString(StringLookup.ma(659914254)) + Box.SelectionBackColor.G.ToString(StringLookup.ma(659914254)) + Box.SelectionBackColor.B.ToString(StringLookup.ma(659914254));
                prevBold = Box.SelectionFont.Bold;
                prevItalic = Box.SelectionFont.Italic;
                prevUnderline = Box.SelectionFont.Underline;
                prevFontFamily = Box.SelectionFont.FontFamily.Name;
                prevFontSize = System.Convert.ToInt16(Box.SelectionFont.Size);
            }
            //最後將文字內容加入判別式進入Html Tag <Tag */>
            HtmlCode += StringLookup.ma(659909017);
            return HtmlCode;
        }
    }
}
