namespace PrideZa.SteelCommon.PresentationLogic.CodeReferences
{
	/// <summary>
	/// Clauses of the design codes in common that the report cites, looked up through ICodeReferenceProvider.
	/// </summary>
	public enum ReferenceCommon
	{
		AISC_360_16_RHS,
		AISC_360_16_SHS,
		Anchors_SlipEndY_L11,
		CapacityDesign,
		ConcreteFrictionCoeff,
		HSS_YieldStrengthLimit,
		ImperfectionFactor,
		InstallationRequirements,
		LocalDeformationLimit,
		OverStrengthFactor,
		ProductQualification,
		S_EN_1993_1_1_Table_3_8,
		S_EN_1993_1_2,
		S_EN_1998_1,
		Shear,
	}
}
