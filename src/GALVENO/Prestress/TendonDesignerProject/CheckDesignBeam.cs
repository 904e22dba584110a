/*
 * Declares a design-check beam whose behaviour all comes from CheckMemberBase, specialised to
 * ICheckDesignBeamPosition positions; its constructor only passes the validator on to the base.
 */
namespace GALVENO.Prestress.TendonDesignerProject
{
    using GALVENO.Services.Common;
    using System;

    [Obsolete]
    internal class CheckDesignBeam : CheckMemberBase<ICheckDesignBeamPosition>, ICheckDesignBeam, GALVENO.StructModel.Structure.ICheckMember<ICheckDesignBeamPosition>, GALVENO.StructModel.Structure.IDesignGroup, CI.DataModel.IModelItem, IComparable, GALVENO.StructModel.Structure.ICheckMember, CI.DataModel.IMemberAttributes, ICloneable, GALVENO.StructModel.Structure.ICheckDesignBeamBase
    {
        public CheckDesignBeam(IValidator validator) : base(validator)
        {
        }
    }
}
