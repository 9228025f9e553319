/// <summary>
/// A barcode encoder: Encode returns the bars of its text as '1' and '0' modules.
/// </summary>
interface IBarcodeEncoder
{
    string Encode();
}
