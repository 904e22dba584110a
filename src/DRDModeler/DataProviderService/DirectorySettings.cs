using System.Security.Cryptography;

namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Implements a 32-bit CRC hash algorithm compatible with Zip etc.
    /// </summary>
    /// <remarks>
    /// Crc32 should only be used for backward compatibility with older file formats
    /// and algorithms. It is not secure enough for new applications.
    /// If you need to call multiple times for the same data either use the HashAlgorithm
    /// interface or remember that the result of one Compute call needs to be ~ (XOR) before
    /// being passed in as the seed for the next Compute call.
    /// </remarks>
    internal class DirectorySettings : HashAlgorithm
    {
        /// <summary>
        /// This is the bit-reversed form of 0x04C11DB7, because the table below processes the least
        /// significant bit first.
        /// </summary>
        private const uint DefaultPolynomial = 0xedb88320;
        private const uint DefaultSeed = 0xffffffff;
        private uint currentHash;
        private readonly uint startValue;
        private readonly uint[] table;
        /// <summary>
        /// Filled on first use without locking. Concurrent first calls may each build a table, but
        /// the tables hold identical values.
        /// </summary>
        private static uint[] defaultTable;

        /// <summary>
        /// CRC-32 is computed via ECMA 3988, a modified version of the CCITT polynomial.
        /// This is the most common CRC-32, used widely from ZIP to zlib (e.g. PKZIP, WinZip, Ethernet).
        /// </summary>
        public DirectorySettings()
        {
            table = InitializeTable(DefaultPolynomial);
            startValue = DefaultSeed;
            // The seed is loaded here so hashing can start without an explicit Initialize call.
            Initialize();   
        }

        /// <summary>
        /// Compute a CRC-32, using an alternate polynomial and initializing into a custom start state.
        /// </summary>
        /// <param name="polynomial">Generator polynomial, expressed using the standard bit order.</param>
        /// <param name="seed">Custom initialization seed.</param>
        public DirectorySettings(uint polynomial, uint seed)
        {
            table = InitializeTable(polynomial);
            startValue = seed;
            Initialize();
        }

        public override void Initialize()
        {
            currentHash = startValue;
        }

        protected override void HashCore(byte[] buffer, int start, int length)
        {
            currentHash = CalculateHash(table, currentHash, buffer, start, length);
        }

        protected override byte[] HashFinal()
        {
            // The final inversion is followed by big-endian output. For example, "123456789" gives
            // 0xCBF43926, which becomes the bytes CB F4 39 26.
            byte[] hashBytes = HashIncrement(~currentHash);
            HashValue = hashBytes;
            return hashBytes;
        }

        public override int HashSize => 32;

        /// <summary>
        /// Returns a 4-byte hash value for the specified byte array.
        /// </summary>
        public static uint Compute(byte[] buffer)
        {
            // A null buffer throws at buffer.Length.
            return ~CalculateHash(InitializeTable(DefaultPolynomial), DefaultSeed, buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Returns a 4-byte hash value for the specified buffer starting with a pre-initialized CRC.
        /// </summary>
        public static uint Compute(uint seed, byte[] buffer)
        {
            return ~CalculateHash(InitializeTable(DefaultPolynomial), seed, buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Returns a 4-byte hash value for the specified buffer using a custom polynomial and pre-initialized CRC.
        /// </summary>
        public static uint Compute(uint polynomial, uint seed, byte[] buffer)
        {
            return ~CalculateHash(InitializeTable(polynomial), seed, buffer, 0, buffer.Length);
        }

        private static uint[] InitializeTable(uint polynomial)
        {
            // Only the default polynomial is cached. Any other polynomial rebuilds the 256-entry
            // table on every call.
            if (polynomial == DefaultPolynomial && defaultTable != null)
                return defaultTable;

            var createTable = new uint[256];
            for (int i = 0; i < 256; i++)
            {
                // Each byte is shifted 8 times, and the polynomial is XORed in whenever the low
                // bit is set. With the default polynomial, entry 1 becomes 0x77073096.
                var entry = (uint)i;
                for (int j = 0; j < 8; j++)
                    if ((entry & 1) == 1)
                        entry = (entry >> 1) ^ polynomial;
                    else
                        entry >>= 1;
                createTable[i] = entry;
            }

            if (polynomial == DefaultPolynomial)
            {
                defaultTable = createTable;
            }
            return createTable;
        }

        private static uint CalculateHash(uint[] crcTable, uint seed, byte[] buffer, int start, int length)
        {
            uint crc = seed;
            for (int i = start; i < start + length; i++)
                crc = (crc >> 8) ^ crcTable[(buffer[i]) ^ crc & 0xff];
            return crc;
        }

        private byte[] HashIncrement(uint crc)
        {
            return new byte[]
            {
                (byte) (crc >> 24 & 0xff),
                (byte) (crc >> 16 & 0xff),
                (byte) (crc >> 8 & 0xff),
                (byte) (crc & 0xff)
            };
        }

       
    }

   
}
