/*
 * Checks MyLib's spelling of amounts in Vietnamese and English words and its accent, initials and
 * title-case helpers, comparing exact strings with any doubled spaces. xUnit builds a new instance
 * for each test, so the constructor fixes the thread culture before every case.
 */
using System.Globalization;
using System.Threading;
using Perfect.Utils.Lib;
using Xunit;

namespace Perfect.Utils.Tests
{
    // Words and text helpers of MyLib. Amounts are read in the invariant culture, whose group and
    // decimal separators MyLib.ToText splits on.
    public class MyLibTextTests
    {
        public MyLibTextTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Whole amounts end in VND; "1000.00" shows that a zero fraction adds nothing, while
        /// "12.05" spells its fraction after the currency word.
        /// </summary>
        [Theory]
        [InlineData("1234", "Một nghìn Hai trăm Ba mươi Bốn VND")]
        [InlineData("15", "Mười Lăm VND")]
        [InlineData("21", "Hai mươi Mốt VND")]
        [InlineData("5", "Năm VND")]
        [InlineData("105", "Một trăm  lẻ Năm VND")]
        [InlineData("1000000", "Một triệu VND")]
        [InlineData("1000000005", "Một tỷ không trăm  lẻ Năm VND")]
        [InlineData("2000000000000", "Hai nghìn tỷ VND")]
        [InlineData("0", "Không VND")]
        [InlineData("1000.00", "Một nghìn VND")]
        [InlineData("12.05", "Mười Hai VND lẻ Năm")]
        public void ToTextSpellsVndInVietnamese(string amount, string words)
        {
            Assert.Equal(words, MyLib.ToText(amount));
        }

        /// <summary>
        /// The English form ends whole amounts in "zero" and spells the .5 of "12.5" as fifty cent.
        /// </summary>
        [Theory]
        [InlineData("1234", "One thousand two Hundred thirty four  zero")]
        [InlineData("5", "Five  zero")]
        [InlineData("12.5", "Twelve  and fifty cent ")]
        public void ToTextSpellsUsdInEnglish(string amount, string words)
        {
            Assert.Equal(words, MyLib.ToText(amount, EnumCurrency.USD));
        }

        /// <summary>
        /// Num2VnStr takes digit text and ChangeNum2VnStr takes a double; both zero-whole cases
        /// still spell the whole part.
        /// </summary>
        [Fact]
        public void Num2VnStrSpellsDigitsWithPlaceWords()
        {
            Assert.Equal("Một Nghìn", MyLib.Num2VnStr("1000"));
            Assert.Equal("Một Trăm Lẻ Năm", MyLib.Num2VnStr("105"));
            Assert.Equal("Mười Một", MyLib.Num2VnStr("11"));
            Assert.Equal("Hai Chục Mốt", MyLib.Num2VnStr("21"));
            Assert.Equal("Không xu", MyLib.ChangeNum2VnStr(0));
            Assert.Equal("Không và Năm Chục xu", MyLib.ChangeNum2VnStr(0.5));
        }

        [Fact]
        public void ToTextRefusesText()
        {
            Assert.Equal("Không phải là số !", MyLib.ToText("abc"));
        }

        [Fact]
        public void RejectMarksAndSignSoftUsePlainLetters()
        {
            Assert.Equal("Tieng Viet dep ky", MyLib.RejectMarks("Tiếng Việt đẹp kỳ"));
            // Marks are dropped and one capital is kept per word, so four words give four letters.
            Assert.Equal("QLAP", MyLib.SignSoft("quản lý ấn phẩm"));
        }

        [Fact]
        public void ToTitleCaseUpperCasesEachWord()
        {
            // "wORLD" becomes "World", so letters after the first are lowered, not just the first
            // raised.
            Assert.Equal("Hello World Foo", MyLib.ToTitleCase("hello wORLD foo"));
        }
    }
}
