/// <summary>
/// BIFF error codes of BOOLERR and FORMULA results.
/// </summary>
internal enum ErrorCode : byte
{
    NULL = 0x00,
    DIV0 = 0x07,
    VALUE = 0x0F,
    REF = 0x17,
    NAME = 0x1D,
    NUM = 0x24,
    NA = 0x2A
}
