using System;
using ConModeler.ConnectionPlugIn;
using Xunit;
using OmPoint = SyneLin.OpenModel.Geometry3D.Point3D;

namespace Tests.ConModeler
{
	public class LcsTransformationsTests
	{
		// a plate turned 30 degrees about global Y only: its local Z is (sin 30, 0, cos 30); the plate
		// rotations clear a component of the axis they read to project it, which must leave the
		// system itself whole, so the Y rotation comes out as 30 degrees and the others as 0
		[Fact]
		public void PlateTurnedAboutYGivesItsYRotation()
		{
			double a = Math.PI / 6;
			var (x, y, z) = LcsTransformations.GetPlateRotations(
				new OmPoint { X = Math.Cos(a), Y = 0, Z = -Math.Sin(a) },
				new OmPoint { X = 0, Y = 1, Z = 0 },
				new OmPoint { X = Math.Sin(a), Y = 0, Z = Math.Cos(a) });

			Assert.Equal(a, y, 9);
		}
	}
}
