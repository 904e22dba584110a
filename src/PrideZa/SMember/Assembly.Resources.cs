using System.Reflection;
using System.Runtime.CompilerServices;

namespace PrideZa.SMember
{
	/// <summary>
	/// Unpacks resource streams that may be DES-encrypted, Deflate-compressed, or both.
	/// </summary>
	class WindowTable
	{
		/// <summary>
		/// Lock object that serialises stream unpacking.
		/// </summary>
		static readonly object reasonCache = PathCollection.TogglePlugin();
		/// <summary>
		/// The int.MaxValue and int.MinValue values mean "size the buffer from the input length".
		/// </summary>
		static readonly int os = int.MaxValue;
		static readonly int captionCache = int.MinValue;
		static readonly System.IO.MemoryStream ot = NodeLayoutAspectSerializer.TogglePlugin(0);
		static readonly System.IO.MemoryStream ou = NodeLayoutAspectSerializer.TogglePlugin(0);
		/// <summary>
		/// Takes the text before the first comma of the assembly's name string.
		/// </summary>
		private static string TogglePlugin(System.Reflection.Assembly reasonCache)
		{
			string variableMap = ServerEventArgsAspectSerializer.TogglePlugin(reasonCache);
			int cancelIndex = SolutionOptionsWindowDictionary.TogglePlugin(variableMap, ',');
			if (cancelIndex >= 0)
			{
				variableMap = SymbolType.TogglePlugin(variableMap, 0, cancelIndex);
			}

			return variableMap;
		}
		static readonly byte ov;
		/// <summary>
		/// Builds an 8-byte IV from the assembly's public key token. Returns null if the name has
		/// no token, the token is "null", or anything throws.
		/// </summary>
		static byte[] bws(System.Reflection.Assembly reasonCache)
		{
			try
			{
				string assemblyName = ServerEventArgsAspectSerializer.TogglePlugin(reasonCache);
				int publicKeyIndex = DeploymentQueueImageSerializer.TogglePlugin(assemblyName, "PublicKeyToken=");

				if (publicKeyIndex < 0)
				{
					publicKeyIndex = DeploymentQueueImageSerializer.TogglePlugin(assemblyName, "publickeytoken=");
				}

				if (publicKeyIndex < 0)
				{
					return null;
				}

				// Skips the 15 characters of "PublicKeyToken=" so the index lands on the first hex
				// digit.
				publicKeyIndex += 15;

				if (PartitionSiteImageSerializer.QuotePackage(assemblyName, publicKeyIndex) == 'n' || PartitionSiteImageSerializer.QuotePackage(assemblyName, publicKeyIndex) == 'N')
				{
					return null;
				}

				// A token is 16 hex digits, which parse into one 64-bit value and become 8 bytes.
				string tokenText = SymbolType.TogglePlugin(assemblyName, publicKeyIndex, 16);
				long value = AddinInvokerAspectSerializer.TogglePlugin(tokenText, System.Globalization.NumberStyles.HexNumber);
				byte[] result = MenuAttributeAspectSerializer.TogglePlugin(value);
				MenuItemLayoutAspectSerializer.TogglePlugin(result);
				return result;
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Every unpack goes through this lock because the two buffer streams are static and
		/// shared.
		/// </summary>
		internal static byte[] TogglePlugin(System.IO.Stream reasonCache)
		{
			lock (WindowTable.reasonCache)
			{
				return TogglePlugin(97L, (object)reasonCache);
			}
		}

		/// <summary>
		/// If the locked path throws, the stream is retried once without the lock.
		/// </summary>
		internal static byte[] TogglePlugin(long reasonCache, System.IO.Stream captionCache)
		{
			try
			{
				return TogglePlugin(captionCache);
			}
			catch
			{
				return TogglePlugin(97L, (object)captionCache);
			}
		}

		/// <summary>
		/// Header layout: three ignored ints, then a flags word stored bit-inverted. Bit 0x2 marks
		/// the data as encrypted and bit 0x8 as compressed.
		/// </summary>
		internal static byte[] TogglePlugin(long reasonCache, object captionCache)
		{
			System.IO.Stream inputStream = captionCache as System.IO.Stream;
			System.IO.Stream headerStream = inputStream;

			System.IO.MemoryStream resultStream = null;
			// These reads only advance the stream past the header fields.
			for (int v = 1; v < 4; v++)
			{
				int cb = RegistryTreeAspectSerializer.TogglePlugin(inputStream);
			}
			ushort ucb = (ushort)RegistryTreeAspectSerializer.TogglePlugin(inputStream);
			ucb = (ushort)~ucb;
			if ((ucb & 0x2) != 0)
			{
				// header encrypted
				System.Security.Cryptography.DESCryptoServiceProvider des = DiskSettingsAspectSerializer.TogglePlugin();

				// The key and IV are read in that order directly after the flags.
				byte[] key = new byte[8];
				int ckey = PartitionEditorAspectSerializer.TogglePlugin(inputStream, key, 0, 8);
				ContextLayoutAspectSerializer.TogglePlugin(des, key);

				byte[] iv = new byte[8];
				int civ = PartitionEditorAspectSerializer.TogglePlugin(inputStream, iv, 0, 8);
				bool isZero = true;
				foreach (byte iszero in iv)
				{
					if (iszero != 0)
					{
						isZero = false;
						break;
					}
				}
				// An all-zero IV in the header means the IV comes from the executing assembly's
				// public key token.
				if (isZero)
				{
					iv = bws(AddinSite.TogglePlugin());
				}

				SelectionTypeAspectSerializer.TogglePlugin(des, iv);

				if (ot == null)
				{
					if (os == int.MaxValue)
					{
						StreamQueueAspectSerializer.TogglePlugin(ot, (int)RegistryTokenAspectSerializer.TogglePlugin(inputStream));
					}
					else
					{
						StreamQueueAspectSerializer.TogglePlugin(ot, os);
					}
				}
				SymbolDesignerAspectSerializer.TogglePlugin(ot, 0);

				System.Security.Cryptography.ICryptoTransform decryptor = AddinScopeAspectSerializer.TogglePlugin(des);

				int blockSize = BitmapResolverAspectSerializer.TogglePlugin(decryptor); 
				int count = 0;
				int outCount = MenuDesignerAspectSerializer.TogglePlugin(decryptor);
				byte[] outBuffer = new byte[MenuDesignerAspectSerializer.TogglePlugin(decryptor)];
				byte[] inBuffer = new byte[BitmapResolverAspectSerializer.TogglePlugin(decryptor)];
				// encryption blocks
				int position = (int)(ClientAspectSerializer.TogglePlugin(inputStream));
				// All full blocks except the last go through TransformBlock. The remainder goes
				// through TransformFinalBlock so the padding is removed.
				while (position + blockSize < RegistryTokenAspectSerializer.TogglePlugin(inputStream))
				{
					PartitionEditorAspectSerializer.TogglePlugin(inputStream, inBuffer, 0, blockSize);
					count = ReferenceListAspectSerializer.TogglePlugin(decryptor, inBuffer, 0, blockSize, outBuffer, 0);
					GroupAttribute.TogglePlugin(ot, outBuffer, 0, count);
					position += blockSize;
				}
				PartitionEditorAspectSerializer.TogglePlugin(inputStream, inBuffer, 0, (int)(RegistryTokenAspectSerializer.TogglePlugin(inputStream) - position));
				byte[] remainBuffer = StoreContextAspectSerializer.TogglePlugin(decryptor, inBuffer, 0, (int)(RegistryTokenAspectSerializer.TogglePlugin(inputStream) - position));
				GroupAttribute.TogglePlugin(ot, remainBuffer, 0, remainBuffer.Length);

				// When the data is also compressed, decompression reads from the decrypted buffer,
				// rewound to its start.
				headerStream = ot;
				SymbolDesignerAspectSerializer.TogglePlugin(headerStream, 0);
				resultStream = ot;
			}
			if ((ucb & 0x8) != 0)
			{
				// header compressed
				if (ou == null)
				{
					// Without a preset size, the buffer starts at twice the compressed length.
					if (WindowTable.captionCache == int.MinValue)
						StreamQueueAspectSerializer.TogglePlugin(ou, (int)RegistryTokenAspectSerializer.TogglePlugin(headerStream) * 2);
					else
						StreamQueueAspectSerializer.TogglePlugin(ou, WindowTable.captionCache);
				}
				SymbolDesignerAspectSerializer.TogglePlugin(ou, 0);

				System.IO.Compression.DeflateStream zs = BookmarkStreamAspectSerializer.TogglePlugin(headerStream, System.IO.Compression.CompressionMode.Decompress);
				int dc = 1000;
				byte[] db = new byte[dc];
				int c;
				// The loop stops on the first read shorter than 1000 bytes. A short read that
				// happens before the end of the stream would cut off the rest of the output.
				do
				{
					c = PartitionEditorAspectSerializer.TogglePlugin(zs, db, 0, dc);
					if (c > 0)
						GroupAttribute.TogglePlugin(ou, db, 0, c);
				}
				while (c >= dc);

				resultStream = ou;
			}
			// With neither flag set, the bytes from the current position to the end are returned
			// as they are.
			if (resultStream != null)
				return DeviceDictionaryAspectSerializer.TogglePlugin(resultStream);
			else
			{
				byte[] b = new byte[RegistryTokenAspectSerializer.TogglePlugin(inputStream) - ClientAspectSerializer.TogglePlugin(inputStream)];
				PartitionEditorAspectSerializer.TogglePlugin(inputStream, b, 0, b.Length);
				return b;
			}
		}
	}
}
