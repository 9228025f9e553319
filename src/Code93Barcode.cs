/*
 * Turns the source string into one concatenated pattern string by looking up each character in an
 * in-memory DataTable. Build_Code93 first rebuilds the table through CharDataTable_Init.
 * GenCheckBit then reads that table to append two modulo-47 check characters. Finally, every
 * character of the extended string adds its third-column pattern, with the same framing row used
 * at both ends. The table field is shared state: GenCheckBit works only after CharDataTable_Init
 * has filled it, and Build_Code93 removes its rows again before returning.
 */
#region

using System;
using System.Data;

#endregion

/// <summary>
/// Code 93 code
/// </summary>
sealed class Code93Barcode : BarcodeBase, IBarcodeEncoder
{
    /// <summary>
    /// Has no rows or columns until CharDataTable_Init runs, and its rows are removed again at the
    /// end of every Build_Code93 call.
    /// </summary>
    DataTable CharDataTable = new DataTable(StringLookup.ma(659884672));

    /// <summary>
    /// Code 93 code
    /// </summary>
    /// <param name="barString">Encode String</param>
    public Code93Barcode(string barString)
    {
        // The string is stored unchecked; its characters are looked up only when Encode runs.
        this.sourceString = barString;
    }

    private string Build_Code93()
    {
        // Must come before GenCheckBit, which queries this same table for character values.
        CharDataTable_Init();
        // newSource is the input plus two appended check characters, so the loop below encodes
        // them like ordinary data.
        string newSource = GenCheckBit(this.sourceString);
        
        // The pattern is read from the third column added in CharDataTable_Init. Indexing [0]
        // throws IndexOutOfRangeException if the filter matches no row. The same row closes the
        // string below.
        string barString = CharDataTable.Select(StringLookup.ma(659884657))[0][StringLookup.ma(659884651)].ToString();
        foreach (char c in newSource)
        {
            try
            {
                // Each character is wrapped between two fixed fragments to form the row filter,
                // and the first matching row's pattern is appended.
                barString += CharDataTable.Select(StringLookup.ma(659884636) + c.ToString() + StringLookup.ma(659884616))[0][StringLookup.ma(659884651)].ToString();
            }
            catch
            {
                // Any failure in the lookup, including no matching row, is replaced by an
                // Exception with a fixed message, and the original exception is dropped.
                throw new Exception(StringLookup.ma(659884592));
            }
        }
        barString += CharDataTable.Select(StringLookup.ma(659884657))[0][StringLookup.ma(659884651)].ToString();
        // A further fixed string goes after the closing pattern; it is not read from the table.
        barString += StringLookup.ma(659889303);
        // Clear removes the rows but keeps the three columns; CharDataTable_Init drops those too
        // on the next call.
        CharDataTable.Clear();
        return barString;
    }

    /// <summary>
    /// Rebuilds the table on each call. GenCheckBit parses the first column as the character's
    /// integer weight. The second column is what GenCheckBit appends after finding a row by check
    /// value. The third column is the pattern Build_Code93 concatenates.
    /// </summary>
    private void CharDataTable_Init()
    {
        CharDataTable.Rows.Clear();
        // Columns are removed as well as rows because adding a column whose name already exists
        // throws DuplicateNameException, which would break a second Encode on the same instance.
        CharDataTable.Columns.Clear();
        CharDataTable.Columns.Add(StringLookup.ma(659884564));
        CharDataTable.Columns.Add(StringLookup.ma(659884568));
        CharDataTable.Columns.Add(StringLookup.ma(659884651));
        // Row values are positional: the first argument fills the first column added above, the
        // second the second, and the third the third.
        CharDataTable.Rows.Add(StringLookup.ma(659888902), StringLookup.ma(659888902), StringLookup.ma(659884552));
        CharDataTable.Rows.Add(StringLookup.ma(659889303), StringLookup.ma(659889303), StringLookup.ma(659885048));
        CharDataTable.Rows.Add(StringLookup.ma(659885032), StringLookup.ma(659885032), StringLookup.ma(659885008));
        CharDataTable.Rows.Add(StringLookup.ma(659888926), StringLookup.ma(659888926), StringLookup.ma(659884992));
        CharDataTable.Rows.Add(StringLookup.ma(659888910), StringLookup.ma(659888910), StringLookup.ma(659884976));
        CharDataTable.Rows.Add(StringLookup.ma(659884960), StringLookup.ma(659884960), StringLookup.ma(659884968));
        CharDataTable.Rows.Add(StringLookup.ma(659884952), StringLookup.ma(659884952), StringLookup.ma(659884928));
        CharDataTable.Rows.Add(StringLookup.ma(659884912), StringLookup.ma(659884912), StringLookup.ma(659884920));
        CharDataTable.Rows.Add(StringLookup.ma(659884904), StringLookup.ma(659884904), StringLookup.ma(659884880));
        CharDataTable.Rows.Add(StringLookup.ma(659884864), StringLookup.ma(659884864), StringLookup.ma(659884872));
        CharDataTable.Rows.Add(StringLookup.ma(659884856), StringLookup.ma(659884847), StringLookup.ma(659884823));
        CharDataTable.Rows.Add(StringLookup.ma(659889594), StringLookup.ma(659884807), StringLookup.ma(659884815));
        CharDataTable.Rows.Add(StringLookup.ma(659885311), StringLookup.ma(659885286), StringLookup.ma(659885294));
        CharDataTable.Rows.Add(StringLookup.ma(659885278), StringLookup.ma(659885253), StringLookup.ma(659885261));
        CharDataTable.Rows.Add(StringLookup.ma(659885245), StringLookup.ma(659885220), StringLookup.ma(659885228));
        CharDataTable.Rows.Add(StringLookup.ma(659885212), StringLookup.ma(659885187), StringLookup.ma(659885195));
        CharDataTable.Rows.Add(StringLookup.ma(659885179), StringLookup.ma(659885154), StringLookup.ma(659885162));
        CharDataTable.Rows.Add(StringLookup.ma(659885146), StringLookup.ma(659885121), StringLookup.ma(659885129));
        CharDataTable.Rows.Add(StringLookup.ma(659885113), StringLookup.ma(659885088), StringLookup.ma(659885096));
        CharDataTable.Rows.Add(StringLookup.ma(659885080), StringLookup.ma(659885071), StringLookup.ma(659885559));
        CharDataTable.Rows.Add(StringLookup.ma(659885543), StringLookup.ma(659885550), StringLookup.ma(659885526));
        CharDataTable.Rows.Add(StringLookup.ma(659885510), StringLookup.ma(659885517), StringLookup.ma(659885493));
        CharDataTable.Rows.Add(StringLookup.ma(659885477), StringLookup.ma(659885484), StringLookup.ma(659885460));
        CharDataTable.Rows.Add(StringLookup.ma(659885444), StringLookup.ma(659885451), StringLookup.ma(659885427));
        CharDataTable.Rows.Add(StringLookup.ma(659885411), StringLookup.ma(659885418), StringLookup.ma(659885394));
        CharDataTable.Rows.Add(StringLookup.ma(659885378), StringLookup.ma(659885385), StringLookup.ma(659885361));
        CharDataTable.Rows.Add(StringLookup.ma(659885345), StringLookup.ma(659885352), StringLookup.ma(659885328));
        CharDataTable.Rows.Add(StringLookup.ma(659885312), StringLookup.ma(659885815), StringLookup.ma(659885823));
        CharDataTable.Rows.Add(StringLookup.ma(659885807), StringLookup.ma(659885782), StringLookup.ma(659885790));
        CharDataTable.Rows.Add(StringLookup.ma(659885774), StringLookup.ma(659885749), StringLookup.ma(659885757));
        CharDataTable.Rows.Add(StringLookup.ma(659885741), StringLookup.ma(659885716), StringLookup.ma(659885724));
        CharDataTable.Rows.Add(StringLookup.ma(659885708), StringLookup.ma(659885683), StringLookup.ma(659885691));
        CharDataTable.Rows.Add(StringLookup.ma(659885675), StringLookup.ma(659885650), StringLookup.ma(659885658));
        CharDataTable.Rows.Add(StringLookup.ma(659885642), StringLookup.ma(659885617), StringLookup.ma(659885625));
        CharDataTable.Rows.Add(StringLookup.ma(659885609), StringLookup.ma(659885584), StringLookup.ma(659885592));
        CharDataTable.Rows.Add(StringLookup.ma(659885576), StringLookup.ma(659886079), StringLookup.ma(659886055));
        CharDataTable.Rows.Add(StringLookup.ma(659886039), StringLookup.ma(659886046), StringLookup.ma(659886022));
        CharDataTable.Rows.Add(StringLookup.ma(659886006), StringLookup.ma(659886013), StringLookup.ma(659885989));
        CharDataTable.Rows.Add(StringLookup.ma(659885973), StringLookup.ma(659885980), StringLookup.ma(659885956));
        CharDataTable.Rows.Add(StringLookup.ma(659885940), StringLookup.ma(659885947), StringLookup.ma(659885923));
        CharDataTable.Rows.Add(StringLookup.ma(659885907), StringLookup.ma(659887742), StringLookup.ma(659885914));
        CharDataTable.Rows.Add(StringLookup.ma(659885898), StringLookup.ma(659885873), StringLookup.ma(659885881));
        CharDataTable.Rows.Add(StringLookup.ma(659885865), StringLookup.ma(659885840), StringLookup.ma(659885848));
        CharDataTable.Rows.Add(StringLookup.ma(659885832), StringLookup.ma(659882239), StringLookup.ma(659885848));
        CharDataTable.Rows.Add(StringLookup.ma(659882215), StringLookup.ma(659882222), StringLookup.ma(659885848));
        CharDataTable.Rows.Add(StringLookup.ma(659882198), StringLookup.ma(659882205), StringLookup.ma(659885848));
        CharDataTable.Rows.Add(StringLookup.ma(659882181), StringLookup.ma(659882188), StringLookup.ma(659885848));
        CharDataTable.Rows.Add(StringLookup.ma(659886046), StringLookup.ma(659882164), StringLookup.ma(659882172));
    }

    /// <summary>
    /// Each check character gives positions weights that count up from 1 at the rightmost
    /// character. The count wraps to 1 after 20 for the first check character and after 15 for the
    /// second. The weighted sum of first-column values modulo 47 selects the row whose second
    /// column is appended.
    /// </summary>
    private string GenCheckBit(string code)
    {
        int[] arrWeightA = new int[code.Length];
        int tempm = 1;
        // For a 3-character code, arrWeightA becomes [3, 2, 1]. With 22 characters, the leftmost
        // two get 2 and 1 because the count restarts after 20.
        for (int i = code.Length - 1; i >= 0; i--)
        {
            if (tempm > 20)
            {
                tempm = 1;
            }
            arrWeightA[i] = tempm;
            tempm++;
        }
        // One slot longer than the code, because the second sum also covers the first check
        // character appended below; for 3 characters it is [4, 3, 2, 1].
        int[] arrWeightC = new int[code.Length + 1];
        tempm = 1;
        // Same scheme as above, but the weight wraps back to 1 after 15.
        for (int i = code.Length; i >= 0; i--)
        {
            if (tempm > 15)
            {
                tempm = 1;
            }
            arrWeightC[i] = tempm;
            tempm++;
        }
        int valueCount = 0;
        for (int i = 0; i < code.Length; i++)
        {
            // Example: values 10, 11 and 12 with weights 3, 2 and 1 give 30 + 22 + 12 = 64, and 64
            // % 47 = 17. Empty input leaves the sum at 0.
            valueCount += arrWeightA[i] * Int32.Parse(CharDataTable.Select(StringLookup.ma(659884636) + code[i].ToString() + StringLookup.ma(659884616))[0][StringLookup.ma(659884564)].ToString());
        }
        int checkeV = valueCount % 47;
        // code grows by one character here, so in the next loop code.Length equals
        // arrWeightC.Length.
        code += CharDataTable.Select(StringLookup.ma(659882156) + checkeV.ToString() + StringLookup.ma(659884616))[0][StringLookup.ma(659884568)].ToString();
        valueCount = 0;
        for (int i = 0; i < code.Length; i++)
        {
            // Continuing the example, with c as the appended character's value, the sum is 4·10 +
            // 3·11 + 2·12 + 1·c.
            valueCount += arrWeightC[i] * Int32.Parse(CharDataTable.Select(StringLookup.ma(659884636) + code[i].ToString() + StringLookup.ma(659884616))[0][StringLookup.ma(659884564)].ToString());
        }
        checkeV = valueCount % 47;
        code += CharDataTable.Select(StringLookup.ma(659882156) + checkeV.ToString() + StringLookup.ma(659884616))[0][StringLookup.ma(659884568)].ToString();
        return code;
    }

    // IBarcodeEncoder 成员

    public string Encode()
    {
        // Each call rebuilds and then clears the table, so repeated calls on one instance start
        // from the same state.
        return Build_Code93();
    }
}
