namespace CI.Connections.Data.Detailing
{
	/// <summary>
	/// Which detailing rule a detailing check tests (spacing and edge distances, plate thickness,
	/// weld size and length, mixed fasteners, pin distances, anchor proportions).
	/// </summary>
	public enum DetailingCheckType
	{
		Bolt2BoltTooSmall,
		Bolt2EgdeTooSmall,
		BoltBearingOppositeSpacing,
		BoltGripTooBig,
		TooSmallPlateThicknessForBolts,
		TooBigPlateThicknessForBoltsDuctility,
		PreloadedBoltsAndBearingBoltsUsed,
		BearingBoltsAndWeldsUsed,
		FastenersYieldStrengthShallBeGreaterThanMemberStrength,
		WeldTooSmall,
		WeldTooSmallCrackingAssessmentDependent,
		WeldTooSmallDuctility,
		WeldTooLarge,
		WeldTooLargeForLapJoint,
		WeldTooLargeDeepPenetrationNecessary,
		WeldLengthTooShort,
		TooSmallPlateThicknessForWelds,
		MaximumUltimateStrength,
		PinMinimumClearEdgeDistance,
		PinMinimumClearEndDistance,
		MinimumLengthToDiameterRatioForHeadedStudAnchor,
		MaximumDiameterForHeadedStudAnchor,
		MinimumStraightExtensionLengthForReinforcementAnchor,
	}
}
