using System.Text;
using DRDModeler.DataProviderService;
using Xunit;

namespace Tests.DRD
{
    public class Crc32Tests
    {
        private static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

        // the standard CRC-32 (reflected 0x04C11DB7, seed and final xor 0xFFFFFFFF) of "123456789"
        // is 0xCBF43926; the hash algorithm gives it big-endian, the static helper as a number
        [Fact]
        public void HashesTheStandardCheckString()
        {
            using var crc = new DirectorySettings();
            Assert.Equal(new byte[] { 0xCB, 0xF4, 0x39, 0x26 }, crc.ComputeHash(Check));
            Assert.Equal(0xCBF43926u, DirectorySettings.Compute(Check));
            Assert.Equal(0u, DirectorySettings.Compute(new byte[0]));
        }

        // chaining: the inverted result of one call seeds the next; another polynomial (CRC-32C,
        // reflected 0x1EDC6F41, check value 0xE3069283) uses its own table and leaves the default one
        [Fact]
        public void ChainsThroughTheSeedAndTakesOtherPolynomials()
        {
            uint head = DirectorySettings.Compute(Encoding.ASCII.GetBytes("1234"));
            Assert.Equal(0xCBF43926u, DirectorySettings.Compute(~head, Encoding.ASCII.GetBytes("56789")));

            Assert.Equal(0xE3069283u, DirectorySettings.Compute(0x82F63B78u, 0xFFFFFFFFu, Check));
            Assert.Equal(0xCBF43926u, DirectorySettings.Compute(Check));
        }
    }
}
