/*
 * DiskInfo's static constructor loads an embedded manifest resource once through
 * TreeNodeQueue.Read. GetString then reads length-prefixed UTF-16 strings at byte offsets in that
 * table. Decode skips a header, then DES-decrypts and/or inflates the rest according to flag bits,
 * or returns it unchanged. TreeNodeQueue reuses two static buffers, and ReadLocked serializes
 * access to them.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace GALVENO.TendonDesignerProject;

internal class DiskInfo
{
    internal static readonly byte[] Data;

    static DiskInfo()
    {
        if (Data == null)
        {
            // The resource name is stored as Base64 of UTF-8 bytes and decoded at run time.
            string resourceName = "Q0kuVGVuZG9uRGVzaWduZXJQcm9qZWN0JA==";
            byte[] nameBytes = Convert.FromBase64String(resourceName);
            resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
            // A missing resource yields a null stream. Decode then throws, which escapes the
            // static constructor as TypeInitializationException.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            Data = TreeNodeQueue.Read(97L, stream);
        }
    }

    public DiskInfo()
    {
    }

    /// <summary>
    /// The high bits of the first byte choose the prefix width: 0xxxxxxx gives a 1-byte length,
    /// 10xxxxxx a 14-bit big-endian 2-byte length, and 11xxxxxx a 30-bit 4-byte length. For
    /// example, bytes 0x81 0x02 give (0x01&lt;&lt;8)|0x02 = 258 bytes, which is 129 UTF-16
    /// characters. The length counts bytes, not characters.
    /// </summary>
    internal static string GetString(int offset)
    {
        int length = 0;
        if ((Data[offset] & 0x80) == 0)
        {
            length = Data[offset];
            offset++;
        }
        else if ((Data[offset] & 0x40) == 0)
        {
            length = (Data[offset] & 0x7F) << 8;
            length |= Data[offset + 1];
            offset += 2;
        }
        else
        {
            length = (Data[offset] & 0x3F) << 24;
            length |= Data[offset + 1] << 16;
            length |= Data[offset + 2] << 8;
            length |= Data[offset + 3];
            offset += 4;
        }

        if (length < 1)
        {
            return string.Empty;
        }

        // Encoding.Unicode is UTF-16 little-endian. Interning makes repeated reads of equal text
        // return one shared instance.
        string text = Encoding.Unicode.GetString(Data, offset, length);
        return string.Intern(text);
    }
}

internal class TreeNodeQueue
{
    private static readonly object SyncRoot = new object();

    private static readonly MemoryStream DecryptBuffer = new MemoryStream(0);

    private static readonly MemoryStream InflateBuffer = new MemoryStream(0);

    public TreeNodeQueue()
    {
    }

    /// <summary>
    /// Returns the 8 token bytes in written order. BitConverter gives little-endian bytes on common
    /// platforms, and Array.Reverse restores that order. A token of "null", a missing token or any
    /// exception returns null.
    /// </summary>
    private static byte[] GetPublicKeyToken(Assembly assembly)
    {
        try
        {
            string fullName = assembly.FullName;
            int index = fullName.IndexOf("PublicKeyToken=");
            if (index < 0)
            {
                index = fullName.IndexOf("publickeytoken=");
            }

            if (index < 0)
            {
                return null;
            }

            // 15 is the length of "PublicKeyToken=".
            index += 15;
            if (fullName[index] == 'n' || fullName[index] == 'N')
            {
                return null;
            }

            string token = fullName.Substring(index, 16);
            long value = long.Parse(token, NumberStyles.HexNumber);
            byte[] bytes = BitConverter.GetBytes(value);
            Array.Reverse(bytes);
            return bytes;
        }
        catch
        {
        }

        return null;
    }

    /// <summary>
    /// The lock serializes use of the shared static buffers that Decode writes.
    /// </summary>
    internal static byte[] ReadLocked(Stream stream)
    {
        lock (SyncRoot)
        {
            return Decode(97L, stream);
        }
    }

    /// <summary>
    /// If the locked attempt throws, Decode runs again without the lock, on the same stream and
    /// from wherever the first attempt left its position.
    /// </summary>
    internal static byte[] Read(long seed, Stream stream)
    {
        try
        {
            return ReadLocked(stream);
        }
        catch
        {
            return Decode(97L, stream);
        }
    }

    internal static byte[] Decode(long seed, object source)
    {
        Stream input = source as Stream;
        Stream data = input;
        MemoryStream output = null;
        // Skips three header bytes.
        for (int i = 1; i < 4; i++)
        {
            input.ReadByte();
        }

        // The fourth byte is stored inverted: bit 2 selects DES and bit 8 selects deflate. For
        // example, a stored 0xF5 inverts to low byte 0x0A, which sets both bits. End of stream
        // (-1) inverts to 0, so no flag is set.
        ushort flags = (ushort)input.ReadByte();
        flags = (ushort)~flags;
        if ((flags & 2) != 0)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] iv = new byte[8];
            // The header continues with an 8-byte IV, then an 8-byte key. An all-zero key is
            // replaced by the executing assembly's public key token.
            input.Read(iv, 0, 8);
            des.IV = iv;
            byte[] key = new byte[8];
            input.Read(key, 0, 8);
            bool emptyKey = true;
            foreach (byte b in key)
            {
                if (b != 0)
                {
                    emptyKey = false;
                    break;
                }
            }

            if (emptyKey)
            {
                key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
            }

            des.Key = key;
            DecryptBuffer.Position = 0L;
            ICryptoTransform decryptor = des.CreateDecryptor();
            int blockSize = decryptor.InputBlockSize;
            byte[] outputBlock = new byte[decryptor.OutputBlockSize];
            byte[] inputBlock = new byte[decryptor.InputBlockSize];
            int position = (int)input.Position;
            // Whole blocks are decrypted while more than one block remains, and the remainder goes
            // to TransformFinalBlock. For example, with 8-byte blocks and 16 bytes left, the loop
            // runs once and the final call takes the last 8 bytes.
            for (; position + blockSize < input.Length; position += blockSize)
            {
                input.Read(inputBlock, 0, blockSize);
                int written = decryptor.TransformBlock(inputBlock, 0, blockSize, outputBlock, 0);
                DecryptBuffer.Write(outputBlock, 0, written);
            }

            input.Read(inputBlock, 0, (int)(input.Length - position));
            byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
            DecryptBuffer.Write(finalBlock, 0, finalBlock.Length);
            data = DecryptBuffer;
            data.Position = 0L;
            output = DecryptBuffer;
        }

        // Inflates either the decrypted buffer or the raw input. Reading stops at the first chunk
        // shorter than 1000 bytes.
        if ((flags & 8) != 0)
        {
            InflateBuffer.Position = 0L;
            DeflateStream inflater = new DeflateStream(data, CompressionMode.Decompress);
            int chunkSize = 1000;
            byte[] chunk = new byte[chunkSize];
            int read;
            do
            {
                read = inflater.Read(chunk, 0, chunkSize);
                if (read > 0)
                {
                    InflateBuffer.Write(chunk, 0, read);
                }
            } while (read >= chunkSize);

            output = InflateBuffer;
        }

        if (output != null)
        {
            return output.ToArray();
        }

        // With neither flag set, the bytes after the header are returned unchanged.
        byte[] raw = new byte[input.Length - input.Position];
        input.Read(raw, 0, raw.Length);
        return raw;
    }
}
