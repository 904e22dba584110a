using PrideZa.DataModel.Connection.Enums;
using PrideZa.DataModel.Materials;
using PrideZa.DataModel.Materials.Welding;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.DataModel.Connection.Entities
{
    /// <summary>
    /// Operation to create a stiffener
    /// </summary>
    public record StiffenerOperation : Operation
    {
        /// <summary>
        /// Member on which the <see cref="Operation"/> will be executed.
        /// </summary>
        public Member? OnMember
        {
            // The member and the target are held through SetRef/GetRef rather than in fields of
            // this record, so they are left out of the field-based Equals and GetHashCode below.
            get => GetRefNullable<Member>(nameof(OnMember));
            init => SetRef(value, nameof(OnMember));
        }

        /// <summary>
        /// Target to which the operation is bound.
        /// </summary>
        public OperationTarget? RelatedTo
        {
            get => GetRefNullable<OperationTarget>(nameof(RelatedTo));
            init => SetRef(value, nameof(RelatedTo));
        }

        /// <summary>
        /// Position of the stiffener
        /// web - flange, member - member
        /// </summary>
        private readonly PlateSide position;
        /// <summary>
        /// Position of the stiffener
        /// web - flange, member - member
        /// </summary>
        public PlateSide Position
        {
            get => position;
            init
            {
                position = value;
            }
        }

        /// <summary>
        /// Information about stiffener plate
        /// </summary>
        public PlateData? PlateData
        {
            get => GetRefNullable<PlateData>(nameof(PlateData));
            init => SetRef(value, nameof(PlateData));
        }

        /// <summary>
        /// Location to create a stiffener - left side, right side, both sides or center
        /// Makes sense if the base plate is bigger than the endpoint along x
        /// </summary>
        private readonly Location location;
        /// <summary>
        /// Location to create a stiffener - left side, right side, both sides or center
        /// Makes sense if the base plate is bigger than the endpoint along x
        /// </summary>
        public Location Location
        {
            get => location;
            init
            {
                location = value;
            }
        }

        /// <summary>
        /// Origin of the stiffener around which it is inclined - change to its x coordinate
        /// </summary>
        private readonly double positionX;
        /// <summary>
        /// Origin of the stiffener around which it is inclined - change to its x coordinate
        /// </summary>
        public double PositionX
        {
            get => positionX;
            init
            {
                positionX = value;
            }
        }

        /// <summary>
        /// Angle of inclination of the plate to its original position along base plate thickness
        /// </summary>
        private readonly double inclination;
        /// <summary>
        /// Angle of inclination of the plate to its original position along base plate thickness
        /// </summary>
        public double Inclination
        {
            get => inclination;
            init
            {
                inclination = value;
            }
        }

        /// <summary>
        /// Width of the stiffener
        /// </summary>
        private readonly double width;
        /// <summary>
        /// Width of the stiffener
        /// </summary>
        public double Width
        {
            get => width;
            init
            {
                width = value;
            }
        }

        /// <summary>
        /// Offset to top of web or member can be locally extended to the flange or end-plate - stiffener
        /// </summary>
        private readonly double offsetTop;
        /// <summary>
        /// Offset to top of web or member can be locally extended to the flange or end-plate - stiffener
        /// </summary>
        public double OffsetTop
        {
            get => offsetTop;
            init
            {
                offsetTop = value;
            }
        }

        /// <summary>
        /// Offset to bottom of web or member can be locally extended to the flange or end-plate - stiffener
        /// </summary>
        private readonly double offsetBottom;
        /// <summary>
        /// Offset to bottom of web or member can be locally extended to the flange or end-plate - stiffener
        /// </summary>
        public double OffsetBottom
        {
            get => offsetBottom;
            init
            {
                offsetBottom = value;
            }
        }

        /// <summary>
        /// Number of identical stiffeners set behind the first one - it says how many times should the stiffener be copied with a gap
        /// </summary>
        private readonly int repeatCount;
        /// <summary>
        /// Number of identical stiffeners set behind the first one - it says how many times should the stiffener be copied with a gap
        /// </summary>
        public int RepeatCount
        {
            get => repeatCount;
            init
            {
                repeatCount = value;
            }
        }

        /// <summary>
        /// Size of gap between the stiffeners, measured from the back of the first stiffener
        /// </summary>
        private readonly double gap;
        /// <summary>
        /// Size of gap between the stiffeners, measured from the back of the first stiffener
        /// </summary>
        public double Gap
        {
            get => gap;
            init
            {
                gap = value;
            }
        }

        /// <summary>
        /// Chamfered corners of the stiffener
        /// We can choose if we want to chamfer corners or not
        /// </summary>
        private readonly bool chamferedCorners;
        /// <summary>
        /// Chamfered corners of the stiffener
        /// We can choose if we want to chamfer corners or not
        /// </summary>
        public bool ChamferedCorners
        {
            get => chamferedCorners;
            init
            {
                chamferedCorners = value;
            }
        }

        /// <summary>
        /// Size of the chamfered corner
        /// </summary>
        private readonly double chamferSize;
        /// <summary>
        /// Size of the chamfered corner
        /// </summary>
        public double ChamferSize
        {
            get => chamferSize;
            init
            {
                chamferSize = value;
            }
        }

        /// <summary>
        /// Weld settings to the webs
        /// </summary>
        public WeldData? WebsWeld
        {
            // The weld settings are held through SetRef, like the other reference properties, so
            // only base.Equals and base.GetHashCode can take them into account.
            get => GetRefNullable<WeldData>(nameof(WebsWeld));
            init => SetRef(value, nameof(WebsWeld));
        }

        /// <summary>
        /// Weld settings to the flanges
        /// </summary>
        public WeldData? FlangesWeld
        {
            get => GetRefNullable<WeldData>(nameof(FlangesWeld));
            init => SetRef(value, nameof(FlangesWeld));
        }

        /// <summary>
        /// Creates an empty stiffener operation
        /// </summary>
        public StiffenerOperation()
        {
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new();
            _ = sb.Append("StiffenerOperation");
            _ = sb.Append(" { ");
            // This PrintMembers always returns true, so the space before the closing brace is
            // always written.
            if (PrintMembers(sb))
            {
                _ = sb.Append(' ');
            }
            _ = sb.Append('}');
            return sb.ToString();
        }

        /// <inheritdoc/>
        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            // A true result from the base means it wrote something, so a comma is needed before
            // this record's members.
            if (base.PrintMembers(builder))
            {
                _ = builder.Append(", ");
            }
            _ = builder.Append("OnMember = ");
            // StringBuilder.Append(object) writes nothing for a null reference, so an unset member
            // prints as an empty value after "OnMember = ".
            _ = builder.Append(OnMember);
            _ = builder.Append(", RelatedTo = ");
            _ = builder.Append(RelatedTo);
            _ = builder.Append(", Position = ");
            _ = builder.Append(Position.ToString());
            _ = builder.Append(", PlateData = ");
            _ = builder.Append(PlateData);
            _ = builder.Append(", Location = ");
            _ = builder.Append(Location.ToString());
            _ = builder.Append(", PositionX = ");
            _ = builder.Append(PositionX.ToString());
            _ = builder.Append(", Inclination = ");
            _ = builder.Append(Inclination.ToString());
            _ = builder.Append(", Width = ");
            _ = builder.Append(Width.ToString());
            _ = builder.Append(", OffsetTop = ");
            _ = builder.Append(OffsetTop.ToString());
            _ = builder.Append(", OffsetBottom = ");
            _ = builder.Append(OffsetBottom.ToString());
            _ = builder.Append(", RepeatCount = ");
            _ = builder.Append(RepeatCount.ToString());
            _ = builder.Append(", Gap = ");
            _ = builder.Append(Gap.ToString());
            _ = builder.Append(", ChamferedCorners = ");
            _ = builder.Append(ChamferedCorners.ToString());
            _ = builder.Append(", ChamferSize = ");
            _ = builder.Append(ChamferSize.ToString());
            _ = builder.Append(", WebsWeld = ");
            _ = builder.Append(WebsWeld);
            _ = builder.Append(", FlangesWeld = ");
            _ = builder.Append(FlangesWeld);
            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Multiply-add combining makes the hash depend on field order. Overflow wraps silently
            // in the default unchecked context. The order here should stay in step with Equals.
            const int factor = -1521134295;
            int hash = base.GetHashCode();
            // Only the value-type backing fields are hashed here. Any new field must be added
            // here, in Equals, in the cloning constructor and in PrintMembers, or equal records
            // could hash differently or copies could lose data.
            hash = hash * factor + EqualityComparer<PlateSide>.Default.GetHashCode(position);
            hash = hash * factor + EqualityComparer<Location>.Default.GetHashCode(location);
            // Doubles are hashed with EqualityComparer, which agrees with double.Equals as used in
            // Equals, so two NaN values hash alike and also compare equal.
            hash = hash * factor + EqualityComparer<double>.Default.GetHashCode(positionX);
            hash = hash * factor + EqualityComparer<double>.Default.GetHashCode(inclination);
            hash = hash * factor + EqualityComparer<double>.Default.GetHashCode(width);
            hash = hash * factor + EqualityComparer<double>.Default.GetHashCode(offsetTop);
            hash = hash * factor + EqualityComparer<double>.Default.GetHashCode(offsetBottom);
            hash = hash * factor + EqualityComparer<int>.Default.GetHashCode(repeatCount);
            hash = hash * factor + EqualityComparer<double>.Default.GetHashCode(gap);
            hash = hash * factor + EqualityComparer<bool>.Default.GetHashCode(chamferedCorners);
            hash = hash * factor + EqualityComparer<double>.Default.GetHashCode(chamferSize);
            return hash;
        }

        /// <inheritdoc/>
        [SuppressMessage("ReSharper", "BaseObjectEqualsIsObjectEquals", Justification = "Stack.")]
        public virtual bool Equals(StiffenerOperation? other)
        {
            // The ReferenceEquals check covers the case where both sides are the same instance.
            // Otherwise other is dereferenced only after base.Equals, so base.Equals must return
            // false for null. The EqualityContract check keeps a derived record type from
            // comparing equal to a StiffenerOperation with the same fields. Doubles use Equals
            // rather than ==, so NaN matches NaN, consistent with GetHashCode.
            return ReferenceEquals(this, other) || (base.Equals(other) && EqualityContract == other!.EqualityContract && position == other.position && location == other.location && positionX.Equals(other.positionX) && inclination.Equals(other.inclination) && width.Equals(other.width) && offsetTop.Equals(other.offsetTop) && offsetBottom.Equals(other.offsetBottom) && repeatCount == other.repeatCount && gap.Equals(other.gap) && chamferedCorners == other.chamferedCorners && chamferSize.Equals(other.chamferSize));
        }
        
        /// <summary>
        /// Cloning constructor
        /// </summary>
        /// <param name="original">original object</param>
        [SetsRequiredMembers]
        protected StiffenerOperation(StiffenerOperation original) : base(original)
        {
            position = original.position;
            location = original.location;
            positionX = original.positionX;
            inclination = original.inclination;
            width = original.width;
            offsetTop = original.offsetTop;
            offsetBottom = original.offsetBottom;
            repeatCount = original.repeatCount;
            gap = original.gap;
            chamferedCorners = original.chamferedCorners;
            chamferSize = original.chamferSize;
        }
    }
}
