/*
 * Links a check position and a slice position in both directions. This object holds the slice
 * position, and the slice position points back through its CheckPositon property. The back link is
 * set when the object is constructed with a position and again after it is loaded.
 */
namespace GALVENO.Prestress.TendonDesignerProject
{
    using GALVENO.Services.Common;
    using System;

    [Obsolete]
    internal class CheckDesignBeamPosition : CheckPositionBase, ICheckDesignBeamPosition, GALVENO.StructModel.Structure.ICheckPosition, CI.DataModel.IModelItem, IComparable
    {
        private ISlicePosition position;

        public CheckDesignBeamPosition()
        {
        }

        public CheckDesignBeamPosition(ISlicePosition position)
        {
            this.position = position;
            (position as SlicePosition).CheckPositon = this;
        }

        public ISlicePosition Position
        {
            get => 
                this.position;
            internal set => 
                this.position = value;
        }

        public override void OnLoad()
        {
            base.OnLoad();
            // The back link is set again after loading because only the constructor sets it.
            // Objects made with the parameterless constructor and no position skip this step.
            if (this.position != null)
            {
                (this.position as SlicePosition).CheckPositon = this;
            }
        }
    }
}
