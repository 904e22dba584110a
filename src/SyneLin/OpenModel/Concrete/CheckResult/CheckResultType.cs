namespace SyneLin.OpenModel.Concrete.CheckResult
{
    /// <summary>Kind of a list of check results; the two converters name the kinds two ways.</summary>
    public enum CheckResultType
    {
        ResistenceTotal,
        ResistenceDiagramCapacity,
        ResistenceShear,
        ResistenceTorsion,
        ResistenceInteraction,
        SLSStressLimitation,
        SLSCrackWidth,
        ResistenceFatigue,
        Detailing,
        SLSStiffness,
        EC2_ResULSResponse = ResistenceTotal,
        EC2_ResULSDiagramCapacity = ResistenceDiagramCapacity,
        EC2_ResULSShear = ResistenceShear,
        EC2_ResULSTorsion = ResistenceTorsion,
        EC2_ResULSInteraction = ResistenceInteraction,
        EC2_ResULSStressLimitation = SLSStressLimitation,
        EC2_ResULSCrackWidth = SLSCrackWidth,
        AllFatigues = ResistenceFatigue,
        EC2_ResULSDetailing = Detailing,
        EC2_ResULSStiffness = SLSStiffness,
    }
}
