/*
 * Bundles the results data, check results, analysis models, setups and model references passed to
 * results commands. It implements the standard dispose pattern, in which managed disposal clears
 * five of these references.
 */
using System;

using System.Collections.Generic;


using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.Results
{
	public partial class ResultsCommandArg : IDisposable
	{
		/// <summary>
		/// Guards Dispose(bool) so that the cleanup runs at most once per instance.
		/// </summary>
		bool disposed=false;

		public GALVENO.Results.Presenter.IResultsData ResultsData { get; set; }

		public CheckResultsData ConnectionCheckResults { get; set; }

		public AnalysisModel.IAnalysisModel AnalysisModel { get; set; }

		public AnalysisModel.IAnalysisModel AnalysisModelForStability { get; set; }

		/// <summary>
		/// Setup for drawing in 3D
		/// </summary>
		public ConnectionDrawingSetup DrawSetup { get; set; }

		public CheckSetupData CheckSetup { get; set; }
		
		public IConnectionSetup ConnectionAnalysisSetup { get; set; }
		
		public IList<GALVENO.StructModel.Structure.IMember2D> StructMembers2D { get; set; }
		
		public IConnectionModel ConnectionModel { get; set; }
		
		public GALVENO.Results.ISolverResultManager SolverManager { get; set ; }

		/// <summary>
		/// True if checking should consider fire code.
		/// </summary>
		public bool IsFire { get; set; }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if(!this.disposed)
			{
				// References are cleared only on an explicit Dispose call; with disposing false,
				// only the flag is set.
				if(disposing)
				{
					// Dispose resources
					ResultsData=null;
					this.AnalysisModel=null;
					CheckSetup=null;
					DrawSetup=null;
					StructMembers2D=null;
				}

				// Set on both paths, so later calls with either argument do nothing.
				disposed=true;
			}
		}
	}
}
