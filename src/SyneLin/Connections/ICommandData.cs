/*
 * Wraps one settable payload, and the class constraint means MyData may be null.
 */
namespace SyneLin.Connections
{
	public interface ICommandData<T> where T : class
	{
		T MyData { get; set; }
	}
}
