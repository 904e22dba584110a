using System;
using System.Diagnostics;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// class LateralTorsionalRestraintArea.
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplay, nq}")]
	public partial class LateralTorsionalRestraintArea : ConnectionPartBase, ILateralTorsionalRestraintArea
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public LateralTorsionalRestraintArea()
		{
			// Defaults to continuous restraint. Spacing 0 matters only for the discrete type, and
			// both supports are created so a new instance has them set.
			RestraintType = RestraintType.Continuous;
			DiscreteSpacing = 0;
			TorsionalRestraint = new PointSupportNode();
			LateralRestraint = new PointSupportNode();
		}

		/// <summary>
		/// Corresponding plate to be restrained
		/// </summary>
		public IPlate SupportedPlate { get; set; }

		/// <summary>
		/// Line representation where plate area should be restrained that corresponds to the SupportedPlate
		/// </summary>
		public IPolyLine3D SupportedLine { get; set; }

		/// <summary>
		/// Current lateral torsional restraint type
		/// </summary>
		public RestraintType RestraintType { get; set; }

		/// <summary>
		/// Uniformly distributed spacing of restraints where RestraintType == RestraintType.Discrete
		/// </summary>
		public double DiscreteSpacing { get; set; }

		/// <summary>
		/// Torsional Restraint
		/// </summary>
		public ISupportGeneral TorsionalRestraint { get; set; }

		/// <summary>
		/// Lateral Restraint
		/// </summary>
		public ISupportGeneral LateralRestraint { get; set; }

		private string DebuggerDisplay
		{
			get
			{
				// SupportedPlate must be set, or evaluating this display throws.
				string name = String.Concat(Name, " / ", SupportedPlate.Name);
				ConnectionPartType partType = SupportedPlate.PartType;
				int id = SupportedPlate.Id;
				ICompoundConnectionPart compoundPart = SupportedPlate.Assembly;
				// A plate outside any compound part gives a null name, which formats as empty.
				string compoundName = compoundPart?.Name;
				string torsional = String.Format("{0}", TorsionalRestraint.Rx);
				string lateral = String.Format("{0}", LateralRestraint.Y);
				return String.Format("#{0} [{1}] '{2}' #{3}",
					name,
					partType,
					id,
					compoundName,
					torsional,
					lateral
				);
			}
		}
	}
}
