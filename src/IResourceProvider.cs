/// <summary>
/// Contract with one method that returns an IValueHolder resource.
/// </summary>
internal interface IResourceProvider
{
	IValueHolder GetResource();
}
