/*
 * Turns a stream into a byte array, where the stream holds three ignored bytes, a flags byte and a
 * payload; the payload may be DES-decrypted, then inflated, or both. Decrypted and inflated bytes
 * pass through two static MemoryStreams shared by every call, so EnableDeployment runs the work
 * under syncRoot. QuoteAssistant is the entry point: it tries the locked path and, if that throws,
 * runs JoinClient again on the same stream without the lock.
 */
using System;
using System.Text;

namespace FrameModeler
{
	internal class ServerList
	{
		private static readonly object syncRoot;
		private static readonly int decryptCapacity;
		private static readonly int inflateCapacity;
		private static readonly System.IO.MemoryStream decryptBuffer;
		private static readonly System.IO.MemoryStream inflateBuffer;
		static ServerList()
		{
			ServerList.decryptBuffer = null;
			ServerList.inflateBuffer = null;
			ServerList.decryptCapacity = 2147483647;
			ServerList.inflateCapacity = -2147483648;
			ServerList.decryptBuffer = new System.IO.MemoryStream(0);
			ServerList.inflateBuffer = new System.IO.MemoryStream(0);
			ServerList.syncRoot = new object();
		}

		/// <summary>
		/// Returns the eight bytes of the assembly's public key token in the order its hex digits
		/// are written. Returns null when the name has no token, the token reads "null", or parsing
		/// throws.
		/// </summary>
		private static byte[] GetPublicKeyToken(System.Reflection.Assembly assembly)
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
				// 15 is the length of "PublicKeyToken=", so index now points at the first hex
				// digit.
				index = index + 15;
				if (fullName[index] == 'n' || fullName[index] == 'N')
				{
					return null;
				}
				string token = fullName.Substring(index, 16);
				long tokenValue = long.Parse(token, System.Globalization.NumberStyles.HexNumber);
				byte[] bytes = BitConverter.GetBytes(tokenValue);
				// On a little-endian machine, the reverse puts the bytes in written order, so
				// "0123456789abcdef" becomes 01 23 45 67 89 AB CD EF.
				Array.Reverse(bytes);
				return bytes;
			}
			catch
			{
			}
			return null;
		}

		internal static byte[] EnableDeployment(System.IO.Stream stream)
		{
			byte[] array;
			lock (ServerList.syncRoot)
			{
				array = ServerList.JoinClient((long)97, stream);
			}
			return array;
		}

		internal static byte[] QuoteAssistant(long key, System.IO.Stream stream)
		{
			byte[] data;
			try
			{
				data = ServerList.EnableDeployment(stream);
			}
			catch
			{
				data = ServerList.JoinClient((long)97, stream);
			}
			return data;
		}

		internal static byte[] JoinClient(long key, object source)
		{
			System.IO.Stream input = source as System.IO.Stream;
			System.IO.Stream current = input;
			System.IO.MemoryStream result = null;
			// Counting from 1 up to 4 discards exactly three header bytes.
			int skipped = 1;
			while (skipped < 4)
			{
				input.ReadByte();
				skipped++;
			}
			ushort flags = (UInt16)input.ReadByte();
			// The flags byte is stored inverted. After the bitwise not, bit 2 selects decryption
			// and bit 8 selects inflation, and the two can combine.
			flags = (UInt16)~flags;
			if ((flags & 2) != 0)
			{
				System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();
				byte[] iv = new byte[8];
				input.Read(iv, 0, 8);
				des.IV = iv;
				byte[] desKey = new byte[8];
				input.Read(desKey, 0, 8);
				// An all-zero key read from the stream means the key is taken from the executing
				// assembly's public key token instead.
				bool keyEmpty = true;
				byte[] keyBytes = desKey;
				int keyIndex = 0;
				while (keyIndex < (int)keyBytes.Length)
				{
					if (keyBytes[keyIndex] == 0)
					{
						keyIndex++;
					}
					else
					{
						keyEmpty = false;
						break;
					}
				}
				if (keyEmpty)
				{
					desKey = ServerList.GetPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly());
				}
				des.Key = desKey;
				if (ServerList.decryptBuffer == null)
				{
					if (ServerList.decryptCapacity == 2147483647)
					{
						ServerList.decryptBuffer.Capacity = (int)input.Length;
					}
					else
					{
						ServerList.decryptBuffer.Capacity = ServerList.decryptCapacity;
					}
				}
				ServerList.decryptBuffer.Position = (long)0;
				System.Security.Cryptography.ICryptoTransform decryptor = des.CreateDecryptor();
				int inputBlockSize = decryptor.InputBlockSize;
				byte[] outputBlock = new byte[decryptor.OutputBlockSize];
				byte[] inputBlock = new byte[decryptor.InputBlockSize];
				int position;
				// The loop runs only while a full block still lies before the end, so the last
				// block, full or partial, goes to TransformFinalBlock. Example with 8-byte blocks
				// and a 44-byte stream: the header ends at 20, the blocks at 20 and 28 are
				// transformed, and the 8 bytes at 36 are finalized.
				for (position = (int)input.Position; (long)(position + inputBlockSize) < input.Length; position = position + inputBlockSize)
				{
					input.Read(inputBlock, 0, inputBlockSize);
					int written = decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
					ServerList.decryptBuffer.Write(outputBlock, 0, written);
				}
				input.Read(inputBlock, 0, (int)(input.Length - (long)position));
				byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - (long)position));
				ServerList.decryptBuffer.Write(finalBlock, 0, (int)finalBlock.Length);
				// If inflation is flagged, it now reads the decrypted bytes from the start rather
				// than the raw input.
				current = ServerList.decryptBuffer;
				current.Position = (long)0;
				result = ServerList.decryptBuffer;
			}
			if ((flags & 8) != 0)
			{
				if (ServerList.inflateBuffer == null)
				{
					if (ServerList.inflateCapacity == -2147483648)
					{
						ServerList.inflateBuffer.Capacity = (int)current.Length * 2;
					}
					else
					{
						ServerList.inflateBuffer.Capacity = ServerList.inflateCapacity;
					}
				}
				ServerList.inflateBuffer.Position = (long)0;
				System.IO.Compression.DeflateStream deflateStream = new System.IO.Compression.DeflateStream(current, System.IO.Compression.CompressionMode.Decompress);
				int bufferSize = 1000;
				byte[] buffer = new byte[bufferSize];
				int bytesRead;
				do
				{
					// Reading stops after the first read that returns fewer than 1000 bytes.
					bytesRead = deflateStream.Read(buffer, 0, bufferSize);
					if (bytesRead > 0)
					{
						ServerList.inflateBuffer.Write(buffer, 0, bytesRead);
					}
				}
				while (bytesRead >= bufferSize);
				result = ServerList.inflateBuffer;
			}
			// With neither flag set, the payload after the header is returned unchanged.
			if (result != null)
			{
				return result.ToArray();
			}
			byte[] rest = new byte[input.Length - input.Position];
			input.Read(rest, 0, (int)rest.Length);
			return rest;
		}
	}
}
