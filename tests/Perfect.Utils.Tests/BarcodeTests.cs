/*
 * A valid 13-digit code must encode to the expected module string, while a wrong check digit, a
 * four-digit code or a code with a letter must make Encode throw.
 */
using System;
using Xunit;

namespace Perfect.Utils.Tests
{
    public class BarcodeTests
    {
        [Fact]
        public void PrefixedBarcodeGivesTheEan13Modules()
        {
            // 4 picks the parity LGLLGG for 9 0 1 2 3 4; 5 6 7 8 9 4 take the R set.
            string expected = "101"
                + "0001011" + "0100111" + "0011001" + "0010011" + "0100001" + "0011101"
                + "01010"
                + "1001110" + "1010000" + "1000100" + "1001000" + "1110100" + "1011100"
                + "101";
            Assert.Equal(expected, new PrefixedBarcode("4901234567894").Encode());
        }

        [Fact]
        public void PrefixedBarcodeRefusesAWrongCheckDigit()
        {
            // Only the last digit differs from the valid code above, so the throw can come from
            // the check digit alone.
            Assert.ThrowsAny<Exception>(() => new PrefixedBarcode("4901234567895").Encode());
        }

        [Fact]
        public void Ean5BarcodeRefusesAShortOrLetteredCode()
        {
            Assert.ThrowsAny<Exception>(() => new Ean5Barcode("1234").Encode());
            Assert.ThrowsAny<Exception>(() => new Ean5Barcode("12a45").Encode());
        }
    }
}
