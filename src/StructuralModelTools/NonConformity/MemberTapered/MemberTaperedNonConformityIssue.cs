/*
 * Shared base for the tapered-member issues: it sets Error severity and a fixed description naming
 * the member, and turns zero-based span indices into one-based labels for subclass messages.
 */
using CI.Common.CheckMember;
using GALVENO.Services.NonConformity;

namespace StructuralModelTools.NonConformity.MemberTapered
{
  internal abstract class MemberTaperedNonConformityIssue : NonConformityIssue, IScopedLifetimeNonConformityIssue
  {
    private readonly string description;

    public MemberTaperedNonConformityIssue(IDesignMember designMember)
    {
      this.NCSeverity = NonConformitySeverity.Error;
      description = $"Member {designMember} is not supported";
    }

    public override string Description => description;

    protected string GetSpanName(int spanIndex)
    {
      // A negative index gives "N/A"; otherwise index 2, for example, gives "span 3".
      if (spanIndex < 0)
        return "N/A";

      return $"span {spanIndex + 1}";
    }
  }
}
