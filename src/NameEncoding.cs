/// <summary>
/// Order sets the numeric values, from Unicode = 0 to Windows = 3.
/// </summary>
internal enum NameEncoding
{
	Unicode,
	Macintosh,
	Iso,
	Windows
}
