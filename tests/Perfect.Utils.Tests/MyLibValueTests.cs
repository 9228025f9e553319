/*
 * Checks MyLib's value helpers: amount formatting and parsing, number, date, birthday and email
 * checks, name splitting and small string edits. Many cases feed edge input such as overflow,
 * null, impossible days or indexes past the end, and pin the quiet result returned instead of an
 * exception.
 */
using System;
using System.Globalization;
using System.Threading;
using Perfect.Utils.Lib;
using Xunit;

namespace Perfect.Utils.Tests
{
    // Amounts, checks, names and string helpers of MyLib. Numbers are read in the invariant
    // culture; AddCurrency writes with its own de-DE separators.
    public class MyLibValueTests
    {
        public MyLibValueTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void AmountsGetDotGroupsAndLoseThemAgain()
        {
            string shown = MyLib.AddCurrency("1234567");
            Assert.Equal("1.234.567", shown);
            Assert.Equal(1234567, MyLib.ToDouble(shown));
            Assert.Equal(1234567, MyLib.ToInt(shown));
        }

        [Fact]
        public void AmountRules()
        {
            // 1234.6 rounds to 1235 before grouping; text that does not parse, or overflows a
            // double as "1e400" does, gives an empty string.
            Assert.Equal("1.235", MyLib.AddCurrency(1234.6));
            Assert.Equal("", MyLib.AddCurrency("12a"));
            Assert.Equal("", MyLib.AddCurrency("1e400"));
            // RemoveCurrency strips only the dot groups and keeps the comma; FormatCurrency treats
            // the dot of "12.34567" as a separator and regroups all seven digits.
            Assert.Equal("1234,5", MyLib.RemoveCurrency("1.234,5"));
            Assert.Equal("1.234.567", MyLib.FormatCurrency("12.34567"));
        }

        [Fact]
        public void NumberChecks()
        {
            Assert.True(MyLib.IsString("1,234.5"));
            Assert.False(MyLib.IsString("abc"));
            Assert.False(MyLib.IsString(""));
            Assert.True(MyLib.IsNumeric(" -12.5 "));
            Assert.False(MyLib.IsNumeric("12a"));
            Assert.False(MyLib.IsNumeric(null));
        }

        [Fact]
        public void DatesFollowTheDaysOfEachMonth()
        {
            // Days are checked against each month's length, and 29 February passes only in a leap
            // year: 2024 divides by 4, 2023 does not. The parts are day, month, year, so
            // "1/13/2023" fails on month 13.
            Assert.True(MyLib.IsDate("30/04/2023"));
            Assert.False(MyLib.IsDate("31/04/2023"));
            Assert.True(MyLib.IsDate("31/08/2023"));
            Assert.False(MyLib.IsDate("31/09/2023"));
            Assert.True(MyLib.IsDate("29/02/2024"));
            Assert.False(MyLib.IsDate("29/02/2023"));
            Assert.False(MyLib.IsDate("1/13/2023"));
            Assert.False(MyLib.IsDate("a/1/2023"));
            Assert.False(MyLib.IsDate("/1/2023"));
            Assert.False(MyLib.IsDate("1/2023"));
        }

        [Fact]
        public void BirthdaysMayBeMonthYearOrFullDates()
        {
            // Two parts are read as month and year, and a single part as a year; four parts are
            // refused.
            Assert.True(MyLib.IsBirthDay("5/1990"));
            Assert.False(MyLib.IsBirthDay("13/1990"));
            Assert.True(MyLib.IsBirthDay("29/02/1992"));
            Assert.False(MyLib.IsBirthDay("30/02/1992"));
            Assert.False(MyLib.IsBirthDay("31/06/1992"));
            Assert.True(MyLib.IsBirthDay("1990"));
            Assert.False(MyLib.IsBirthDay("1/2/3/4"));
        }

        [Fact]
        public void ToDateReadsDayMonthYear()
        {
            Assert.Equal(new DateTime(2024, 3, 5), MyLib.ToDate("05/03/2024"));
            // Invalid dates and null do not throw but return the current time, so each result must
            // fall between the clock read here and the one after the call.
            DateTime before = DateTime.Now;
            Assert.InRange(MyLib.ToDate("31/04/2024"), before, DateTime.Now);
            Assert.InRange(MyLib.ToDate("00/00/0000"), before, DateTime.Now);
            Assert.InRange(MyLib.ToDate(null), before, DateTime.Now);
        }

        [Fact]
        public void EmailAddresses()
        {
            Assert.True(MyLib.IsValidEmailAddress("an.nguyen_1@mail.com.vn"));
            // The refused cases cover a second @, an empty local part, doubled dots, a hyphen in
            // the local part, a one-letter top-level part and null.
            Assert.False(MyLib.IsValidEmailAddress("an@b@mail.com"));
            Assert.False(MyLib.IsValidEmailAddress("@mail.com"));
            Assert.False(MyLib.IsValidEmailAddress("an..b@mail.com"));
            Assert.False(MyLib.IsValidEmailAddress("an-b@mail.com"));
            Assert.False(MyLib.IsValidEmailAddress("an@mail.c"));
            Assert.False(MyLib.IsValidEmailAddress(null));
        }

        [Fact]
        public void NamesSplitAtTheLastSpace()
        {
            // The split is at the last space, and the last name keeps that space; one word gives
            // empty strings for both. GetFirstWord joins first letters and skips leading and
            // repeated spaces.
            Assert.Equal("Nguyen Van", MyLib.Get_FirstName("Nguyen Van An"));
            Assert.Equal(" An", MyLib.Get_LastName("Nguyen Van An"));
            Assert.Equal("", MyLib.Get_FirstName("An"));
            Assert.Equal("", MyLib.Get_LastName("An"));
            Assert.Equal("NVA", MyLib.GetFirstWord(" Nguyen  Van An"));
            Assert.Equal("", MyLib.GetFirstWord("  "));
        }

        [Fact]
        public void StringEdits()
        {
            Assert.Equal("hELLO wORLD 1", MyLib.ToToggleCase("Hello World 1"));
            // With the flag set, positions count from the end, so inserting at 2 goes before "ef".
            // Index 9 is past the length and lands at the end going forward or at the start going
            // backward.
            Assert.Equal("abXcdef", MyLib.Insert("abcdef", "X", 2, false));
            Assert.Equal("abcdXef", MyLib.Insert("abcdef", "X", 2, true));
            Assert.Equal("abcdefX", MyLib.Insert("abcdef", "X", 9, false));
            Assert.Equal("Xabcdef", MyLib.Insert("abcdef", "X", 9, true));
            // Remove(1, 2) drops "bc", or "de" when counting from the end; a length past the end
            // removes everything.
            Assert.Equal("adef", MyLib.Remove("abcdef", 1, 2, false));
            Assert.Equal("abcf", MyLib.Remove("abcdef", 1, 2, true));
            Assert.Equal("", MyLib.Remove("abcdef", 0, 9, false));
            // The flag makes the match case-sensitive; with false the capital A is replaced too.
            Assert.Equal("x-b-A", MyLib.Replace("a-b-A", "a", "x", true));
            Assert.Equal("x-b-x", MyLib.Replace("a-b-A", "a", "x", false));
        }
    }
}
