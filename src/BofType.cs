/// <summary>
/// The kind of substream that a BOF record starts.
/// </summary>
internal enum BofType : ushort
{
    GLOBALS = 0x0005,
    WORKSHEET = 0x0010
}
