namespace SyneLin.DRDesign
{
    /// <summary>
    /// From which end a tendon is stressed.
    /// </summary>
    public enum PrestressingFromType
    {
        Beginning,
        End,
        BothEndsFirstAnchoringFromBeginning,
        BothEndsFirstAnchoringFromEnd,
    }
}
