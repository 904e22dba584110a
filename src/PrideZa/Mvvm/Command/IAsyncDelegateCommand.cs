using System.Threading.Tasks;

namespace PrideZa.Mvvm.Command
{
	/// <summary>
	/// Asynchronous DelegateCommand
	/// </summary>
	public interface IAsyncDelegateCommand : ICommandWithRaiseCanExecuteChanged
	{
		/// <summary>
		/// Gets the <see cref="Task"/> containing the info on the current execution (if in progress).
		/// </summary>
		Task ExecutionTask { get; }

		/// <summary>
		/// Asynchronous execution
		/// </summary>
		/// <param name="parameter"></param>
		/// <returns></returns>
		Task ExecuteAsync(object parameter);

		/// <summary>
		/// Cancel execution
		/// </summary>
		void Cancel();
	}
}
