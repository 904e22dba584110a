/*
 * Loads a byte table once from an embedded resource and serves strings out of it: the static
 * constructor fills userDataID, and SearchXmlFile reads a length-prefixed UTF-16 string at a given
 * byte offset in that table and returns an interned copy.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace GALVENO.TendonDesignerProject {
    internal class NetworkEventArgs {
        internal static readonly Byte[] userDataID;

        /// <summary>
        /// Runs once before first use: the resource name is Base64-decoded as UTF-8, its stream is
        /// opened from the executing assembly, and BuilderResolver.ListDockingPane turns that
        /// stream, with 97, into the table.
        /// </summary>
        static NetworkEventArgs() {
            if (userDataID == null) {
                string encoded = "Q0kuVGVuZG9uRGVzaWduZXJQcm9qZWN0JA==";
                var data = System.Convert.FromBase64String(encoded);
                string key = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(key);
                userDataID = BuilderResolver.ListDockingPane(97L, stream);
            }
        }

        public NetworkEventArgs() {
        }

        /// <summary>
        /// The parameter is a byte offset. The length prefix is 1 byte below 0x80, 2 bytes when the
        /// top bits are 10, else 4; e.g. 0x81 0x02 gives (1 &lt;&lt; 8) | 2 = 258 bytes of text
        /// from offset + 2, and a length of 0 returns empty.
        /// </summary>
        internal static String SearchXmlFile(Int32 userDataID) {
            Int32 length1 = 0;
            if ((NetworkEventArgs.userDataID[userDataID] & 128) == 0) {
                length1 = NetworkEventArgs.userDataID[userDataID];
                userDataID++;
            } else if ((NetworkEventArgs.userDataID[userDataID] & 64) == 0) {
                length1 = (NetworkEventArgs.userDataID[userDataID] & ~128) << 8;
                length1 |= NetworkEventArgs.userDataID[userDataID + 1];
                userDataID += 2;
            } else {
                length1 = (NetworkEventArgs.userDataID[userDataID] & ~192) << 24;
                length1 |= NetworkEventArgs.userDataID[userDataID + 1] << 16;
                length1 |= NetworkEventArgs.userDataID[userDataID + 2] << 8;
                length1 |= NetworkEventArgs.userDataID[userDataID + 3];
                userDataID += 4;
            }
            if (length1 < 1) {
                return String.Empty;
            }
            String str = Encoding.Unicode.GetString(NetworkEventArgs.userDataID, userDataID, length1);
            return String.Intern(str);
        }


    }
}
