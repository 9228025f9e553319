/*
 * Rewrites each byte of data in place and returns that same array: each byte is XORed with key[1],
 * with the previous input byte plus 3, and with a keystream byte from a linear congruential
 * generator seeded from key[0], key[2] and the length. The key needs at least three bytes.
 */
using System;

/// <summary>
/// 这是一个自动生成的内部类。
/// </summary>
internal static class ByteMixer
{
    /// <summary>
    /// 对指定字节数组进行加密并重新返回指定数组。
    /// </summary>
    /// <param name="key">产生随机字节的字节数组。</param>
    /// <param name="data">需要加密的字节数组。</param>
    public static byte[] ApplyKeystream(byte[] key, byte[] data)
    {
        byte keyByte = key[1];
        int length = data.Length;
        byte previous = (byte) (length + 11 ^ keyByte + 7);
        UInt32 seed = (UInt32) ((key[0] | (uint) key[2] << 8) + (previous << 3));
        UInt16 random = 0;
        for (int i = 0; i < length; i++)
        {
            // One 16-bit generator output serves two bytes: an even i uses its low byte, and the
            // odd i after it uses its high byte.
            if ((i & 1) == 0)
            {
                seed = seed * 214013 + 2531011;
                random = (UInt16) (seed >> 16);
            }
            byte mask = (byte) random;
            random >>= 8;
            byte current = data[i];
            data[i] = (byte) (current ^ keyByte ^ previous + 3 ^ mask);
            previous = current;
        }
        return data;
    }
}
