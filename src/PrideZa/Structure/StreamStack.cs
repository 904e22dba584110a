/*
 * Turns an embedded manifest resource into a byte array and reads length-prefixed UTF-16 strings
 * out of it by offset. The StreamStack static constructor opens the resource and passes it to
 * AssistantSite, which skips a header, then may DES-decrypt and/or inflate the data depending on
 * header flag bits. AssistantSite writes into two static MemoryStreams that are reused on every
 * call. For that reason DeleteCondition holds a lock around the work, and TestAction retries
 * without the lock if that attempt throws. PrintAssistant then decodes one string per call from
 * the resulting bytes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace PrideZa.Structure
{
    internal class StreamStack
    {
        /// <summary>
        /// Decoded resource bytes; every PrintAssistant offset indexes into this array.
        /// </summary>
        internal static readonly byte[] containerInstance;

        static StreamStack()
        {
            if (containerInstance == null)
            {
                // The resource name is stored as Base64 text and turned back into a UTF-8 string
                // before the lookup.
                const string CTX = "SWRlYVN0YXRpQ2EuU3RydWN0dXJlJA==";
                byte[] nameBytes = System.Convert.FromBase64String(CTX);
                string resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream resourceStream = System.Reflection.Assembly.GetExecutingAssembly().
                    GetManifestResourceStream(resourceName);
                containerInstance = AssistantSite.TestAction(0x61, resourceStream);
            }
        }

        /// <summary>
        /// Reads a byte-count prefix in one of three widths, then the UTF-16 text after it. A first
        /// byte with the top bit clear is the whole length, so 0x0A gives 10 bytes, which is 5
        /// characters.
        /// </summary>
        internal static string PrintAssistant(int offset)
        {
            int length = 0;

            if ((StreamStack.containerInstance[offset] & 0x80) == 0)
            {
                length = StreamStack.containerInstance[offset];
                ++offset;
            }
            else if ((StreamStack.containerInstance[offset] & 0x40) == 0)
            {
                length = (StreamStack.containerInstance[offset] & ~0x80) << 8;
                length |= StreamStack.containerInstance[offset + 1];
                offset += 2;
            }
            else
            {
                length = (StreamStack.containerInstance[offset] & ~0xC0) << 24;
                length |= StreamStack.containerInstance[offset + 1] << 16;
                length |= StreamStack.containerInstance[offset + 2] << 8;
                length |= StreamStack.containerInstance[offset + 3];
                offset += 4;
            }

            // A zero length returns the shared empty string without reading any text bytes.
            if (length < 1)
            {
                return string.Empty;
            }

            string text = System.Text.Encoding.Unicode.GetString(StreamStack.containerInstance, offset,
                length);
            // Interning makes repeated lookups of equal text return one shared instance.
            return string.Intern(text);
        }
    }

    internal class AssistantSite
    {
        /// <summary>
        /// Lock object that DeleteCondition uses to serialize access to the two shared buffers.
        /// </summary>
        static readonly object syncRoot;

        /// <summary>
        /// Set to int.MaxValue and inflateCapacity to int.MinValue; the capacity branches in
        /// FindClient treat these values as the default case.
        /// </summary>
        static readonly int decryptCapacity;

        static readonly int inflateCapacity;

        /// <summary>
        /// Created empty by the static constructor and reused by each FindClient call, which
        /// rewinds Position to 0 before writing.
        /// </summary>
        static readonly MemoryStream decryptBuffer;

        static readonly MemoryStream inflateBuffer;
        static readonly byte marker;

        static AssistantSite()
        {
            decryptCapacity = int.MaxValue;
            inflateCapacity = int.MinValue;
            decryptBuffer = new MemoryStream(0);
            inflateBuffer = new MemoryStream(0);
            syncRoot = new object();
        }

        static string GetSimpleName(System.Reflection.Assembly assembly)
        {
            string name = assembly.FullName;

            int commaIndex = name.IndexOf(',');

            if (commaIndex >= 0)
            {
                name = name.Substring(0, commaIndex);
            }

            return name;
        }

        /// <summary>
        /// Parses the 16 hex digits that follow "PublicKeyToken=" into 8 bytes in the order they
        /// are written. A token of "null", a missing token or any parse failure returns null.
        /// </summary>
        static byte[] GetPublicKeyToken(System.Reflection.Assembly assembly)
        {
            try
            {
                string name = assembly.FullName;

                int index = name.IndexOf("PublicKeyToken=");
                if (index < 0)
                {
                    index = name.IndexOf("publickeytoken=");
                }

                if (index < 0)
                {
                    return null;
                }

                // 15 is the length of "PublicKeyToken=", so index now points at the first token
                // character.
                index += 15;

                if (name[index] == 'n' || name[index] == 'N')
                {
                    return null;
                }

                string tokenText = name.Substring(index, 16);
                long token = long.Parse(tokenText, System.Globalization.NumberStyles.HexNumber);

                // BitConverter gives the machine's byte order; on a little-endian machine,
                // reversing the bytes restores the order of the hex text.
                byte[] tokenBytes = System.BitConverter.GetBytes(token);
                System.Array.Reverse(tokenBytes);
                return tokenBytes;
            }
            catch
            {
            }

            return null;
        }

        internal static byte[] DeleteCondition(Stream stream)
        {
            byte[] result;

            // The lock keeps concurrent callers from writing into the shared static buffers at the
            // same time.
            System.Threading.Monitor.Enter(AssistantSite.syncRoot);
            try
            {
                result = FindClient(0x61, stream);
            }
            finally
            {
                System.Threading.Monitor.Exit(AssistantSite.syncRoot);
            }

            return result;
        }

        /// <summary>
        /// If the locked attempt throws, the work runs again on the same stream without the lock.
        /// </summary>
        internal static byte[] TestAction(long key, Stream stream)
        {
            try
            {
                return DeleteCondition(stream);
            }
            catch
            {
                return FindClient(0x61, stream);
            }
        }

        /// <summary>
        /// Reads a header from the stream and applies the transforms it selects. The stream's read
        /// position decides where each step starts.
        /// </summary>
        internal static byte[] FindClient(long key, object state)
        {
            Stream source = state as Stream;
            
            Stream current = source; 
            MemoryStream result = null;

            int count;
            // The loop runs for count 1, 2 and 3, so it discards three header bytes.
            for (count = 0x01; count < 0x04; ++count)
            {
                source.ReadByte();
            }

            // The fourth byte is bitwise-inverted, and the result is a set of flags: 0x02 selects
            // DES and 0x08 selects deflate.
            ushort flags = (ushort)source.ReadByte();
            flags = (ushort)~flags;

            if ((flags & 0x02) != 0)
            {
                System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();

                // An 8-byte IV and then an 8-byte key follow the header.
                byte[] iv = new byte[8];
                source.Read(iv, 0, 8);
                des.IV = iv;

                byte[] desKey = new byte[8];
                source.Read(desKey, 0, 8);

                bool keyIsEmpty = true;
                foreach (byte keyByte in desKey)
                {
                    if (keyByte != 0)
                    {
                        keyIsEmpty = false;
                        break;
                    }
                }
                
                // If the stored key bytes are all zero, the key comes from the executing
                // assembly's public key token.
                if (keyIsEmpty)
                {
                    desKey = GetPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly());
                }

                des.Key = desKey;
                
                if (decryptBuffer == null)
                {
                    if (AssistantSite.decryptCapacity == int.MaxValue)
                    {
                        decryptBuffer.Capacity = (int)source.Length;
                    }
                    else
                    {
                        decryptBuffer.Capacity = AssistantSite.decryptCapacity;
                    }
                }

                decryptBuffer.Position = 0;
                ICryptoTransform decryptor = des.CreateDecryptor();
                int blockSize = decryptor.InputBlockSize;

                byte[] output = new byte[decryptor.OutputBlockSize];
                byte[] input = new byte[decryptor.InputBlockSize];

                int position = (int)source.Position;

                // Only blocks with more data after them are transformed here, so the last block
                // always goes to TransformFinalBlock, which removes the padding. For example, with
                // 8-byte blocks, position 20 and length 36, one block is read here and the last 8
                // bytes go to the final call.
                while (position + blockSize < source.Length)
                {
                    source.Read(input, 0, blockSize);
                    int written = decryptor.TransformBlock(input, 0, blockSize, output, 0);
                    decryptBuffer.Write(output, 0, written);

                    position += blockSize;
                }

                int remaining = (int)(source.Length - position);
                source.Read(input, 0, remaining);

                byte[] lastBlock = decryptor.TransformFinalBlock(input, 0, remaining);
                decryptBuffer.Write(lastBlock, 0, lastBlock.Length);

                // Deflate, if it is selected, reads the decrypted bytes from the start of the
                // buffer.
                current = decryptBuffer;
                current.Position = 0;
                result = decryptBuffer;
            }

            if ((flags & 0x08) != 0)
            {
                if (inflateBuffer == null)
                {
                    if (AssistantSite.inflateCapacity == int.MinValue)
                    {
                        inflateBuffer.Capacity = (int)current.Length * 0x02;
                    }
                    else
                    {
                        inflateBuffer.Capacity = AssistantSite.inflateCapacity;
                    }
                }
                inflateBuffer.Position = 0;

                // Inflates either the decrypted buffer or the rest of the source, whichever
                // current points to.
                DeflateStream inflater = new DeflateStream(current, CompressionMode.Decompress);

                int bufferSize = 1000;
                byte[] buffer = new byte[bufferSize];

                do
                {
                    count = inflater.Read(buffer, 0, bufferSize);
                    if (count > 0)
                    {
                        inflateBuffer.Write(buffer, 0, count);
                    }
                } while (count >= bufferSize);

                result = inflateBuffer;
            }

            // ToArray copies out the contents of whichever buffer ran last.
            if (result != null)
            {
                return result.ToArray();
            }

            // If neither flag is set, the rest of the source is returned unchanged.
            byte[] raw = new byte[source.Length - source.Position];
            source.Read(raw, 0, raw.Length);
            return raw;
        }
    }
}
