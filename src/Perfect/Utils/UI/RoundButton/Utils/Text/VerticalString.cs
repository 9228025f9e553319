/*
 * Draws a string as a vertical column, one character per row, starting from a top-left point. The
 * two rectangle overloads of Draw work out that point and pass it to the coordinate overload,
 * which does all the drawing. Length adds up the same per-character steps, so the alignment
 * overload can center or bottom-align the column before drawing. CharacterOffset adds extra gaps
 * around descenders and some punctuation, but only while TextSpread is below 1.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Perfect.Utils.UI.RoundButton.Utils.Text {

    public partial class VerticalString {

        /// <summary>
        /// Gap between rows as a fraction of font height; the constructor sets it to 0.75.
        /// </summary>
        private Double textSpread;

        [Description("VerticalString Constructor")]
        public VerticalString() {
            textSpread = 0.75;
        }

        public Double TextSpread {
            get { return textSpread; }
            set { textSpread = value; }
        }

        /// <summary>
        /// Draw Method 1 - draw string in top left of rectangle.Calls Method 3
        /// </summary>
        [Description("Draw Method 1 - draw string in top left of rectangle." +
        "Calls Method 3")]
        public void Draw(Graphics g, string text, Font font, Brush brush,
        Rectangle stringRect) {
            Draw(g, text, font, brush, stringRect.X, stringRect.Y);
        }

        /// <summary>
        /// Draw Method 2 - draw string in rectangle according to Alignment and LineAlignmentCalls Method 3
        /// </summary>
        [Description("Draw Method 2 - draw string in rectangle according to " +
        "Alignment and LineAlignment" +
        "Calls Method 3")]
        public void Draw(Graphics g, string text, Font font, Brush brush,
        Rectangle stringRect, StringFormat stringStrFmt) {

            int px, py;
            double len;

            switch (stringStrFmt.Alignment) {
                case StringAlignment.Center:
                    // Font size stands in for the column width. For example, width 100 and size 12
                    // gives 50 - 6 - 2 = 42.
                    px = (stringRect.Width / 2) - ((int)(font.Size / 2)) - 2;
                    break;
                case StringAlignment.Far:
                    px = (stringRect.Width - ((int)font.Size)) - 2;
                    break;
                default:
                    px = 0;
                    break;
            }
            // Only the vertical cases use this. It must give the same total as the steps in the
            // coordinate overload, or centering will be off.
            len = Length(text, font);
            switch (stringStrFmt.LineAlignment) {
                case StringAlignment.Center:
                    // For example, height 200 and length 90 gives py = 55. If the text is longer
                    // than the rectangle, py is negative and the column starts above the top.
                    py = (stringRect.Height / 2) - (int)(len / 2);
                    break;
                case StringAlignment.Far:
                    py = stringRect.Height - (int)len - 2;
                    break;
                default:
                    py = 0;
                    break;
            }
            Draw(g, text, font, brush, stringRect.X + px, stringRect.Y + py);

        }

        /// <summary>
        /// Draw Method 3 - draw string at coordinates x, y
        /// </summary>
        [Description("Draw Method 3 - draw string at coordinates x, y")]
        public void Draw(Graphics g, string text, Font font, Brush brush,
        int x, int y) {

            char[] sc = text.ToCharArray();
            StringFormat sStrFmt = new StringFormat();
            sStrFmt.Alignment = StringAlignment.Center;
            // Each glyph is centered across a column 1.5 font sizes wide.
            Rectangle sRect = new Rectangle(x, y,
                (int)(font.Size * 1.5), font.Height);
            for (int i = 0; i < text.Length; i++) {
                // The steps run in this order: the before gap, the glyph, the spread step, then
                // the after gap. So a descender is pushed down before it is drawn, and tall
                // punctuation adds space below itself.
                sRect.Offset(0, CharacterOffset(OffsetKind.Before, sc[i], font));
                g.DrawString(sc[i].ToString(), font, brush, sRect, sStrFmt);
                sRect.Offset(0, (int)(font.Height * textSpread));
                sRect.Offset(0, CharacterOffset(OffsetKind.After, sc[i], font));
            }
            sStrFmt.Dispose();

        }

        /// <summary>
        /// Length Method - returns vertical length of string
        /// </summary>
        /// <returns>Int</returns>
        [Description("Length Method - returns vertical length of string")]
        public int Length(string text, Font font) {
            Int32 y;
            char[] sc = text.ToCharArray();
            y = 0;
            for (int i = 0; i < text.Length; i++) {
                // Using Both here counts each character's before and after gaps together, so the
                // total matches the distance the coordinate overload moves.
                y += (int)(font.Height * textSpread);
                y += CharacterOffset(OffsetKind.Both, sc[i], font);
            }
            return y;
        }

        private int CharacterOffset(OffsetKind kind, char character, Font font) {
            // At a spread of 1 or more the rows are already a full font height apart, so no extra
            // gap is added.
            if (textSpread >= 1) {
                return 0;
            }
            const string descenders = "gjpqy";
            const string tallCharacters = "!()[]{}'\"|@$";
            Int32 offset = 0;
            if ((kind == OffsetKind.Before || kind == OffsetKind.Both) && descenders.IndexOf(character) >= 0) {
                // For example, a font height of 20 gives 4 pixels. A character that is in neither
                // list gets 0.
                offset += (int)(font.Height * 0.2);
            }
            if ((kind == OffsetKind.After || kind == OffsetKind.Both) && tallCharacters.IndexOf(character) >= 0) {
                offset += (int)(font.Height * 0.2);
            }
            return offset;
        }

    }

}
