/// <summary>
/// Maps one wp value to another wp value.
/// </summary>
internal interface ITransformer
{
	wp Transform(wp value);
}
