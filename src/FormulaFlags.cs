/// <summary>
/// Option flags of FORMULA.
/// </summary>
[System.Flags]
internal enum FormulaFlags : ushort
{
    ALWAYS_CALC = 0x01,
    CALC_ON_LOAD = 0x02,
    SHARED = 0x08
}
