/*
 * Reports a tapered member whose cross-section type is unsupported, naming the cross-section in
 * the message by its string form.
 */
using System;
using CI.Common.CheckMember;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries.CrossSection;
using System.Runtime.InteropServices;

namespace StructuralModelTools.NonConformity.MemberTapered
{
  [Guid("9688A0ED-E780-45EA-8AC9-117BD4C4B6DD")]
  internal class UnsupportedCssTypeNonconformity : MemberTaperedNonConformityIssue
  {
    public UnsupportedCssTypeNonconformity(IDesignMember designMember, ICrossSection crossSection) : base(designMember)
    {
      // Interpolation calls the cross-section's ToString, so this text depends on how the
      // ICrossSection implementation formats itself.
      AddParam($"Cross-section {crossSection} is not supported");
    }

    protected override Guid GetMyGuid()
    {
      return new Guid(typeof(UnsupportedCssTypeNonconformity).GUID.ToString());
    }
  }
}
