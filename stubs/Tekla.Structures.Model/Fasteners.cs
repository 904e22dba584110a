// Stands in for the Tekla Structures API's bolt groups and welds (host program's API, not rebuilt).
// Inserting one records it as a child of the parts it joins.
using System.Collections;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class BoltGroup : ModelObject
    {
        public enum BoltTypeEnum
        {
            BOLT_TYPE_SITE,
            BOLT_TYPE_WORKSHOP,
        }

        public enum BoltHoleTypeEnum
        {
            HOLE_TYPE_OVERSIZED,
            HOLE_TYPE_SLOTTED,
        }

        public enum BoltRotateSlotsEnum
        {
            ROTATE_SLOTS_ODD,
            ROTATE_SLOTS_EVEN,
            ROTATE_SLOTS_PARALLEL,
        }

        public enum BoltThreadInMaterialEnum
        {
            THREAD_IN_MATERIAL_YES,
            THREAD_IN_MATERIAL_NO,
        }

        public Part PartToBoltTo { get; set; }

        public Part PartToBeBolted { get; set; }

        public ArrayList OtherPartsToBolt { get; set; } = new ArrayList();

        public double BoltSize { get; set; }

        public string BoltStandard { get; set; } = string.Empty;

        public BoltTypeEnum BoltType { get; set; }

        public BoltHoleTypeEnum HoleType { get; set; }

        public BoltRotateSlotsEnum RotateSlots { get; set; }

        public BoltThreadInMaterialEnum ThreadInMaterial { get; set; }

        public Point FirstPosition { get; set; } = new Point();

        public Point SecondPosition { get; set; } = new Point();

        public Position Position { get; set; } = new Position();

        public Offset StartPointOffset { get; set; } = new Offset();

        public Offset EndPointOffset { get; set; } = new Offset();

        /// <summary>Positions of the single bolts (Point); the program computes them from the
        /// distances, here a test or the code fills them.</summary>
        public ArrayList BoltPositions { get; set; } = new ArrayList();

        public double Length { get; set; }

        public double CutLength { get; set; }

        public double ExtraLength { get; set; }

        public double Tolerance { get; set; }

        public double HoleSize1 { get; set; }

        public double SlottedHoleX { get; set; }

        public double SlottedHoleY { get; set; }

        public bool Bolt { get; set; } = true;

        public bool ConnectAssemblies { get; set; }

        public bool Washer1 { get; set; }

        public bool Washer2 { get; set; }

        public bool Washer3 { get; set; }

        public bool Nut1 { get; set; }

        public bool Nut2 { get; set; }

        public bool Hole1 { get; set; }

        public bool Hole2 { get; set; }

        public bool Hole3 { get; set; }

        public bool Hole4 { get; set; }

        public bool Hole5 { get; set; }

        public ArrayList GetOtherPartsToBolt() => new ArrayList(OtherPartsToBolt);

        public override bool Insert()
        {
            if (!base.Insert())
            {
                return false;
            }

            PartToBoltTo?.Children.Add(this);
            if (PartToBeBolted != null && PartToBeBolted != PartToBoltTo)
            {
                PartToBeBolted.Children.Add(this);
            }

            return true;
        }
    }

    public class BoltArray : BoltGroup
    {
        private readonly ArrayList distX = new ArrayList();
        private readonly ArrayList distY = new ArrayList();

        public bool AddBoltDistX(double distance)
        {
            distX.Add(distance);
            return true;
        }

        public bool AddBoltDistY(double distance)
        {
            distY.Add(distance);
            return true;
        }
    }

    public abstract class BaseWeld : ModelObject
    {
        public enum WeldTypeEnum
        {
            WELD_TYPE_NONE,
            WELD_TYPE_FILLET,
            WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT,
            WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
            WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT,
            WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
            WELD_TYPE_BEVEL_BACKING,
        }

        public ModelObject MainObject { get; set; }

        public ModelObject SecondaryObject { get; set; }

        public WeldTypeEnum TypeAbove { get; set; }

        public WeldTypeEnum TypeBelow { get; set; }

        public double SizeAbove { get; set; }

        public double SizeBelow { get; set; }

        public WeldTypeEnum WeldTypeTransverse { get => TypeAbove; set => TypeAbove = value; }

        public WeldTypeEnum WeldTypeLongitudinal { get => TypeBelow; set => TypeBelow = value; }

        public double SizeAbovePlane { get => SizeAbove; set => SizeAbove = value; }

        public double SizeBelowPlane { get => SizeBelow; set => SizeBelow = value; }

        public override bool Insert()
        {
            if (!base.Insert())
            {
                return false;
            }

            MainObject?.Children.Add(this);
            if (SecondaryObject != null && SecondaryObject != MainObject)
            {
                SecondaryObject.Children.Add(this);
            }

            return true;
        }
    }

    public class Weld : BaseWeld
    {
    }
}
