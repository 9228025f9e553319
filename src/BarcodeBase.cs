/// <summary>
/// Base of the barcode encoders: the text to encode.
/// </summary>
abstract class BarcodeBase
{
    protected string sourceString;
}
