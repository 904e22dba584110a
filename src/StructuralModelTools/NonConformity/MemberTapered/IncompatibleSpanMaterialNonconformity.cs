/*
 * Reports a tapered member where one span's material is incompatible with the other spans,
 * carrying that span's index into the message.
 */
using System;
using CI.Common.CheckMember;
using GALVENO.Services.NonConformity;
using System.Runtime.InteropServices;

namespace StructuralModelTools.NonConformity.MemberTapered
{
  [Guid("0D3DB487-C9C2-4E14-A17E-78099862FDF6")]
  internal class IncompatibleSpanMaterialNonconformity : MemberTaperedNonConformityIssue
  {
    public IncompatibleSpanMaterialNonconformity(IDesignMember designMember, int spanIndex) : base(designMember)
    {
      // GetSpanName counts from one, so index 0 reads as "span 1".
      AddParam($"Material of {GetSpanName(spanIndex)} is not compatible with other spans");
    }

    protected override Guid GetMyGuid()
    {
      return new Guid(typeof(IncompatibleSpanMaterialNonconformity).GUID.ToString());
    }
  }
}
