/*
 * Reports a tapered member with a span whose plates vary in thickness or contain holes, naming
 * that span in the message.
 */
using System;
using CI.Common.CheckMember;
using GALVENO.Services.NonConformity;
using System.Runtime.InteropServices;

namespace StructuralModelTools.NonConformity.MemberTapered
{
  [Guid("47C532F8-A91F-4B38-B872-8239AE3B9549")]
  internal class PlateThicknessChangeNonconformity : MemberTaperedNonConformityIssue
  {
    public PlateThicknessChangeNonconformity(IDesignMember designMember, int spanIndex) : base(designMember)
    {
      // With spanIndex 0, the message reads "for span 1".
      AddParam($"Thickness of one or more plates for {GetSpanName(spanIndex)} is not constant or contains hole(s)");
    }

    protected override Guid GetMyGuid()
    {
      return new Guid(typeof(PlateThicknessChangeNonconformity).GUID.ToString());
    }
  }
}
