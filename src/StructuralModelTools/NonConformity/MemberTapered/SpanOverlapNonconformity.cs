/*
 * Reports overlapping geometry between two spans of a tapered member, flagged as a warning rather
 * than an error.
 */
using System;
using CI.Common.CheckMember;
using GALVENO.Services.NonConformity;
using System.Runtime.InteropServices;

namespace StructuralModelTools.NonConformity.MemberTapered
{
  [Guid("70F5F540-8962-48EF-A29F-627F2213ACCB")]
  internal class SpanOverlapNonconformity : MemberTaperedNonConformityIssue
  {
    public SpanOverlapNonconformity(IDesignMember designMember, int spanIndex1, int spanIndex2) : base(designMember)
    {
      // This runs after the base constructor has set Error, so it replaces that severity with
      // Warning for this issue alone.
      this.NCSeverity = NonConformitySeverity.Warning;
      AddParam($"Span {GetSpanName(spanIndex1)} and {GetSpanName(spanIndex2)} geometry overlaps");
    }

    protected override Guid GetMyGuid()
    {
      return new Guid(typeof(SpanOverlapNonconformity).GUID.ToString());
    }
  }
}
