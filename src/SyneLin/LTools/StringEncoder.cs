/*
 * Hides and recovers strings with a byte-wise XOR whose key rises by one after every byte. Encrypt
 * turns text into bytes (UTF-8 when param is '8', UTF-16 little-endian otherwise), XORs them and
 * returns uppercase hex with no separators. The string Decrypt parses that hex back to bytes and
 * passes them to the delegate-based Decrypt, which undoes the XOR given the same starting key and
 * encoding.
 */
using System;
using System.Linq;
using System.Text;

namespace SyneLin.LTools
{
    class StringEncoder
    {
        internal string Decrypt(Func<byte[]> input, byte key, char param = '\0')
        {
            Encoding e;

            switch (param)
            {
                case '8':
                    e = Encoding.UTF8;
                    break;

                default:
                    e = Encoding.Unicode;
                    break;
            }

            var a = input();
            var b = new byte[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                b[i] = (byte)(a[i] ^ key);

                // The key wraps after 254: starting at 253, bytes are XORed with 253, 254, 0, 1
                // and so on. 255 is used only as a starting key, because the next step resets it
                // to 0.
                if (key > 253)
                {
                    key = 0;
                }
                else
                {
                    ++key;
                }
            }

            return e.GetString(b);
        }

        internal string Encrypt(string input, byte key, char param = '\0')
        {
            Encoding e;

            switch (param)
            {
                case '8':
                    e = Encoding.UTF8;
                    break;

                default:
                    e = Encoding.Unicode;
                    break;
            }

            var a = e.GetBytes(input);
            var b = new byte[a.Length];

            for (int i = 0; i < a.Length; i++)
            {
                b[i] = (byte)(a[i] ^ key);

                if (key > 253)
                {
                    key = 0;
                }
                else
                {
                    ++key;
                }
            }

            // Example: Encrypt("A", 1, '8') gives 0x41 ^ 1 = "40". With UTF-16 the bytes 41 00
            // become 40 02, giving "4002".
            return BitConverter.ToString(b).Replace("-", "");
        }

        internal string Decrypt(string input, byte key, char param = '\0')
        {
            return Decrypt(() => StringToByteArray(input), key, param);
        }

        internal static byte[] StringToByteArray(string hex)
        {
            // Takes every even index and parses two hex digits there, so an odd-length string
            // makes the last Substring throw.
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        internal static string UnicodeToUTF8(string str)
        {
            byte[] encodedBytes;
            byte[] convertedBytes;

            encodedBytes = Encoding.Unicode.GetBytes(str);
            // Round-trips the text through UTF-16 and UTF-8 bytes and decodes it again, so
            // well-formed input comes back as the same text.
            convertedBytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, encodedBytes);

            return Encoding.UTF8.GetString(convertedBytes);
        }
    }
}
