/*
 * Converts CutData into Tekla plane objects, either a CutPlane or a Fitting. Both exporters
 * resolve the cut position through the shared export context, shift it along the normal by the
 * offset in millimetres, and fill a new Plane whose two axes come from the normal. They differ
 * only in how those axes are chosen. Anything other than CutData yields null.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using PrideZa.Diagnostics;
using PrideZa.TeklaStructuresPlugin;
using System;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using PrideZa.TeklaStructuresPlugin.Exporters;

namespace App.Singletons
{
	internal class CutPlaneExporter : IExporter
	{
		private readonly IExportContext teklaContext;
		public CutPlaneExporter(IExportContext teklaContext)
		{
			this.teklaContext = teklaContext;
		}

		private readonly static IIdeaLogger log = LoggerHelper.GetTeklaLogger(nameof(CutPlaneExporter));

		public object GetTeklaStructureObject(object no)
		{
            CutData cd = no as CutData;
            if (cd != null)
			{
                Point p = new Point(teklaContext.GetTeklaStructureObject<Point>(cd.Position));

                Vector vecX = new Vector(cd.Normal.X, cd.Normal.Y, cd.Normal.Z);
                var normalVecSize = vecX.GetLength();
                // The offset is scaled by the normal as given, so the shift equals the offset
                // times the normal's length. A zero offset skips the move.
                Vector offsetVec = vecX * UnitExtensions.ToMillimetres(cd.Offset);

                // Move the cutplane
                if (offsetVec.GetLength() > 0)
				{
                    p.Translate(offsetVec.X, offsetVec.Y, offsetVec.Z);
                }

                // create axis system
                Vector axisX;
                Vector axisY;
                Vector Ytemp = new Vector(vecX.Y, -vecX.X, vecX.Z);
                Vector vecZ = vecX.Cross(Ytemp);
                // A zero result marks a degenerate vecZ. For normal (0,0,1), Ytemp is also (0,0,1)
                // and their cross product vanishes.
                if (vecZ.Normalize() > 0)
                {
                    // Crossing with the normal keeps both axes in the cut plane. For normal
                    // (1,0,0) this gives axisX (0,1,0) and axisY (0,0,1).
                    axisX = vecX.Cross(vecZ);
                    axisY = vecX.Cross(axisX);
                }
				else
				{
                    // This branch swaps Y and Z instead. For normal (0,0,1) it gives vecZ (1,0,0),
                    // axisX (0,1,0) and axisY (-1,0,0).
                    Vector YtempVector = new Vector(vecX.X, -vecX.Z, vecX.Y);
                    vecZ = vecX.Cross(YtempVector);
                    axisX = vecX.Cross(vecZ);
                    axisY = vecX.Cross(axisX);
				}

                CutPlane cp = new CutPlane();
                cp.Plane = new Plane();
                cp.Plane.Origin = p;
                cp.Plane.AxisX = axisX;
                cp.Plane.AxisY = axisY;

                return cp;
            }

            return null;
		}
	}

	internal class FittingExporter : IExporter
	{
		private readonly IExportContext teklaContext;
		public FittingExporter(IExportContext teklaContext)
		{
			this.teklaContext = teklaContext;
		}

		private readonly static IIdeaLogger log = LoggerHelper.GetTeklaLogger(nameof(FittingExporter));

		public object GetTeklaStructureObject(object no)
		{
            CutData cd = no as CutData;
            if (cd != null)
            {

                Point p = new Point(teklaContext.GetTeklaStructureObject<Point>(cd.Position));

                Vector vecX = new Vector(cd.Normal.X, cd.Normal.Y, cd.Normal.Z);
                var normalVecSize = vecX.GetLength();
                Vector offsetVec = vecX * UnitExtensions.ToMillimetres(cd.Offset);

                // Move the cutplane
                if (offsetVec.GetLength() > 0)
                {
                    p.Translate(offsetVec.X, offsetVec.Y, offsetVec.Z);
                }

                // create axis system
                Vector rotatedVec = ArcGeometryHelper.RandomRotatedVector(vecX);
                Vector unitVecY = vecX.Cross(rotatedVec);
                var normVecY = unitVecY.GetLength();


                Fitting cp = new Fitting();

                cp.Plane = new Plane();
                cp.Plane.Origin = p;
                // X is the vector from RandomRotatedVector, and Y is the normal crossed with it,
                // so Y is perpendicular to both the normal and X.
                cp.Plane.AxisX = rotatedVec;
                cp.Plane.AxisY = unitVecY;
                return cp;
            }

            return null;
		}
	}
}
