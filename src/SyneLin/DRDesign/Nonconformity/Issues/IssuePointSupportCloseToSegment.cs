namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Kind of a nonconformity found in a design model; the callers name it by its type.
    /// </summary>
    public sealed class IssuePointSupportCloseToSegment
    {
    }
}
