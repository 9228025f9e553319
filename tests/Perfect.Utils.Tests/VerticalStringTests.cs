/*
 * Checks that VerticalString draws characters in a column starting at the given point, and that it
 * measures that column by a fixed rule. The drawing test renders on a white bitmap and takes the
 * bounding box of the dark pixels.
 */
using System.Drawing;
using Perfect.Utils.UI.RoundButton.Utils.Text;
using Xunit;

namespace Perfect.Utils.Tests
{
    public class VerticalStringTests
    {
        readonly Font font = new Font(FontFamily.GenericSansSerif, 12);

        [Fact]
        public void DrawPutsTheCharactersInAColumnBelowThePoint()
        {
            VerticalString text = new VerticalString();
            using (Bitmap bitmap = new Bitmap(100, 200))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    text.Draw(g, "HIH", font, Brushes.Black, 20, 30);
                }
                // Rows are scanned top down, so top is the first dark row and bottom the last; a
                // red value under 128 counts as ink.
                int top = int.MaxValue, bottom = -1, left = int.MaxValue, right = -1;
                for (int y = 0; y < bitmap.Height; y++)
                    for (int x = 0; x < bitmap.Width; x++)
                        if (bitmap.GetPixel(x, y).R < 128)
                        {
                            top = System.Math.Min(top, y);
                            bottom = y;
                            left = System.Math.Min(left, x);
                            right = System.Math.Max(right, x);
                        }

                // The ink must start within one line of (20, 30), stay within one and a half font
                // sizes of width, and reach down past two character steps.
                Assert.InRange(top, 30, 30 + font.Height);
                Assert.InRange(left, 20, 20 + (int)(font.Size * 1.5));
                Assert.InRange(right, left, 20 + (int)(font.Size * 1.5));
                Assert.InRange(bottom, top + text.Length("HI", font), 30 + text.Length("HIH", font) + font.Height);
            }
        }

        [Fact]
        public void LengthGrowsWithSpreadAndRoomForDescendersAndTallCharacters()
        {
            VerticalString text = new VerticalString();
            // For font height h, each character takes (int)(h*0.75) by default, and a g or ! adds
            // (int)(h*0.2). At TextSpread 1, "g!" takes 2h, and at 1.5 each character takes
            // (int)(h*1.5).
            int step = (int)(font.Height * 0.75), room = (int)(font.Height * 0.2);
            Assert.Equal(2 * step, text.Length("ab", font));
            Assert.Equal(2 * step + 2 * room, text.Length("g!", font));

            text.TextSpread = 1;
            Assert.Equal(2 * font.Height, text.Length("g!", font));
            text.TextSpread = 1.5;
            Assert.Equal(2 * (int)(font.Height * 1.5), text.Length("ab", font));
        }
    }
}
