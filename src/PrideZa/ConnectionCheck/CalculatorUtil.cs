using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionCheck
{
	/// <summary>
	/// Tests on how a base plate bears on the concrete and how its shear passes into the block,
	/// shared by the checks and the report.
	/// </summary>
	public static class CalculatorUtil
	{
		public static bool IsBasePlateContactGap(BasePlateContactType basePlateContactType) => basePlateContactType == BasePlateContactType.Gap;

		/// <summary>
		/// Mortar between plate and block, and a grout layer of some thickness.
		/// </summary>
		public static bool IsMortarContactTypeWithNonZeroGrout(BasePlateContactType basePlateContactType, double groutThickness) =>
			basePlateContactType == BasePlateContactType.Mortar && groutThickness > 0.0;

		/// <summary>
		/// A characteristic cube strength f_cu,k from 45 to 60 MPa enters the Chinese anchor
		/// resistances reduced by 0.95 (stress in Pa).
		/// </summary>
		public static bool UseReductionForConcreteCompressionStrengthCHN(double concreteCubeStrength) =>
			concreteCubeStrength >= 45e6 && concreteCubeStrength <= 60e6;

		public static bool IsShearForceTransferedByShearLug(this ShearForceTransferMethods shearForceTransferMethod) =>
			shearForceTransferMethod == ShearForceTransferMethods.ShearLug;

		/// <summary>
		/// Resultant shear of each entry: the in-plane components Qy and Qz added as a vector.
		/// </summary>
		public static IList<double> CalculateShearForces(BoltInternalForcesShearPlanes forces) =>
			forces.Select(f => Math.Sqrt(f.Qy * f.Qy + f.Qz * f.Qz)).ToList();

		/// <summary>
		/// Force each entry bears on the plate hole: the resultant shear that passes through it.
		/// </summary>
		public static IList<double> CalculateBearForces(BoltInternalForcesShearPlanes forces) => CalculateShearForces(forces);
	}
}
