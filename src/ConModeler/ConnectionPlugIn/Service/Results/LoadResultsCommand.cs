using System;

namespace ConModeler.ConnectionPlugIn.Service.Results
{
	/// <summary>
	/// Stand-in for the connection engine's command that loads the analysis results of a load case
	/// (a ResultsCommandArg) into the results data (the engine is not part of this code): Execute
	/// throws NotSupportedException.
	/// </summary>
	public class LoadResultsCommand
	{
		public void Execute(object parameter)
			=> throw new NotSupportedException("The connection engine is not in the repository.");
	}
}
