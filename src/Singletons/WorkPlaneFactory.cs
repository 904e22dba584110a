/*
 * Builds a work plane from a composite id with at least two ';'-separated parts, where the second
 * part is a handle that must resolve to a beam shortening; any other id yields null.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.BasicTypes;
using Autodesk.AdvanceSteel.DotNetRoots.FilerObjectToolkit.Metadata;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using PrideZa.BimApi;
using PrideZa.BimApiLink.BimApi;
using System;
using static SyneLin.OpenModel.SyneLinEnums;

namespace Singletons
{
	internal class WorkPlaneFactory : BimObjectProvider<IIdeaWorkPlane>
	{
		public WorkPlaneFactory(ModelClient modelClient) : base(modelClient)
		{
		}

		public override IIdeaWorkPlane Create(string id)
		{
			string[] items = id.Split(';');
			if (items == null || items.Length < 2)
				return null;

			IdeaWorkPlane o = new IdeaWorkPlane(id);

			Point3d basePoint;
			Vector3d xAxis, yAxis, zAxis;
			var mObjectNo = ModelClient.GetItemByHandler(items[1]);
			if (!(mObjectNo is BeamShortening mBeam))
				return null;

			(basePoint, xAxis, yAxis, zAxis) =
				ModelClient.GetItemCoordinateSystem(items[0], items[1]);

			// The normal is the cross product of the x and y axes, reversed when the shortening
			// sits at the beam's end: x (1,0,0) and y (0,1,0) give (0,0,1), or (0,0,-1) at kEnd.
			Vector3d vecZ = xAxis.CrossProduct(yAxis);
			if (mBeam.MbEnd == Beam.eEnd.kEnd)
				vecZ.Inverse();
			o.Name = ModelClient.GetPointId(basePoint);
			o.Normal = new IdeaVector3D(vecZ.X, vecZ.Y, vecZ.Z);
			xAxis.Dispose();
			yAxis.Dispose();
			return o;
		}
	}
}
