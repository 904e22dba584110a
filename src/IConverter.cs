/// <summary>
/// Contract that turns an atr source into a wp result.
/// </summary>
internal interface IConverter
{
	wp Convert(atr source);
}
