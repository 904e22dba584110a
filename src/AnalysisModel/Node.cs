using System;
using CI.DataModel;
using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>A node of the finite element model: a point with its id in the model.</summary>
	[Serializable]
	public class Node : Point3D, INode, IModelItem
	{
		/// <summary>The node's id: the point's own Id, so a node read as a Point3D or IPoint3D gives the same number.</summary>
		public int id { get { return base.Id; } set { base.Id = value; } }

		public Node()
		{
		}

		public Node(double x, double y, double z)
			: base(x, y, z)
		{
		}

		public Node(IPoint3D source)
			: base(source)
		{
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public int ID { get { return id; } set { id = value; } }

		public int Index { get { return id; } set { id = value; } }

		public int Number { get { return id; } set { id = value; } }

		public int LocalId { get { return id; } set { id = value; } }

		public int Key { get { return id; } set { id = value; } }

		public int GetCommon()
		{
			return id;
		}

		public int GetId()
		{
			return id;
		}

		public void SetId(int value)
		{
			id = value;
		}

		/// <summary>Id of the node's local coordinate system.</summary>
		public int LcsId { get; set; }

		public int CoordinateSystemId { get { return LcsId; } set { LcsId = value; } }

		public void SetNtype(int coordinateSystemId)
		{
			LcsId = coordinateSystemId;
		}

		/// <summary>Id of an element the node is tied to.</summary>
		public int Tag { get; set; }

		public Vector3D Direction { get; set; }

		public object Loads { get; set; }

		public object LocalCoordinateSystem { get; set; }

		public Point3D Coordinates
		{
			get { return new Point3D(X, Y, Z); }
		}

		public Point3D Coordinate
		{
			get { return Coordinates; }
		}

		public Point3D Location
		{
			get { return Coordinates; }
		}

		public Point3D Add(Vector3D v)
		{
			return new Point3D(X + v.DirectionX, Y + v.DirectionY, Z + v.DirectionZ);
		}

		/// <summary>The vector from the given node to this one.</summary>
		public Vector3D Vector3D(IPoint3D from)
		{
			return new Vector3D(X - from.X, Y - from.Y, Z - from.Z);
		}

		public double DistanceTo(IPoint3D other)
		{
			return Distance(this, other);
		}

		public double DistanceFromPoint(IPoint3D other)
		{
			return Distance(this, other);
		}

		public double GetCalcModelLength(IPoint3D other)
		{
			return Distance(this, other);
		}

		public Node Duplicate()
		{
			return (Node)MemberwiseClone();
		}

		public string Name { get; set; }

		public Guid ContainerID { get; set; }

		public void Modify()
		{
		}

		public void NotifyAllChanges()
		{
		}

		public static Vector3D operator -(IPoint3D a, Node b)
		{
			return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		public static Vector3D operator -(Point3D a, Node b)
		{
			return new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		public static double Distance(IPoint3D a, IPoint3D b)
		{
			double dx = b.X - a.X, dy = b.Y - a.Y, dz = b.Z - a.Z;
			return Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}
	}
}
