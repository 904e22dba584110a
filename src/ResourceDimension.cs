/// <summary>
/// Five resource dimensions valued 0 to 4, so a default value is Unknown.
/// </summary>
internal enum ResourceDimension
{
	Unknown,
	Buffer,
	Texture1D,
	Texture2D,
	Texture3D
}
