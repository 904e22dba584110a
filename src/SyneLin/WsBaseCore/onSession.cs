/*
 * Decodes embedded data streams by optional DES decryption and then optional deflate inflation,
 * checks a file's trust through WinVerifyTrust, and converts strings with per-user DPAPI or a
 * rolling XOR key. In ResourceDecoder, the decrypted and inflated bytes go into two static buffers
 * that are reused by every call. ReadResource(Stream) takes syncRoot before it calls Decode.
 * StringCoder's Decode and Encode step the key the same way, so each one undoes the other for the
 * same start key and encoding flag.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
	internal class ResourceDecoder
	{
		private static readonly object syncRoot;

		/// <summary>
		/// Reused output for the decryption stage; its Position is reset to 0 on each use.
		/// </summary>
		private static readonly MemoryStream decryptBuffer;

		private static readonly MemoryStream inflateBuffer;

		static ResourceDecoder()
		{
			decryptBuffer = new MemoryStream(0);
			inflateBuffer = new MemoryStream(0);
			syncRoot = new object();
		}

		public ResourceDecoder()
		{
		}

		/// <summary>
		/// Reads the 16 hex digits after the token marker in the assembly's full name, for example
		/// "0102030405060708" gives bytes 01..08 in that order. Returns null if there is no token,
		/// the token is null, or parsing fails.
		/// </summary>
		private static byte[] GetPublicKeyToken(Assembly assembly)
		{
			try
			{
				string fullName = assembly.FullName;
				int index = fullName.IndexOf("PublicKeyToken=");
				if (index < 0)
				{
					index = fullName.IndexOf("publickeytoken=");
				}
				if (index < 0)
				{
					return null;
				}
				// Moves past the 15 characters of "PublicKeyToken=".
				index += 15;
				// A value starting with 'n' is "null", which means the assembly has no token.
				if (fullName[index] == 'n' || fullName[index] == 'N')
				{
					return null;
				}
				string tokenText = fullName.Substring(index, 16);
				long token = long.Parse(tokenText, NumberStyles.HexNumber);
				byte[] tokenBytes = BitConverter.GetBytes(token);
				// Reverses the bytes so they follow the order of the hex text instead of the
				// BitConverter layout.
				Array.Reverse(tokenBytes);
				return tokenBytes;
			}
			catch
			{
			}
			return null;
		}

		internal static byte[] ReadResource(Stream stream)
		{
			lock (syncRoot)
			{
				return Decode(97L, stream);
			}
		}

		internal static byte[] ReadResource(long header, Stream stream)
		{
			try
			{
				return ReadResource(stream);
			}
			catch
			{
				return Decode(97L, stream);
			}
		}

		/// <summary>
		/// Skips three bytes, then reads a flag byte and inverts it: bit 2 selects DES, and bit 8
		/// selects inflate. For example, a flag byte of 0xF5 inverts to 0x...0A, so both stages
		/// run. At end of stream ReadByte gives -1, which inverts to 0, so neither stage runs.
		/// </summary>
		internal static byte[] Decode(long header, object source)
		{
			Stream input = source as Stream;
			Stream data = input;
			MemoryStream result = null;
			for (int i = 1; i < 4; i++)
			{
				input.ReadByte();
			}
			ushort flags = (ushort)input.ReadByte();
			flags = (ushort)~flags;
			if ((flags & 2) != 0)
			{
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				byte[] iv = new byte[8];
				// The stream stores the 8-byte IV first and then the 8-byte key.
				input.Read(iv, 0, 8);
				des.IV = iv;
				byte[] key = new byte[8];
				input.Read(key, 0, 8);
				bool emptyKey = true;
				foreach (byte value in key)
				{
					if (value != 0)
					{
						emptyKey = false;
						break;
					}
				}
				// An all-zero stored key is replaced with the executing assembly's public key
				// token.
				if (emptyKey)
				{
					key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
				}
				des.Key = key;
				decryptBuffer.Position = 0L;
				ICryptoTransform transform = des.CreateDecryptor();
				int blockSize = transform.InputBlockSize;
				byte[] outputBlock = new byte[transform.OutputBlockSize];
				byte[] inputBlock = new byte[transform.InputBlockSize];
				int position = (int)input.Position;
				// Whole blocks are decrypted while more than one block remains.
				// TransformFinalBlock handles the rest and removes the padding.
				for (; position + blockSize < input.Length; position += blockSize)
				{
					input.Read(inputBlock, 0, blockSize);
					int written = transform.TransformBlock(inputBlock, 0, blockSize, outputBlock, 0);
					decryptBuffer.Write(outputBlock, 0, written);
				}
				input.Read(inputBlock, 0, (int)(input.Length - position));
				byte[] finalBlock = transform.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
				decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
				data = decryptBuffer;
				data.Position = 0L;
				result = decryptBuffer;
			}
			if ((flags & 8) != 0)
			{
				inflateBuffer.Position = 0L;
				// Inflates either the decrypted buffer or, when there is no encryption, the input
				// stream itself.
				DeflateStream deflate = new DeflateStream(data, CompressionMode.Decompress);
				int chunkSize = 1000;
				byte[] chunk = new byte[chunkSize];
				int read;
				do
				{
					read = deflate.Read(chunk, 0, chunkSize);
					if (read > 0)
					{
						inflateBuffer.Write(chunk, 0, read);
					}
				}
				while (read >= chunkSize);
				result = inflateBuffer;
			}
			if (result != null)
			{
				return result.ToArray();
			}
			// If neither flag is set, the rest of the input is returned unchanged.
			byte[] raw = new byte[input.Length - input.Position];
			input.Read(raw, 0, raw.Length);
			return raw;
		}
	}

	internal sealed class FileSignature
	{
		private static readonly IntPtr InvalidWindowHandle = new IntPtr(-1);

		[DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", ExactSpelling = true, CharSet = CharSet.Unicode)]
		private static extern PageDesigner WinVerifyTrust([In] IntPtr windowHandle, [In][MarshalAs(UnmanagedType.LPStruct)] Guid actionId, [In] ServerDictionary trustData);

		private FileSignature()
		{
		}

		/// <summary>
		/// Builds the file and trust structures, fills in the action GUID, and calls WinVerifyTrust
		/// with handle -1. The finally block releases both structures even if the call throws.
		/// </summary>
		internal static PageDesigner Verify(string fileName)
		{
			ActivatorCollection fileInfo = null;
			ServerDictionary trustData = null;
			Guid actionId = default(Guid);
			try
			{
				fileInfo = new ActivatorCollection(fileName);
				trustData = new ServerDictionary(fileInfo);
				PageContext.HideStream(ref actionId, WindowConverter.HideStream(15));
				return WinVerifyTrust(InvalidWindowHandle, actionId, trustData);
			}
			finally
			{
				if (fileInfo != null)
				{
					ImageContext.HideStream(fileInfo);
					fileInfo = null;
				}
				if (trustData != null)
				{
					BookmarkQueue.HideStream(trustData);
					trustData = null;
				}
			}
		}
	}

	internal class UserDataProtector
	{
		/// <summary>
		/// Extra entropy passed to both Protect and Unprotect; both calls must use the same value
		/// for unprotect to succeed.
		/// </summary>
		private static byte[] entropy;

		public UserDataProtector()
		{
		}

		[System.Runtime.Versioning.SupportedOSPlatform("windows")]
		internal static string Protect(string text)
		{
			if (text != null)
			{
				return PackageSerializer.HideStream(TextFileSerializer.HideStream(PcitureDictionary.HideStream(ClientSet.HideStream(), text), entropy, DataProtectionScope.CurrentUser));
			}
			return null;
		}

		[System.Runtime.Versioning.SupportedOSPlatform("windows")]
		internal static string Unprotect(string protectedText)
		{
			// Returns an empty string when the input fails the first check or when any decoding
			// step throws.
			if (NodeContext.HideStream(protectedText))
			{
				return string.Empty;
			}
			try
			{
				byte[] data = DatabaseList.HideStream(AddinInvoker.HideStream(protectedText), entropy, DataProtectionScope.CurrentUser);
				return ProjectContext.HideStream(ClientSet.HideStream(), data);
			}
			catch
			{
				return string.Empty;
			}
		}
	}

	internal class StringCoder
	{
		public StringCoder()
		{
		}

		/// <summary>
		/// XORs each byte with a key that increases by one after each byte and wraps to 0 after
		/// 254. For example, a start key of 253 uses 253, then 254, then 0, then 1.
		/// </summary>
		internal string Decode(Func<byte[]> source, byte key, char encodingFlag = '\0')
		{
			Encoding encoding = ClientSet.HideStream();
			// The flag '8' selects the alternate encoding instead of the default one.
			if (encodingFlag == '8')
			{
				encoding = DatabaseType.HideStream();
			}
			byte[] input = DirectoryService.HideStream(source);
			byte[] output = new byte[input.Length];
			for (int i = 0; i < input.Length; i++)
			{
				output[i] = (byte)(input[i] ^ key);
				if (key > 253)
				{
					key = 0;
				}
				else
				{
					key++;
				}
			}
			return ProjectContext.HideStream(encoding, output);
		}

		internal string Encode(string text, byte key, char encodingFlag = '\0')
		{
			Encoding encoding = ClientSet.HideStream();
			if (encodingFlag == '8')
			{
				encoding = DatabaseType.HideStream();
			}
			byte[] input = PcitureDictionary.HideStream(encoding, text);
			byte[] output = new byte[input.Length];
			for (int i = 0; i < input.Length; i++)
			{
				output[i] = (byte)(input[i] ^ key);
				if (key > 253)
				{
					key = 0;
				}
				else
				{
					key++;
				}
			}
			return NetworkType.HideStream(MenuItemSite.HideStream(output), WindowConverter.HideStream(92), "");
		}

		internal string DecodeHex(string hex, byte key, char encodingFlag = '\0')
		{
			return Decode(() => HexToBytes(hex), key, encodingFlag);
		}

		/// <summary>
		/// Takes every even index of the string and parses the two characters at that index as
		/// base-16 digits.
		/// </summary>
		internal static byte[] HexToBytes(string hex)
		{
			return SelectionCollection.HideStream(0, ConfigHelper.HideStream(hex))
				.Where(index => index % 2 == 0)
				.Select(index => PcitureResolver.HideStream(DirectoryStream.HideStream(hex, index, 2), 16))
				.ToArray();
		}

		internal static string ToAlternateEncoding(string text)
		{
			byte[] source = PcitureDictionary.HideStream(ClientSet.HideStream(), text);
			byte[] converted = DiskType.HideStream(ClientSet.HideStream(), DatabaseType.HideStream(), source);
			return ProjectContext.HideStream(DatabaseType.HideStream(), converted);
		}
	}
}
