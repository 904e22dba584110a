/*
 * Reports a tapered member whose section differs between two spans, building the message from both
 * span indices and identifying the issue by the class's Guid attribute.
 */
using CI.Common.CheckMember;
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace StructuralModelTools.NonConformity.MemberTapered
{
    [Guid("5428C77F-2D1A-487F-A219-B95BCD8BA88A")]
    internal class DifferentCssHeightAtSpanInterfaceNonconformity : MemberTaperedNonConformityIssue
    {
        public DifferentCssHeightAtSpanInterfaceNonconformity(IDesignMember designMember, int spanIndex1, int spanIndex2) : base(designMember)
        {
            SetMessage("Section is different at span " + spanIndex1 + " and span " + spanIndex2);
        }

        protected override Guid GetMyGuid()
        {
            // Type.GUID yields the value of the Guid attribute above the class, so editing that
            // attribute changes this issue's identity.
            return typeof(DifferentCssHeightAtSpanInterfaceNonconformity).GUID;
        }
    }
}
