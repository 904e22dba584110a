using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
	/// <summary>
	/// The local coordinate system of a rebar parent (point, polyline, member or design member) at a
	/// position along its path: the frame there, the normal of the parent member and the eccentricity
	/// of the frame given in its own axes.
	/// </summary>
	public class LCSysAtPath
	{
		private IMatrix44 matrix = new Matrix44();

		public LCSysAtPath()
		{
		}

		public LCSysAtPath(IMatrix44 matrix)
		{
			InitInfo(matrix, null);
		}

		/// <summary>
		/// The system of the parent at the relative position along its path; the first one where the
		/// path has two systems there (a kink).
		/// </summary>
		public LCSysAtPath(IRebarParentElementBase rebarParentElement, double relativePosition)
		{
			Position = relativePosition;
			LCSysAtPath first = Reinforcement3DOperations.GetLCSysRebarParentElementFirstItem(rebarParentElement, relativePosition);
			if (first != null)
			{
				InitInfo(first.matrix, first.Normal);
				AsLocal = first.AsLocal;
			}
		}

		/// <summary>Relative position along the path of the parent.</summary>
		public double Position { get; set; }

		/// <summary>Normal of the parent member at the position.</summary>
		public Vector3D Normal { get; set; }

		/// <summary>Eccentricity of the frame, in its local axes.</summary>
		public Vector3D AsLocal { get; set; } = new Vector3D(0, 0, 0);

		/// <summary>Origin of the frame on the path.</summary>
		public IPoint3D Origin
		{
			get => matrix.Origin;
			set => matrix.Origin = value;
		}

		/// <summary>Unit direction of the local x axis (along the path).</summary>
		public Vector3D UnityX => matrix.AxisX;

		/// <summary>The frame at the path point: its origin is the point, its axes the local axes.</summary>
		public IMatrix44 TransformationMatrix => new Matrix44(matrix);

		/// <summary>The axes of the frame at the global origin: it turns an offset given in the local axes into a global offset.</summary>
		public IMatrix44 TransformationMatrixInverted => new Matrix44(new Point3D(0, 0, 0), matrix.AxisX, matrix.AxisY, matrix.AxisZ);

		/// <summary>The frame moved by its eccentricity.</summary>
		public IMatrix44 ResultTransformationMatrix
		{
			get
			{
				Matrix44 result = new Matrix44(matrix);
				Vector3D ecc = matrix.TransformToGCS(AsLocal ?? new Vector3D(0, 0, 0));
				result.Origin = new Point3D(matrix.Origin.X + ecc.DirectionX, matrix.Origin.Y + ecc.DirectionY, matrix.Origin.Z + ecc.DirectionZ);
				return result;
			}
		}

		/// <summary>The frame on the path itself.</summary>
		public IMatrix44 ResultTransformationMatrixWithoutEcc => new Matrix44(matrix);

		public void InitInfo(IMatrix44 lcs, Vector3D normal)
		{
			matrix = lcs != null ? new Matrix44(lcs) : new Matrix44();
			Normal = normal;
		}

		/// <summary>The resulting frame at the path position.</summary>
		public IMatrix44 GetLCSysAtPath()
		{
			return ResultTransformationMatrix;
		}

		/// <summary>Coordinates of a global point in the frame moved by its eccentricity.</summary>
		public IPoint3D Transform(IPoint3D point)
		{
			return ResultTransformationMatrix.TransformToLCS(point);
		}

		/// <summary>Coordinates of a global point in the frame on the path itself.</summary>
		public IPoint3D TransformWithoutEcc(IPoint3D point)
		{
			return matrix.TransformToLCS(point);
		}

		/// <summary>Global position of a point given in the section plane of this system.</summary>
		public IPoint3D TransformToSection(IPoint3D local)
		{
			return ResultTransformationMatrix.TransformToGCS(local);
		}

		/// <summary>Global components of a direction given in this system.</summary>
		public IPoint3D TransformDirectionToSection(Vector3D local)
		{
			Vector3D global = matrix.TransformToGCS(local);
			return new Point3D(global.DirectionX, global.DirectionY, global.DirectionZ);
		}
	}
}
