/*
 * Turns stored load effects and internal forces into report table rows, and describes the matching
 * table columns. GetLoadEffects walks the active loads in key order and keeps them by purpose for
 * the analysis type. For each load it emits one row per internal-force record that maps to a
 * reportable beam, zeroing the components released by that beam's static behaviour.
 * GetTableColumnsDefinition builds columns whose property paths (Name, BeamAndPosition, Forces.N
 * and so on) bind to the InternalForcesViewModel rows that GetLoadEffects returns.
 */
using CI.Common.UnitConverters;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Connections.Report.Sections;

/// <summary>
///     Report section for load effects (class expects already culture given values)
/// </summary>
internal abstract class LoadsBase
{
	/// <summary>
	///     Load related source dictionary
	/// </summary>
	private IDictionary<int, LoadEffectData> loads;

	/// <summary>
	///     Source internal forces dictionary
	/// </summary>
	private IDictionary<int, InternalForcesData> forces;

	/// <summary>
	///     Source beams dictionary
	/// </summary>
	private IDictionary<int, BeamData> beams;

	/// <summary>
	/// Resolves each force's beam id to a connected beam, which gives the row label, the
	/// bearing-member test and the released directions.
	/// </summary>
	private IConnectionModel connectionModel;

	/// <summary>
	///     Analysis check type
	/// </summary>
	private ConnectionHeaderData.AnalysisCheckType analysisType;

	/// <summary>
	///     The flag is set when eccentricity moments from the bars are taken.
	/// </summary>
	private bool checkEquilibrium;

	private IConnectionChecksResourceProvider connectionChecksResourceProvider;

	protected LoadsBase(IDictionary<int, LoadEffectData> loads, IDictionary<int, InternalForcesData> forces,
		IDictionary<int, BeamData> beams, IConnectionModel connectionModel, ConnectionHeaderData.AnalysisCheckType analysisType,
		bool checkEquilibrium, IConnectionChecksResourceProvider connectionChecksResourceProvider)
	{
		this.loads = loads;
		this.forces = forces;
		this.beams = beams;
		this.connectionModel = connectionModel;
		this.analysisType = analysisType;
		this.checkEquilibrium = checkEquilibrium;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
	}

	#region Protected Helpers methods

	/// <summary>
	///     Get loads for report as list for table
	/// </summary>
	/// <returns>Load effects</returns>
	protected IList<InternalForcesViewModel> GetLoadEffects()
	{
		if (this.loads == null)
		{
			return new List<InternalForcesViewModel>();
		}

		var loadEffectRows = new List<InternalForcesViewModel>();

		// At most one of these two flags can be true. When both are false, FilterOutLoadTypes
		// treats the load as a standard one.
		var capacityDesignCheck = this.analysisType == ConnectionHeaderData.AnalysisCheckType.CapacityDesign;
		var tyingCheck = this.analysisType == ConnectionHeaderData.AnalysisCheckType.HorizontalTying;
		// With a single connected beam, the bearing-member skip below never applies, so that
		// beam's forces are always listed.
		var connectedBeamsCount = this.connectionModel.Beams.Values.Count;

		foreach (var ld in this.loads.OrderBy(ld => ld.Key))
		{
			if (!ld.Value.IsActive || FilterOutLoadTypes(tyingCheck, capacityDesignCheck, ld.Value))
			{
				continue;
			}

			// Only the first emitted row of each load carries the load name; later rows of the
			// same load get an empty name, so they read as one group.
			var first = true;

			foreach (var intForceId in ld.Value.InternalForces)
			{
				if (!this.forces.ContainsKey(intForceId))
				{
					continue;
				}

				// Zeroing below acts on this fresh instance, not on the object stored in the
				// forces dictionary.
				var iForce = new InternalForcesData();
				InternalForcesData.Copy(this.forces[intForceId], iForce);
				// This label stays in the row when the force's beam id matches no connected beam
				// and the beam is not a deactivated one.
				var loadEffect = "=> ERROR <=";

				// Group (not first) connected beams to one
				IConnectedBeam connectedBeam = this.connectionModel.BeamByOperationId(iForce.BeamId);
				// Forces of a beam that is outside the connection model and marked Deactive in the
				// beams dictionary are left out of the table.
				if (connectedBeam == null &&
					this.beams.TryGetValue(iForce.BeamId, out BeamData beamData) &&
					beamData.Deactive)
				{
					continue;
				}

				// When several beams meet and eccentricity moments are not taken, bearing-member
				// forces are not listed.
				if (connectedBeamsCount > 1 && connectedBeam != null && !checkEquilibrium && connectedBeam.IsBearingMember)
				{
					continue;
				}

				if (connectedBeam != null)
				{
					loadEffect = connectedBeam.Name ?? string.Empty;
				}

				var forceBeginEnd = this.connectionChecksResourceProvider.GetString("BeginCaption");
				if (!iForce.IsBegin)
				{
					forceBeginEnd = this.connectionChecksResourceProvider.GetString("EndAbr");
				}

				if (connectedBeam != null)
				{
					// The released directions are zeroed for display. For example, Y alone clears
					// Vy and Mz, and any flag other than NoRestraint also clears Mx, so a Y-only
					// beam shows N, Vz and My only.
					if ((connectedBeam.StaticBehavior & BeamSegmentEndFlags.X) > 0)
					{
						iForce.N = 0;
					}

					if ((connectedBeam.StaticBehavior & BeamSegmentEndFlags.Y) > 0)
					{
						iForce.Vy = 0.0;
						iForce.Mz = 0.0;
					}

					if ((connectedBeam.StaticBehavior & BeamSegmentEndFlags.Z) > 0)
					{
						iForce.Vz = 0.0;
						iForce.My = 0.0;
					}

					if (connectedBeam.StaticBehavior != BeamSegmentEndFlags.NoRestraint)
					{
						iForce.Mx = 0.0;
					}
				}

				if (first)
				{
					var name = ld.Value.Name;
					if (this.analysisType == ConnectionHeaderData.AnalysisCheckType.Reference)
					{
						// In a reference check, the load whose key comes first in the dictionary's
						// own key order is shown with the localized "Reference" caption instead of
						// its name.
						if (ld.Key == this.loads.Keys.First())
						{
							name = this.connectionChecksResourceProvider.GetString("Reference");
						}
					}

					var forcesVm = new InternalForcesViewModel(name,
															   $"{loadEffect} / {forceBeginEnd}",
															   iForce);

					loadEffectRows.Add(forcesVm);
					first = false;
				}
				else
				{
					var forcesVm = new InternalForcesViewModel(string.Empty,
															   $"{loadEffect} / {forceBeginEnd}",
															   iForce);
					loadEffectRows.Add(forcesVm);
				}
			}
		}

		return loadEffectRows;
	}

	/// <summary>
	/// With isLoadEffect true, the result has eight columns: Name, then Member inserted at index 1,
	/// then the N, Vy, Vz force columns and the Mx, My, Mz moment columns. With false, Member is
	/// omitted and the force columns are captioned X, Y and Z.
	/// </summary>
	protected IEnumerable<TableColumnDefinition> GetTableColumnsDefinition(bool isLoadEffect)
	{
		var specialCharactersConverter = new SpecialCharactersConverter();
		var forceConverter = new ForceConverter();
		var bendMomentConverter = new BendMomentConverter();

		var arrLc = new[]
					{
						new TableColumnDefinition(
							"Name",
							this.connectionChecksResourceProvider.GetString("Name"),
							specialCharactersConverter),
						new TableColumnDefinition("Forces.N", isLoadEffect ? "N" : "X", forceConverter),
						new TableColumnDefinition("Forces.Vy", isLoadEffect ? "Vy" : "Y", forceConverter),
						new TableColumnDefinition("Forces.Vz", isLoadEffect ? "Vz" : "Z", forceConverter),
						new TableColumnDefinition("Forces.Mx", "Mx", bendMomentConverter),
						new TableColumnDefinition("Forces.My", "My", bendMomentConverter),
						new TableColumnDefinition("Forces.Mz", "Mz", bendMomentConverter),
					};

		var tableColumns = arrLc.ToList();
		if (isLoadEffect)
		{
			tableColumns.Insert(
				1,
				new TableColumnDefinition(
					"BeamAndPosition",
					this.connectionChecksResourceProvider.GetString("Member"),
					specialCharactersConverter));
		}

		return tableColumns;
	}

	/// <summary>
	///     Returns attribute determine inclusion of the load to protocol
	/// </summary>
	/// <param name="horizontalTying">Protocol for horizontal beam tying</param>
	/// <param name="capacityDesign">Protocol for capacity design</param>
	/// <param name="item">load effect data</param>
	/// <returns>True for exclude load type</returns>
	private static bool FilterOutLoadTypes(bool horizontalTying, bool capacityDesign, LoadEffectData item)
	{
		// Capacity design keeps only DESIGN loads, and horizontal tying keeps only HORZ loads. Any
		// other analysis keeps every purpose except those two. For example, a HORZ load is
		// excluded in a capacity-design report but kept in a tying report.
		bool excluded = false;

		if (capacityDesign)
		{
			if (item.Purpose != ePurpose.DESIGN)
			{
				excluded = true;
			}
		}
		else if (horizontalTying)
		{
			if (item.Purpose != ePurpose.HORZ)
			{
				excluded = true;
			}
		}
		else
		{
			if (item.Purpose == ePurpose.DESIGN || item.Purpose == ePurpose.HORZ)
			{
				excluded = true;
			}
		}

		return excluded;
	}
	#endregion

	#region InternalForces

	/// <summary>
	///     Internal forces data for load effects passed to report
	/// </summary>
	protected sealed record InternalForcesViewModel(string Name, string BeamAndPosition, InternalForcesData Forces);
	#endregion
}
