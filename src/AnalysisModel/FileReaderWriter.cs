using System;
using System.IO;

namespace AnalysisModel
{
	/// <summary>
	/// Binary access to a solver file: reads its 8-byte integers and 4-byte floats (little endian)
	/// one by one or as blocks into a buffer, from the current position on (Seek sets it to a byte offset).
	/// </summary>
	public class FileReaderWriter : IDisposable
	{
		private readonly FileStream stream;
		private readonly BinaryReader reader;

		public FileReaderWriter(string path, FileMode mode, FileAccess access, FileShare share)
		{
			stream = new FileStream(path, mode, access, share);
			reader = new BinaryReader(stream);
		}

		/// <summary>Moves to <paramref name="offset"/> bytes from the start of the file.</summary>
		public void Seek(long offset)
		{
			stream.Seek(offset, SeekOrigin.Begin);
		}

		public long ReadLong()
		{
			return reader.ReadInt64();
		}

		public long ReadInt64()
		{
			return ReadLong();
		}

		public float ReadFloat()
		{
			return reader.ReadSingle();
		}

		public float ReadSingle()
		{
			return ReadFloat();
		}

		/// <summary>Reads <paramref name="count"/> integers into the buffer.</summary>
		public unsafe void ReadLongs(long* buffer, int count)
		{
			for (int i = 0; i < count; i++)
			{
				buffer[i] = reader.ReadInt64();
			}
		}

		/// <summary>Reads <paramref name="count"/> floats into the buffer, from index <paramref name="offset"/> on.</summary>
		public unsafe void ReadFloats(float* buffer, int offset, int count)
		{
			for (int i = 0; i < count; i++)
			{
				buffer[offset + i] = reader.ReadSingle();
			}
		}

		public unsafe void ReadSingles(float* buffer, int offset, int count)
		{
			ReadFloats(buffer, offset, count);
		}

		public void Dispose()
		{
			reader.Dispose();
			stream.Dispose();
		}
	}
}
