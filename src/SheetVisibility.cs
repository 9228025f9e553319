/// <summary>
/// Visibility of a BOUNDSHEET's sheet.
/// </summary>
internal enum SheetVisibility : byte
{
    VISIBLE = 0,
    HIDDEN = 1,
    VERY_HIDDEN = 2
}
