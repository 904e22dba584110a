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

		public static bool IsShearForceTransferedByShearLug(this ShearForceTransferMethods shearForceTransferMethod) =>
			shearForceTransferMethod == ShearForceTransferMethods.ShearLug;
	}
}
