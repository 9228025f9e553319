/// <summary>
/// Type of a BOUNDSHEET's sheet.
/// </summary>
internal enum SheetType : byte
{
    WORKSHEET = 0,
    MACRO = 1,
    CHART = 2,
    VBMODULE = 6
}
