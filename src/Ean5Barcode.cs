/*
 * Encodes exactly five digits as a pattern string. A weighted digit sum modulo 10 selects an entry
 * of numberEncoding. That entry's 'a' and 'b' characters decide, position by position, whether
 * each digit's pattern comes from d1Encoding or d2Encoding. A fixed string is placed before the
 * first position and a different one between later positions.
 */
#region

using System;
using Perfect.Utils.UI.BarcodeLib;

#endregion

/// <summary>
/// EAN-5 add-on code encoding.
/// </summary>
sealed class Ean5Barcode : BarcodeBase, IBarcodeEncoder
{
    /// <summary>
    /// EAN-5 add-on code encoding.
    /// </summary>
    /// <param name="sourceString">Encode string.</param>
    public Ean5Barcode(string sourceString)
    {
        // Stored unchecked; the length and digit checks run on every Encode call.
        this.sourceString = sourceString;
    }

    /// <summary>
    /// Ten patterns indexed by a digit 0 to 9, used where the selector character is 'a'.
    /// </summary>
    private string[] d1Encoding = new string[] {StringLookup.ma(659888270), StringLookup.ma(659888240), StringLookup.ma(659888226),
                                                                           StringLookup.ma(659888212), StringLookup.ma(659888198), StringLookup.ma(659888200),
                                                                           StringLookup.ma(659888186), StringLookup.ma(659888172), StringLookup.ma(659888158),
                                                                           StringLookup.ma(659888128)};

    /// <summary>
    /// Ten patterns with the same digit indexing, used where the selector character is 'b'.
    /// </summary>
    private string[] d2Encoding = new string[] {StringLookup.ma(659888626), StringLookup.ma(659888612), StringLookup.ma(659888598),
                                                                           StringLookup.ma(659888600), StringLookup.ma(659888586), StringLookup.ma(659888572),
                                                                           StringLookup.ma(659888558), StringLookup.ma(659888528), StringLookup.ma(659888514),
                                                                           StringLookup.ma(659888500)};

    /// <summary>
    /// Ten selector strings indexed by the check value 0 to 9; the i-th character governs the i-th
    /// digit of sourceString.
    /// </summary>
    private string[] numberEncoding = new string[] {StringLookup.ma(659884500), StringLookup.ma(659884504), StringLookup.ma(659884492),
                                                                           StringLookup.ma(659884464), StringLookup.ma(659884452), StringLookup.ma(659884456),
                                                                           StringLookup.ma(659884444), StringLookup.ma(659884416), StringLookup.ma(659884404),
                                                                           StringLookup.ma(659884408)};

    /// <summary>
    /// Requires exactly five characters that pass BarcodeEdit.IsDigits. Either failure throws before
    /// any table lookup.
    /// </summary>
    private string EncodeDisFive()
    {
        if (sourceString.Length != 5)
        {
            throw new Exception(StringLookup.ma(659884396));
        }
        if (BarcodeEdit.IsDigits(sourceString) == false)
        {
            throw new Exception(StringLookup.ma(659884333));
        }
        int nineWeightedSum = 0;
        int threeWeightedSum = 0;
        // Positions 0, 2 and 4 are weighted by 3.
        for (int index = 0; index <= 4; index += 2)
        {
            threeWeightedSum += Int32.Parse(sourceString.Substring(index, 1)) * 3;
        }
        // Positions 1 and 3 are weighted by 9. Example "12345": 3·(1+3+5) = 27 and 9·(2+4) = 54, a
        // total of 81, so modNumber is 1.
        for (int index = 1; index < 4; index += 2)
        {
            nineWeightedSum += Int32.Parse(sourceString.Substring(index, 1)) * 9;
        }
        int totalNumber = nineWeightedSum + threeWeightedSum;
        int modNumber = totalNumber % 10;
        string barCode = numberEncoding[modNumber];
        string codeBarCode = string.Empty;
        int i = 0;
        // i is the position in both the selector string and sourceString.
        foreach (char chr in barCode)
        {
            // The first position gets one fixed string and every later position another, so the
            // second kind appears only between digits.
            if (i == 0)
            {
                codeBarCode += StringLookup.ma(659884300);
            }
            else
            {
                codeBarCode += StringLookup.ma(659884785);
            }
            // A selector character other than 'a' or 'b' adds only the fixed string for that
            // position.
            if (chr == 'a')
            {
                codeBarCode += d1Encoding[Int32.Parse(sourceString[i].ToString())];
            }
            else if (chr == 'b')
            {
                codeBarCode += d2Encoding[Int32.Parse(sourceString[i].ToString())];
            }
            i++;
        }
        return codeBarCode;
    }

    // IBarcodeEncoder 成员

    public string Encode()
    {
        // Nothing is cached; validation and the check sum are recomputed on every call.
        return EncodeDisFive();
    }
}
