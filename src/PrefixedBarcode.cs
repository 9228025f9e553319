#region

using System;
using Perfect.Utils.UI.BarcodeLib;

#endregion

/// <summary>
/// Code that must start with a fixed prefix; encoded by the shared encoder.
/// </summary>
sealed class PrefixedBarcode : BarcodeBase, IBarcodeEncoder
{
    /// <summary>
    /// Code that must start with a fixed prefix.
    /// </summary>
    /// <param name="sourceString">Encode string.</param>
    public PrefixedBarcode(string sourceString)
    {
        this.sourceString =sourceString;
    }
    // IBarcodeEncoder 成员

    /// <summary>
    /// Encode
    /// </summary>
    public string Encode()
    {
        // The prefix is tested before BarcodeEdit.IsDigits, so input that fails both reports the
        // prefix error. Only input passing both checks reaches BarcodeEncoder.
        if (this.sourceString.StartsWith(StringLookup.ma(659884792)) == false)
        {
            throw new Exception(StringLookup.ma(659884783));
        }
        if (BarcodeEdit.IsDigits(sourceString) == false)
        {
            throw new Exception(StringLookup.ma(659884706));
        }
        BarcodeEncoder encoder = new BarcodeEncoder(this.sourceString);
        return encoder.Encode();
    }
}
