/*
 * Pairs a selected load with the list of extremes found for it, plus a readable text form. Each
 * extreme is a named tuple of beam force extremes, resistance, calc case name, beam data and load
 * position.
 */
using System.Collections.Generic;

using ConModeler.ConnectionPlugIn;

using CI.ApplicationSettings.LoadExtremes;
using AnalysisModel;
using PrideZa.ConnectionChecks.CBFEM;
using PrideZa.Diagnostics;
using CI.ConLocString;
using CI.K2Solver;
using PrideZa.FemSolverAbstraction.Model;
using PrideZa.Translation;
using Unity;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.LoadExtremes
{
	public class Load_ItsExtremes
	{
		public ConModeler.ConnectionPlugIn.LoadEffectData SelectedLoad { get; set; }

		public List<(InternalForcesExtremesOnBeam forces, double resistance, string calcCase, BeamData beamData, LoadEffectPostion loadCasePosition)> Extremes { get; set; }

		/// <summary>
		/// Starting with an empty list lets callers add extremes right away without a null check.
		/// </summary>
		public Load_ItsExtremes()
		{
			this.Extremes = new List<(InternalForcesExtremesOnBeam forces, double resistance, string calcCase, BeamData beamData, LoadEffectPostion loadCasePosition)>();
		}

		public string Extremes_Readable { get; set; }
	}
}
