/*
 * Converts bytes to and from Base32 text by pushing bits through an int buffer. Encoding takes 5
 * bits for each character, and decoding gives 8 bits for each byte. Nothing is kept between calls.
 */
using System;
using System.Text;

namespace POS.Licensing
{
    /// <summary>
    /// Base32 text encoding (RFC 4648 alphabet A-Z, 2-7).
    /// </summary>
    public static class Base32
    {
        private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        public static string ToBase32String(byte[] data, bool padding)
        {
            StringBuilder sb = new StringBuilder();
            int buffer = 0, bits = 0;
            foreach (byte b in data)
            {
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    // Only the low `bits` bits of buffer are still unwritten, and the mask drops
                    // everything above them. For one byte 0xFF this gives index 31, '7', and
                    // leaves 3 bits.
                    sb.Append(Alphabet[(buffer >> (bits - 5)) & 31]);
                    bits -= 5;
                }
            }
            if (bits > 0)
                sb.Append(Alphabet[(buffer << (5 - bits)) & 31]);
            while (padding && sb.Length % 8 != 0)
                sb.Append('=');
            return sb.ToString();
        }

        public static byte[] FromBase32String(string text)
        {
            text = text.TrimEnd('=').ToUpperInvariant();
            // Only whole bytes are made. "74" carries 10 bits, giving 1 byte (1020 >> 2 = 255),
            // and the 2 spare bits are dropped.
            byte[] result = new byte[text.Length * 5 / 8];
            int buffer = 0, bits = 0, index = 0;
            foreach (char c in text)
            {
                int value = Alphabet.IndexOf(c);
                if (value < 0)
                    throw new FormatException("Invalid Base32 character: " + c);
                buffer = (buffer << 5) | value;
                bits += 5;
                if (bits >= 8)
                {
                    result[index++] = (byte)(buffer >> (bits - 8));
                    bits -= 8;
                }
            }
            return result;
        }
    }
}
