/*
 * Reports a tapered member whose cross-sections at the interface of two spans are incompatible,
 * naming both spans through the base class's GetSpanName.
 */
using System;
using CI.Common.CheckMember;
using GALVENO.Services.NonConformity;
using System.Runtime.InteropServices;

namespace StructuralModelTools.NonConformity.MemberTapered
{
  [Guid("B2C059F1-D729-4F25-AFC0-DE5FFDF43853")]
  internal class IncompatibleCssAtSpanInterfaceNonconformity : MemberTaperedNonConformityIssue
  {
    public IncompatibleCssAtSpanInterfaceNonconformity(IDesignMember designMember,
      int spanIndex1,
      int spanIndex2) : base(designMember)
    {
      AddParam($"Cross-sections of {GetSpanName(spanIndex1)} and {GetSpanName(spanIndex2)} not compatible");
    }

    protected override Guid GetMyGuid()
    {
      // Type.GUID yields the value of the Guid attribute declared on this class.
      return new Guid(typeof(IncompatibleCssAtSpanInterfaceNonconformity).GUID.ToString());
    }
  }
}
