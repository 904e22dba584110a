/*
 * Reports a tapered member where one span's cross-section is incompatible with the other spans,
 * turning the span index into readable text through the base class.
 */
using System;
using CI.Common.CheckMember;
using GALVENO.Services.NonConformity;
using System.Runtime.InteropServices;

namespace StructuralModelTools.NonConformity.MemberTapered
{
  [Guid("66EC2274-76C8-479E-BEBF-CEDBE2B62BB5")]
  internal class IncompatibleCssTypeNonconformity : MemberTaperedNonConformityIssue
  {
    public IncompatibleCssTypeNonconformity(
      IDesignMember designMember, 
      int spanIndex) : base(designMember)
    {
      // A negative spanIndex makes this read "Cross-section of N/A".
      AddParam($"Cross-section of {GetSpanName(spanIndex)} is not compatible with other spans");
    }

    protected override Guid GetMyGuid()
    {
      return new Guid(typeof(IncompatibleCssTypeNonconformity).GUID.ToString());
    }
  }
}
