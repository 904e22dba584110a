/// <summary>
/// Contract that converts an atq source, given an aen target, into an aen.
/// </summary>
internal interface IConverter2
{
	aen Convert(atq source, aen target);
}
