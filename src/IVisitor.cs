/// <summary>
/// Contravariant visitor over T, given an object cache and an nj context.
/// </summary>
internal interface IVisitor<in T>
{
	void Visit(T item, IObjectCache cache, nj context);
}
