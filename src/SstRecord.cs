#region

using System;
using System.Collections.Generic;
using System.Text;

#endregion

/// <summary>
/// SST: the shared string table, continued in the CONTINUE records that follow it.
/// </summary>
internal sealed class SstRecord : BinaryRecord
{
    private List<ContinueRecord> pieces = new List<ContinueRecord>();
    /// <summary>
    /// Null until ReadStrings runs.
    /// </summary>
    private string[] strings;

    internal SstRecord(byte[] data, uint offset) : base(data, offset)
    {
    }

    internal SstRecord(byte[] data) : this(data, 0u)
    {
    }

    public void Append(ContinueRecord piece)
    {
        pieces.Add(piece);
    }

    public string GetString(uint index)
    {
        return strings[index];
    }

    /// <summary>
    /// Offset 4 is the number of strings, which start at 8. Each has a character count, a flags
    /// byte (bit 0 two bytes a character, bit 2 extra data, bit 3 formatting runs), the run count
    /// and extra length if flagged, the characters, then the runs and extra data, which are
    /// skipped. Characters that run on into the next piece start there after a new flags byte.
    /// </summary>
    public void ReadStrings()
    {
        // The pieces are joined; ends holds where each piece ends in the joined bytes.
        List<int> ends = new List<int>();
        int end = GetContentSize() - 8;
        ends.Add(end);
        foreach (ContinueRecord piece in pieces)
        {
            end += piece.GetContentSize();
            ends.Add(end);
        }
        byte[] data = new byte[end];
        Buffer.BlockCopy(buffer, contentOffset + 8, data, 0, ends[0]);
        for (int i = 0; i < pieces.Count; i++)
        {
            Buffer.BlockCopy(pieces[i].buffer, pieces[i].contentOffset, data, ends[i], pieces[i].GetContentSize());
        }

        strings = new string[ReadUInt32(4)];
        int pos = 0;
        int next = 0;
        for (int i = 0; i < strings.Length; i++)
        {
            int count = BitConverter.ToUInt16(data, pos);
            byte flags = data[pos + 2];
            pos += 3;
            int skip = 0;
            if ((flags & 8) != 0)
            {
                skip = 4 * BitConverter.ToUInt16(data, pos);
                pos += 2;
            }
            if ((flags & 4) != 0)
            {
                skip += BitConverter.ToInt32(data, pos);
                pos += 4;
            }
            StringBuilder text = new StringBuilder(count);
            while (true)
            {
                while (ends[next] < pos) next++;
                int size = (flags & 1) != 0 ? 2 : 1;
                int n = Math.Min(count, (ends[next] - pos) / size);
                text.Append(GetChars(data, pos, n, size == 2));
                pos += n * size;
                count -= n;
                if (count == 0) break;
                flags = data[pos++];
            }
            strings[i] = text.ToString();
            pos += skip;
        }
    }
}
