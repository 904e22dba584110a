using System;
using System.Text;

namespace PrideZa.SMember
{
	/// <summary>
	/// Holds the unpacked string table and returns length-prefixed UTF-16 strings from it by
	/// offset.
	/// </summary>
	class XmlFileScope
	{
		internal static readonly byte[] reasonCache;
		/// <summary>
		/// Loads the table once per AppDomain from a manifest resource whose name is stored
		/// Base64-encoded.
		/// </summary>
		static XmlFileScope() {
			if (reasonCache == null) {
				string s = "SWRlYVN0YXRpQ2EuU01lbWJlciQ=";
				byte[] b = System.Convert.FromBase64String(s);
				s = System.Text.Encoding.UTF8.GetString(b, 0, b.Length);
				System.IO.Stream s2 = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(s);
				reasonCache = WindowTable.TogglePlugin(97L, s2);
			}
		}
		/// <summary>
		/// The argument is a byte offset into the table, not a string index.
		/// </summary>
		internal static string TogglePlugin(int reasonCache)
		{
			int captionCache = 0;
			// The length prefix takes 1, 2 or 4 bytes, chosen by the top two bits of its first
			// byte. For example, 0x81 0x04 gives (0x01 << 8) | 0x04 = 260.
			if ((XmlFileScope.reasonCache[reasonCache] & 128) == 0) {
				captionCache = XmlFileScope.reasonCache[reasonCache++];
			} else if ((XmlFileScope.reasonCache[reasonCache] & 64) == 0) {
				captionCache = (XmlFileScope.reasonCache[reasonCache++] & ~128) << 8;
				captionCache |= XmlFileScope.reasonCache[reasonCache++];
			} else {
				captionCache = (XmlFileScope.reasonCache[reasonCache++] & ~192) << 24;
				captionCache |= XmlFileScope.reasonCache[reasonCache++] << 16;
				captionCache |= XmlFileScope.reasonCache[reasonCache++] << 8;
				captionCache |= XmlFileScope.reasonCache[reasonCache++];
			}

			// A zero length yields an empty string. The length counts bytes, so a valid entry has
			// an even length.
			if (captionCache <= 0)
				return string.Empty;

			string reasonSet = System.Text.Encoding.Unicode.GetString(XmlFileScope.reasonCache, reasonCache, captionCache);
			// Interning makes repeated lookups of the same offset return one shared instance.
			return string.Intern(reasonSet);
		}
	}
}
