/*
 * Builds a padded bounding box, in a given local coordinate system, around a parent plate and the
 * plates listed before and after it, by transforming each outline segment's start and end points
 * into that system and inflating the box with them. The LCS, parent plate and box are exposed
 * read-only.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.Connections.Commands;
using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
	/// <summary>
	///  Internal representation of plate comnsisted of more planes
	///  boundingbox, lcs , uncolid plate
	/// </summary>
	internal class UncoiledSegmentBB
	{
		
		private BoundingBox3D boundingBox;

		internal IMatrix44 Lcs { get; private set; }
		internal IPlate ParentPlate { get; private set; }
		internal BoundingBox3D Box { get { return boundingBox; } }
		internal UncoiledSegmentBB(IMatrix44 localCS, IPlate plt, List<IPlate> platesBefore, List<IPlate> platesAfter)
		{

			// The LCS is set before any inflation because every point is transformed through it,
			// and the reserve is set on the new box before points are added.
			this.Lcs = localCS;
			boundingBox = new BoundingBox3D();
			boundingBox.ReserveValue = 0.005; // 5 mm reserve in all direct 
			this.ParentPlate = plt;
			this.InflateSinglePlate(this.ParentPlate);
			this.InflatePlates(platesAfter);
			// Both lists are iterated directly, so null lists throw; inflation only grows the box,
			// so the order of these two calls does not change the result.
			this.InflatePlates(platesBefore);
		}

		private void InflatePlates(List<IPlate> plates)
		{
			foreach (IPlate p in plates)
			{
				this.InflateSinglePlate(p);
			}
		}

		private void InflateSinglePlate(IPlate pl)
		{
			// Only segment start and end points are added, so a curved segment contributes its end
			// points alone.
			foreach (CI.Geometry3D.ISegment3D pSeg3 in pl.Geometry.Outline.Segments)
			{
				var inflatePoint = this.Lcs.TransformToLCS(pSeg3.StartPoint.ToMediaPoint());
				boundingBox.Inflate(ref inflatePoint);
				inflatePoint = this.Lcs.TransformToLCS(pSeg3.EndPoint.ToMediaPoint());
				boundingBox.Inflate(ref inflatePoint);
			}
		}
	}
}
