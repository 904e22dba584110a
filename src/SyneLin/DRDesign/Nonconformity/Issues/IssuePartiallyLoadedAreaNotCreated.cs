namespace SyneLin.DRDesign.Nonconformity.Issues
{
    /// <summary>
    /// Kind of a nonconformity found in a design model; the callers name it by its type.
    /// </summary>
    public sealed class IssuePartiallyLoadedAreaNotCreated
    {
        /// <summary>Key under which the model's checking keeps the elements this issue is attached to.</summary>
        public const string Key = nameof(IssuePartiallyLoadedAreaNotCreated);
    }
}
