/*
 * Static wrapper that runs a fresh LoadResultsCommand with the given parameter on every call.
 */
namespace ConModeler.ConnectionPlugIn.Service.Results
{
	public static class LoadResultsCommandWr
	{
		public static void Execute(object parameter)
		{
			new LoadResultsCommand().Execute(parameter);
		}

	}
}
