/// <summary>
/// Byte-sized enum whose only member, value 0, names deflate compression.
/// </summary>
internal enum CompressionMethod : byte
{
	DeflateWithSlidingWindow = 0
}
