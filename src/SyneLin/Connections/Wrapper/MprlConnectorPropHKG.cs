using System;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.HKG;

namespace SyneLin.Connections.Wrapper
{
	///<summary>
	///Data class for the MPRL connector properties with an HKG bolt grade.
	///</summary>

	public class MprlConnectorPropHKG : MprlConnectorProp
    {
		IMatBoltGradeHKG HKGboltGrade;

		#region constructors

		/// <summary>
		/// Creates the connector properties from a bolt assembly with an HKG bolt grade.
		/// </summary>
		/// <param name="boltAssembly">The bolt assembly from the structural material database.</param>
		public MprlConnectorPropHKG(IBoltAssembly boltAssembly) : base(boltAssembly)
		{
			if (boltAssembly == null)
				throw new ArgumentNullException(nameof(boltAssembly));
			if (boltAssembly.Metric == null)
				throw new ArgumentNullException(nameof(boltAssembly));
			// The base constructor has already run its checks, and this stricter test limits the
			// grade to IMatBoltGradeHKG, a narrower set than the base class accepts.
			if (!(boltAssembly.Metric is IMatBoltGradeHKG))
				throw new ArgumentNullException(string.Format("{0} must be of type IMatBoltGrade!", boltAssembly.Metric.GetType().Name));

			// The test above guarantees that this cast succeeds, so the field is never null after
			// construction.
			HKGboltGrade = boltAssembly.Metric as IMatBoltGradeHKG;
		}

		#endregion

		/// <summary>
		/// Each strength is read from the grade on every access and is never cached.
		/// </summary>
		public double ProofTension => HKGboltGrade.Pt;

		public double ProofShear => HKGboltGrade.Ps;

		public double ProofBearing => HKGboltGrade.Pbb;
	}   
}
