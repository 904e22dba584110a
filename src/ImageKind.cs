/// <summary>
/// Three image kinds, valued 0, 1 and 2 in declared order.
/// </summary>
internal enum ImageKind
{
	Image,
	Form,
	PostScript
}
