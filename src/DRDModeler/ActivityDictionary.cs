/*
 * Turns a stream into a byte array by reading a header, then optionally DES-decrypting and
 * deflate-decompressing the rest into two reused static MemoryStream buffers. Callers normally
 * enter through ListBuilder(long, Stream), which tries ListBuilder(Stream), the variant bracketed
 * by calls on syncRoot, and repeats the work without that bracket if it throws. The core
 * ListBuilder(long, object) reads flag bits from the header, and when both bits are set the
 * decrypted buffer becomes the input to decompression. When neither bit is set, the bytes up to
 * the end bound are copied out unchanged.
 */
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;

namespace DRDModeler
{
    internal class ActivityDictionary
    {
        /// <summary>
        /// Passed to ClientManagerActivityDictionary.ListBuilder before decoding and to
        /// ProjectToken.ListBuilder after it, around all work on the shared buffers.
        /// </summary>
        private static readonly object syncRoot;

        /// <summary>
        /// Sentinel int.MaxValue means the decrypted buffer capacity is taken from the input's end
        /// bound rather than from this field.
        /// </summary>
        private static readonly int decryptedCapacity;

        /// <summary>
        /// Sentinel int.MinValue means the decompressed buffer capacity is twice the end bound of
        /// the stream being decompressed.
        /// </summary>
        private static readonly int decompressedCapacity;

        /// <summary>
        /// Shared by every call and rewound to position 0 before each use, so a result must be
        /// copied out before the next call.
        /// </summary>
        private static readonly MemoryStream decryptedBuffer;

        private static readonly MemoryStream decompressedBuffer;

        static ActivityDictionary()
        {
            ActivityDictionary.decryptedBuffer = null;
            ActivityDictionary.decompressedBuffer = null;
            ActivityDictionary.decryptedCapacity = int.MaxValue;
            ActivityDictionary.decompressedCapacity = int.MinValue;
            ActivityDictionary.decryptedBuffer = RegistryHelperActivityDictionary.ListBuilder(0);
            ActivityDictionary.decompressedBuffer = RegistryHelperActivityDictionary.ListBuilder(0);
            ActivityDictionary.syncRoot = DatabaseAttribute.ListBuilder();
        }

        public ActivityDictionary()
        {
        }

        /// <summary>
        /// Reads the assembly full name and returns the 8 bytes parsed from its PublicKeyToken hex
        /// value, or null if there is no token, it reads "null", or any step throws.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string fullName = ControlDesignerActivityDictionary.ListBuilder(assembly);
                int index = ComponentLoaderActivityDictionary.ListBuilder(fullName, "PublicKeyToken=");
                if (index < 0)
                {
                    index = ComponentLoaderActivityDictionary.ListBuilder(fullName, "publickeytoken=");
                }
                if (index >= 0)
                {
                    // Skips the 15 characters of "PublicKeyToken=" so index points at the token
                    // value.
                    index += 15;
                    // A value starting with 'n' or 'N' is the text "null" that unsigned assemblies
                    // carry, so there are no token bytes.
                    if (ActivityService.ReplaceMenuItem(fullName, index) != 'n')
                    {
                        if (ActivityService.ReplaceMenuItem(fullName, index) != 'N')
                        {
                            // Sixteen hex characters parse into one 64-bit value, that is 8 token
                            // bytes.
                            string tokenText = PluginAttribute.ListBuilder(fullName, index, 16);
                            long tokenValue = CommandServiceActivityDictionary.ListBuilder(tokenText, NumberStyles.HexNumber);
                            byte[] token = DriveEventArgsActivityDictionary.ListBuilder(tokenValue);
                            DomainTokenActivityDictionary.ListBuilder(token);
                            return token;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                return null;
            }
            catch
            {
            }
            return null;
        }

        internal static byte[] ListBuilder(Stream stream)
        {
            byte[] result;
            object lockObject = ActivityDictionary.syncRoot;
            // The finally block below makes the closing call on the same object even when decoding
            // throws.
            ClientManagerActivityDictionary.ListBuilder(lockObject);

            try
            {
                {
                    result = ActivityDictionary.ListBuilder(0x61, (object)stream);
                }
            }
            finally
            {
                ProjectToken.ListBuilder(lockObject);
            }
            return result;
        }

        internal static byte[] ListBuilder(long key, Stream stream)
        {
            byte[] result;
            try
            {
                result = ActivityDictionary.ListBuilder(stream);
            }
            catch
            {
                // Fallback after any failure: decodes again directly, without the calls on
                // syncRoot.
                result = ActivityDictionary.ListBuilder(0x61, (object)stream);
            }
            return result;
        }

        internal static byte[] ListBuilder(long key, object source)
        {
            Stream input = source as Stream;
            Stream current = input;
            MemoryStream result = null;
            // The first three values read from the header are discarded; only the fourth,
            // inverted, holds the flags.
            for (int i = 1; i < 4; i++)
            {
                CommandTreeActivityDictionary.ListBuilder(input);
            }
            ushort flags = (ushort)CommandTreeActivityDictionary.ListBuilder(input);
            // Flags are stored inverted: a stored 0xFFF5 becomes 0x000A, which sets bits 2 and 8,
            // so the data is decrypted and then decompressed.
            flags = (ushort)~flags;
            if ((flags & 2) != 0)
            {
                DESCryptoServiceProvider des = MenuItemDesignerActivityDictionary.ListBuilder();
                byte[] firstBlock = new byte[8];
                int firstRead = AssemblyListActivityDictionary.ListBuilder(input, firstBlock, 0, firstBlock.Length);
                ViewStackActivityDictionary.ListBuilder(des, firstBlock);
                byte[] secondBlock = new byte[8];
                int secondRead = AssemblyListActivityDictionary.ListBuilder(input, secondBlock, 0, secondBlock.Length);
                // If the second 8-byte header block is all zeros, it is replaced by the public key
                // token of the assembly returned by StubInvoker.ListBuilder().
                bool allZero = true;
                byte[] bytes = secondBlock;
                int index = 0;
                while (index < bytes.Length)
                {
                    if (bytes[index] == 0)
                    {
                        index++;
                    }
                    else
                    {
                        allZero = false;
                        break;
                    }
                }
                if (allZero)
                {
                    secondBlock = ActivityDictionary.GetPublicKeyToken(StubInvoker.ListBuilder());
                }
                DomainQueueActivityDictionary.ListBuilder(des, secondBlock);
                if (ActivityDictionary.decryptedBuffer == null)
                {
                    // With the sentinel still set, capacity comes from the input's end bound.
                    if (ActivityDictionary.decryptedCapacity == int.MaxValue)
                    {
                        AddinResolverActivityDictionary.ListBuilder(ActivityDictionary.decryptedBuffer, (int)((uint)QueueProviderActivityDictionary.ListBuilder(input)));
                    }
                    else
                    {
                        AddinResolverActivityDictionary.ListBuilder(ActivityDictionary.decryptedBuffer, ActivityDictionary.decryptedCapacity);
                    }
                }
                VectorConverterActivityDictionary.ListBuilder(ActivityDictionary.decryptedBuffer, (long)0);
                ICryptoTransform transform = PcitureManagerActivityDictionary.ListBuilder(des);
                int inputBlockSize = ControlLoaderActivityDictionary.ListBuilder(transform);
                int outputBlockSize = StoreSerializerActivityDictionary.ListBuilder(transform);
                byte[] outputBlock = new byte[StoreSerializerActivityDictionary.ListBuilder(transform)];
                byte[] inputBlock = new byte[ControlLoaderActivityDictionary.ListBuilder(transform)];
                int position = (int)BookmarkEditorActivityDictionary.ListBuilder(input);
                // Full blocks are transformed only while one more block fits strictly before the
                // end, e.g. start 24, block 8, end 50 processes 24-48 and leaves 2 bytes; with end
                // 48 the last full block is held back.
                while (position + inputBlockSize < QueueProviderActivityDictionary.ListBuilder(input))
                {
                    AssemblyListActivityDictionary.ListBuilder(input, inputBlock, 0, inputBlockSize);
                    int written = AssistantDesignerActivityDictionary.ListBuilder(transform, inputBlock, 0, inputBlockSize, outputBlock, 0);
                    TemplateTypeActivityDictionary.ListBuilder(ActivityDictionary.decryptedBuffer, outputBlock, 0, written);
                    position += inputBlockSize;
                }
                // The final 1 to block-size bytes go through the final-block transform so the last
                // block is completed.
                AssemblyListActivityDictionary.ListBuilder(input, inputBlock, 0, (int)(QueueProviderActivityDictionary.ListBuilder(input) - position));
                byte[] finalBlock = PaneSettingsActivityDictionary.ListBuilder(transform, inputBlock, 0, (int)(QueueProviderActivityDictionary.ListBuilder(input) - position));
                TemplateTypeActivityDictionary.ListBuilder(ActivityDictionary.decryptedBuffer, finalBlock, 0, finalBlock.Length);
                current = ActivityDictionary.decryptedBuffer;
                // Rewound so the decompression step below reads the decrypted data from its start.
                VectorConverterActivityDictionary.ListBuilder(current, (long)0);
                result = ActivityDictionary.decryptedBuffer;
            }
            if ((flags & 8) != 0)
            {
                if (ActivityDictionary.decompressedBuffer == null)
                {
                    if (ActivityDictionary.decompressedCapacity == int.MinValue)
                    {
                        // Example: 4000 bytes to decompress give a capacity of 8000.
                        AddinResolverActivityDictionary.ListBuilder(ActivityDictionary.decompressedBuffer, (int)((uint)QueueProviderActivityDictionary.ListBuilder(current) * 2));
                    }
                    else
                    {
                        AddinResolverActivityDictionary.ListBuilder(ActivityDictionary.decompressedBuffer, ActivityDictionary.decompressedCapacity);
                    }
                }
                VectorConverterActivityDictionary.ListBuilder(ActivityDictionary.decompressedBuffer, (long)0);
                DeflateStream deflateStream = DirectoryServiceActivityDictionary.ListBuilder(current, CompressionMode.Decompress);
                int bufferSize = 1000;
                byte[] buffer = new byte[bufferSize];
                int read;
                // Reads 1000-byte chunks and stops at the first read shorter than 1000 bytes.
                do
                {
                    read = AssemblyListActivityDictionary.ListBuilder(deflateStream, buffer, 0, bufferSize);
                    if (read > 0)
                    {
                        TemplateTypeActivityDictionary.ListBuilder(ActivityDictionary.decompressedBuffer, buffer, 0, read);
                    }
                }
                while (read >= bufferSize);
                result = ActivityDictionary.decompressedBuffer;
            }
            // Whichever buffer was filled last is turned into the returned array.
            if (result != null)
            {
                return DatabaseHelperActivityDictionary.ListBuilder(result);
            }
            // Neither flag set: copies the bytes from the current read position up to the end
            // bound unchanged.
            byte[] remaining = new byte[QueueProviderActivityDictionary.ListBuilder(input) - BookmarkEditorActivityDictionary.ListBuilder(input)];
            AssemblyListActivityDictionary.ListBuilder(input, remaining, 0, remaining.Length);
            return remaining;
        }
    }
}
