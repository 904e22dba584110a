/*
 * Masks string bytes with XOR under a key that rises by one per byte, and unmasks them with the
 * same key schedule. Decode and Encode pick the same encoding from encodingKind and run identical
 * loops, and XOR with the same key sequence undoes itself, so both must be given the same starting
 * key and kind. DecodeHex feeds Decode bytes parsed from a hex string by HexToBytes, and
 * ConvertEncoding moves text between the two encodings the other methods choose from.
 */
using System;
using System.Linq;
using System.Text;

namespace SyneLin.WsBase
{
	internal class MethodToken
	{
		public MethodToken()
		{
		}
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal string Decode(Func<byte[]> getBytes, byte key, char encodingKind = '\0')
		{
			System.Text.Encoding encoding = OptionsAttribute.NavigateBookmark();
			// Only the character '8' selects the alternative encoding; any other value, including
			// the default '\0', keeps the first one.
			if (encodingKind == '8')
			{
				encoding = StoreCollection.NavigateBookmark();
			}
			byte[] array = BookmarkDesigner.NavigateBookmark(getBytes);
			byte[] array2 = new byte[array.Length];
			// Example: starting key 253 masks bytes with 253, 254, 0, 1 and so on, because any key
			// above 253 resets to zero instead of overflowing.
			for (int i = 0; i < array.Length; i++)
			{
				array2[i] = (byte)(array[i] ^ key);
				if (key > 253)
				{
					key = 0;
				}
				else
				{
                    key += 1;
				}
			}
			return ContextSettings.NavigateBookmark(encoding, array2);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal string Encode(string text, byte key, char encodingKind = '\0')
		{
			System.Text.Encoding encoding = OptionsAttribute.NavigateBookmark();
			if (encodingKind == '8')
			{
				encoding = StoreCollection.NavigateBookmark();
			}
			byte[] array = EditorManager.NavigateBookmark(encoding, text);
			byte[] array2 = new byte[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				// This loop must stay identical to the one in Decode, including the reset rule, or
				// decoding will no longer reverse it.
				array2[i] = (byte)(array[i] ^ key);
				if (key > 253)
				{
					key = 0;
				}
				else
				{
                    key += 1;
				}
			}
			return EmulatorSerializer.NavigateBookmark(SolutionFactory.NavigateBookmark(array2), DomainResolver.NavigateBookmark(92), "");
		}
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal string DecodeHex(string hex, byte key, char encodingKind = '\0')
        {
            // The lambda delays parsing until Decode calls getBytes.
            return Decode(() => MethodToken.HexToBytes(hex), key, encodingKind);
        }
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static byte[] HexToBytes(string hex)
		{
			// Keeps only even indices and builds each byte from hex, that index, a width of 2 and
			// base 16, so the input is read in character pairs; "0aff" gives indices 0 and 2 and
			// two bytes.
			return System.Linq.Enumerable.ToArray<byte>(System.Linq.Enumerable.Select<int, byte>(System.Linq.Enumerable.Where<int>(DeploymentEditor.NavigateBookmark(0, ToolbarAttribute.NavigateBookmark(hex)), i => i % 2 == 0), i => DialogResolver.NavigateBookmark(DialogConverter.NavigateBookmark(hex, i, 2), 16)));
		}
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static string ConvertEncoding(string text)
		{
			// The text is encoded with the first encoding, converted to the one '8' selects, then
			// decoded with that second encoding.
			byte[] sourceBytes = EditorManager.NavigateBookmark(OptionsAttribute.NavigateBookmark(), text);
			byte[] array = DatabaseInvoker.NavigateBookmark(OptionsAttribute.NavigateBookmark(), StoreCollection.NavigateBookmark(), sourceBytes);
			return ContextSettings.NavigateBookmark(StoreCollection.NavigateBookmark(), array);
		}
	}
}
