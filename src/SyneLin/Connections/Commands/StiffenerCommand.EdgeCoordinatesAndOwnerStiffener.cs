/*
 * Computes signed edge, extent and centroid coordinates for a section stiffener from its bounding
 * box, offsets, gap, thickness and plate angle, and defines a settable holder for the data an
 * owning stiffener carries. IsMirrored sets the sign of the edge coordinates and the right depth.
 * IsFlipped sets the sign of the extent, the centroid and the left depth.
 */
using System;
using CI.Math;
using SyneLin.Connections.Model;
using IMaterial = GALVENO.StructModel.Libraries.Material.IMaterial;

namespace SyneLin.Connections.Commands
{
	public sealed partial class StiffenerCommand : ConnectionCommandBase
	{
		private partial class SectionStiffener
		{
			#region Internal Properties

			internal double LeftEdgeCoordinate
			{
				get
				{
					if (IsRotated)
						return (IsMirrored ? -1 : 1) * (BoundingBox.Left - LeftOffset - Gap);
					// Not rotated: the edge is stretched by 1/|cos(Angle)| and pushed out by half
					// the plate width times |tan(Angle)|. For example, with an edge of -10, a
					// width of 20 and a 45° angle, -10/0.707 - 10 ≈ -24.14; at angle 0 this
					// reduces to the rotated branch.
					return (IsMirrored ? -1 : 1) * ((BoundingBox.Left - LeftOffset - Gap) / Math.Abs(Math.Cos(Angle)) - Math.Abs(0.5 * PlateWidth * Math.Tan(Angle)));
				}
			}

			internal double RightEdgeCoordinate
			{
				get
				{
					if (IsRotated)
						return (IsMirrored ? -1 : 1) * (BoundingBox.Right + RightOffset + Gap);
					return (IsMirrored ? -1 : 1) * ((BoundingBox.Right + RightOffset + Gap) / Math.Abs(Math.Cos(Angle)) + Math.Abs(0.5 * PlateWidth * Math.Tan(Angle)));
				}
			}

			internal double LeftEdgeExtent
			{
				get
				{
					var extent = (IsFlipped ? -1 : 1) * (ReferenceCoordinate + (0.5 * Thickness + Gap));
					if (IsRotated)
						return extent + Math.Abs(0.5 * PlateWidth * Math.Tan(Angle));
					return extent;
				}
			}

			internal double CentroidCoordinate
			{
				get
				{
					double upper;
					// A radius within 1e-9 of zero counts as no curve, so the bounding box bottom
					// is used instead.
					if (CurveRadius != null && !CurveRadius.Value.IsZero(1e-9))
						upper = ReferenceCoordinate + (CurveRadius.Value + Gap + 0.5 * Thickness);
					else
						upper = BoundingBox.Bottom;
					upper = (IsFlipped ? -1 : 1) * upper;

					double lower;
					if (CurveRadius != null && !CurveRadius.Value.IsZero(1e-9))
						lower = ReferenceCoordinate - (CurveRadius.Value + Gap + 0.5 * Thickness);
					else
						lower = BoundingBox.Top;
					// The absolute value makes IsFlipped the only source of this value's sign.
					lower = (IsFlipped ? -1 : 1) * Math.Abs(lower);

					if (IsRotated)
					{
						var projection = Math.Abs(0.5 * PlateWidth * Math.Tan(Angle));
						// IsUpper picks which of the two values is projected.
						return (IsUpper ? upper : lower) / Math.Abs(Math.Cos(Angle)) - projection;
					}
					return IsUpper ? upper : lower;
				}
			}

			internal double LeftSignedDepth
			{
				get { return (IsFlipped ? -1 : 1) * Depth; }
			}

			internal double RightSignedDepth
			{
				get { return (IsMirrored ? -1 : 1) * Depth; }
			}

			#endregion Internal Properties
		}

		/// <summary>
		/// Plain property bag with no checks on what is assigned.
		/// </summary>
		internal class OwnerStiffener
		{
			#region Internal Properties

			internal IScriptExecutionContext Context { get; set; }

			internal IMaterial Material { get; set; }

			internal IConnectionModel Model { get; set; }

			internal IStiffenerParam Parameters { get; set; }

			internal double Thickness { get; set; }

			internal IConnectedBeam TubeMember { get; set; }

			#endregion Internal Properties
		}
	}
}
