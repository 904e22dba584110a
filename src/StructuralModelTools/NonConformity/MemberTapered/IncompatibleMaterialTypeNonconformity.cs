/*
 * Reports a tapered member whose material type fails for the member as a whole although each span
 * passes alone; the message takes no span index.
 */
using System;
using CI.Common.CheckMember;
using GALVENO.Services.NonConformity;
using System.Runtime.InteropServices;

namespace StructuralModelTools.NonConformity.MemberTapered
{
  [Guid("6E5AC822-5A0E-4A63-A326-443316F654F0")]
  internal class IncompatibleMaterialTypeNonconformity : MemberTaperedNonConformityIssue
  {
    public IncompatibleMaterialTypeNonconformity(IDesignMember designMember) : base(designMember)
    {
      AddParam($"Material type not compatible between sinle span but compatible per each span individually!");
    }

    protected override Guid GetMyGuid()
    {
      // The identifier comes from the Guid attribute above, read through Type.GUID.
      return new Guid(typeof(IncompatibleMaterialTypeNonconformity).GUID.ToString());
    }
  }
}
