// Newer frameworks have a non-generic TaskCompletionSource whose Task carries no result; net48 has
// only TaskCompletionSource<TResult>, and the parts use the plain one.
namespace System.Threading.Tasks
{
	public class TaskCompletionSource
	{
		private readonly TaskCompletionSource<object> _source = new TaskCompletionSource<object>();

		public Task Task => _source.Task;

		public void SetResult() => _source.SetResult(null);

		public void SetException(Exception exception) => _source.SetException(exception);
	}
}
