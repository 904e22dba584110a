/// <summary>
/// Cache contract with an emptiness test, a peek, and typed retrieval limited to reference types
/// that are aen.
/// </summary>
internal interface IObjectCache
{
	bool IsEmpty();

	aen Peek();

	bool TryGet<T>(out T value) where T : class, aen;
}
