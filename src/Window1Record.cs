/// <summary>
/// WINDOW1: the position and size of the workbook window and its tab options.
/// </summary>
internal sealed partial class Window1Record : BinaryRecord
{
    internal Window1Record(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal Window1Record(byte[] data) : this(data, 0u)
    {
    }

    /// <summary>
    /// Each getter reads one 16-bit field at its own fixed offset, 0 through 16 in steps of 2, so
    /// the offsets must stay in step with the WINDOW1 layout.
    /// </summary>
    public ushort GetLeft()
    {
        return ReadUInt16(0);
    }

    public ushort GetTop()
    {
        return ReadUInt16(2);
    }

    public ushort GetWidth()
    {
        return ReadUInt16(4);
    }

    public ushort GetHeight()
    {
        return ReadUInt16(6);
    }

    /// <summary>
    /// The raw word is cast with no masking, so bits not named in Window1Flags come through
    /// unchanged.
    /// </summary>
    public Window1Flags GetFlags()
    {
        return (Window1Flags)ReadUInt16(8);
    }

    public ushort GetActiveSheet()
    {
        return ReadUInt16(10);
    }

    public ushort GetFirstVisibleTab()
    {
        return ReadUInt16(12);
    }

    public ushort GetSelectedSheetCount()
    {
        return ReadUInt16(14);
    }

    public ushort GetTabRatio()
    {
        return ReadUInt16(16);
    }
}
