/*
 * Hashes a string with SHA-1 through a SHA1Managed instance, and can render the digest as text.
 * The hasher is disposed in a finally block, so this also happens when hashing throws.
 * ComputeSha1Hex passes the digest to ToHexString, which appends one formatted piece per byte.
 */
using System.Security.Cryptography;
using System.Text;

namespace Licensing {
    internal class Sha1Hasher {
        public Sha1Hasher() {
        }
        private static string ToHexString(byte[] bytes) {
            // The capacity is preset to twice the byte count, so a 20-byte SHA-1 digest reserves
            // 40 characters.
            StringBuilder s = SingletonHolder067.Get(bytes.Length * 2);
            foreach (byte aa in bytes) {
                // The byte is copied to a local because the formatting call takes it by ref, and a
                // foreach variable cannot be passed by ref.
                byte v = aa;
                SharedHolder68.Invoke(s, Rotunda.Get(ref v, MessageCatalog.GetString(13473)));
            }
            return SharedHolder80.Invoke(s);
        }
        internal static byte[] ComputeSha1(string input) {
            SHA1Managed s = SelfHolder128.Get();
            try {
                return SharedHolder02.Invoke(s, QuillonHolder.Invoke(SelfHolder096.Get(), input));
            } finally {
                if (s != null) {
                    SharedHolder59.Invoke(s);
                }
            }
        }
        internal static string ComputeSha1Hex(string input) {
            return ToHexString(ComputeSha1(input));
        }
    }
}
