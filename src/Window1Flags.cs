/// <summary>
/// Option flags of WINDOW1.
/// </summary>
[System.Flags]
internal enum Window1Flags : ushort
{
    HIDDEN = 0x01,
    ICONIC = 0x02,
    HSCROLL = 0x08,
    VSCROLL = 0x10,
    TABS = 0x20
}
