/// <summary>
/// Byte enum that starts at 1: Tiling is 1 and Shading is 2.
/// </summary>
internal enum PatternType : byte
{
	Tiling = 1,
	Shading
}
