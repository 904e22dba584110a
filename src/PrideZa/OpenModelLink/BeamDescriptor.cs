using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.Connection;
using Media3D = System.Windows.Media.Media3D;

namespace PrideZa.OpenModelLink
{
	/// <summary>A member of the connection: its open model data, axis, connected end and placement.</summary>
	internal class BeamDescriptor
	{
		public string Name { get; set; }

		public BeamData BeamOM { get; set; }

		/// <summary>The structural model member, for members of the model.</summary>
		public IDesignMember Beam { get; set; }

		/// <summary>The first element of an added or negative member.</summary>
		public SyneLin.OpenModel.Model.Element1D FirstElement { get; set; }

		public Point3D StartPoint { get; set; }

		public Point3D EndPoint { get; set; }

		public BeamEnd ConnectedEnd { get; set; }

		/// <summary>The member passes through the connection.</summary>
		public bool IsContinuous { get; set; }

		public bool IsOpositeOrient { get; set; }

		public double RotationX { get; set; }

		public Matrix44 LcsOriginalMatrix { get; set; }

		public double EccentricityX { get; set; }

		public double EccentricityY { get; set; }

		public double EccentricityZ { get; set; }

		public double Length { get; set; }

		/// <summary>Offset of the connected end from the connection point.</summary>
		public Media3D.Point3D InsertPoint { get; set; }

		public Media3D.Vector3D CentOfGravityOffsetGCS { get; set; }

		public SyneLin.OpenModel.Material.Material Material { get; set; }

		public ICrossSection CrossSection { get; set; }
	}
}
