/// <summary>
/// The five PNG row filter types, valued 0 to 4 as in PNG.
/// </summary>
internal enum PngFilterType
{
	None,
	Sub,
	Up,
	Average,
	Paeth
}
