/*
 * Loads one embedded resource when the type is first used and turns it into a byte table through
 * ServerList. Strings are then read from that table by offset, each stored as a length prefix
 * followed by UTF-16 bytes.
 */
using System;
using System.Text;

namespace FrameModeler
{
	internal class MenuContext
	{
		/// <summary>
		/// Filled once by the static constructor, and every EditBookmark call reads from it.
		/// </summary>
		internal static readonly byte[] nextPath;
		static MenuContext()
		{
			if (nextPath == null)
			{
				string resourceName = "RnJhbWVNb2RlbGVyJA==";
				byte[] nameBytes = Convert.FromBase64String(resourceName);
				resourceName = Encoding.UTF8.GetString(nameBytes, 0, (int)nameBytes.Length);
				System.IO.Stream manifestResourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				nextPath = ServerList.QuoteAssistant((long)97, manifestResourceStream);
			}
		}

		internal static string EditBookmark(int offset)
		{
			int length = 0;
			// High bit clear means a one-byte length from 0 to 127.
			if ((MenuContext.nextPath[offset] & 128)
				== 0)
			{
				length = MenuContext.nextPath[offset];
				offset++;
			}
			else if ((MenuContext.nextPath[offset] & 64)
				== 0)
			{
				// Bits 10 mean a two-byte length in 14 bits: 0x81 0x20 gives (0x01 << 8) | 0x20 =
				// 288.
				length = (MenuContext.nextPath[offset] & -129)
					<< 8;
				length = length | MenuContext.nextPath[offset + 1];
				offset = offset + 2;
			}
			else
			{
				// Bits 11 mean a four-byte big-endian length with the top two bits cleared.
				length = (MenuContext.nextPath[offset] & -193)
					<< 24;
				length = length | MenuContext.nextPath[offset + 1]
					<< 16;
				length = length | MenuContext.nextPath[offset + 2]
					<< 8;
				length = length | MenuContext.nextPath[offset + 3];
				offset = offset + 4;
			}
			if (length < 1)
			{
				return string.Empty;
			}
			// The length counts bytes, so 288 bytes gives 144 UTF-16 characters; interning lets
			// repeated offsets share one string instance.
			string text = Encoding.Unicode.GetString(MenuContext.nextPath, offset, length);
			return string.Intern(text);
		}
	}
}
