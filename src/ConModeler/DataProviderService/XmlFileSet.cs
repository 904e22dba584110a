/*
 * Loads a byte table once, from an embedded manifest resource, and reads length-prefixed strings
 * out of it by offset. Each entry is a big-endian length of 1, 2 or 4 bytes, chosen by the top
 * bits of its first byte, followed by that many bytes of UTF-16 text.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace ConModeler.DataProviderService
{
	internal class XmlFileSet
	{
		internal static readonly byte[] addressID;

		static XmlFileSet()
		{
			if (XmlFileSet.addressID == null)
			{
				// The resource name is kept Base64-encoded and is turned into UTF-8 text before
				// the lookup.
				string resourceName = "Q29uTW9kZWxlci5EYXRhUHJvdmlkZXJTZXJ2aWNlJA==";
				byte[] nameBytes = Convert.FromBase64String(resourceName);
				resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
				Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				XmlFileSet.addressID = PluginTree.PublishDisk(97L, manifestResourceStream);
			}
		}

		public XmlFileSet()
		{
		}

		internal static string ChangeAddin(int addressID)
		{
			int length = 0;
			// High bit clear means a one-byte length of 0 to 127; for example, 0x05 gives 5.
			if ((XmlFileSet.addressID[addressID] & 128) == 0)
			{
				length = (int)XmlFileSet.addressID[addressID];
				addressID++;
			}
			else
			{
				// Bits 10 mean a two-byte length with the top bit masked off: 0x81 0x02 gives
				// 0x0102, which is 258.
				if ((XmlFileSet.addressID[addressID] & 64) == 0)
				{
					length = ((int)XmlFileSet.addressID[addressID] & -129) << 8;
					length |= (int)XmlFileSet.addressID[addressID + 1];
					addressID += 2;
				}
				else
				{
					// Bits 11 mean a four-byte length with both top bits cleared by the mask.
					length = ((int)XmlFileSet.addressID[addressID] & -193) << 24;
					length |= (int)XmlFileSet.addressID[addressID + 1] << 16;
					length |= (int)XmlFileSet.addressID[addressID + 2] << 8;
					length |= (int)XmlFileSet.addressID[addressID + 3];
					addressID += 4;
				}
			}
			// The length counts bytes, not characters, so 6 bytes yield 3 characters; zero returns
			// an empty string without reading any text.
			if (length < 1)
			{
				return string.Empty;
			}
			string value = Encoding.Unicode.GetString(XmlFileSet.addressID, addressID, length);
			// Interning makes repeated reads of the same entry share one string instance.
			return string.Intern(value);
		}
	}
}
