using CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// Groups the members, plates, welds and fastener grids of a selection into joints. Member ends lying close to
	/// each other make one joint; a member whose axis runs through a joint belongs to it too; plates and fastener
	/// grids go to the nearest joint within reach and welds to the joint of the items they join.
	/// </summary>
	public class ItemsSorter
	{
		/// <summary>
		/// A node of the structural model with a member meeting there.
		/// </summary>
		public class Node
		{
			public Node(int index, Point3D point, BoundingBox3D boundingBox, Member member)
			{
				Index = index;
				Point = point;
				BoundingBox = boundingBox;
				Member = member;
			}

			public int Index { get; }

			public Point3D Point { get; }

			public BoundingBox3D BoundingBox { get; }

			public Member Member { get; }
		}

		public static Node CreateNodeToSort(int index, Point3D point, BoundingBox3D boundingBox, Member member) => new Node(index, point, boundingBox, member);

		public SorterResult Sort(SorterData data, SorterSettings settings)
		{
			List<Member> members = data.Members ?? new List<Member>();

			// member ends; ends within reach of each other are merged (union-find)
			int n = members.Count * 2;
			int[] parent = Enumerable.Range(0, n).ToArray();
			Func<int, int> find = null;
			find = i => parent[i] == i ? i : (parent[i] = find(parent[i]));
			Func<int, Point3D> end = i => i % 2 == 0 ? members[i / 2].Begin : members[i / 2].End;
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					if (i / 2 != j / 2 && Distance(end(i), end(j)) <= settings.MemberSearchFactor * (members[i / 2].Size + members[j / 2].Size))
					{
						parent[find(i)] = find(j);
					}
				}
			}

			List<Joint> joints = new List<Joint>();
			foreach (IGrouping<int, int> group in Enumerable.Range(0, n).GroupBy(find))
			{
				List<Point3D> points = group.Select(end).ToList();
				Joint joint = new Joint { Centroid = new Point3D(points.Average(p => p.X), points.Average(p => p.Y), points.Average(p => p.Z)) };
				foreach (Member member in group.Select(i => members[i / 2]).Distinct())
				{
					joint.Members.Add(member);
				}

				joint.Size = joint.Members.Max(m => m.Size);
				joints.Add(joint);
			}

			// members running through a joint
			foreach (Joint joint in joints)
			{
				foreach (Member member in members.Where(m => !joint.Members.Contains(m)).ToList())
				{
					if (DistanceToSegment(joint.Centroid, member.Begin, member.End) <= settings.MemberSearchFactor * (member.Size + joint.Size))
					{
						joint.Members.Add(member);
					}
				}
			}

			foreach (Plate plate in data.Plates ?? new List<Plate>())
			{
				AddToNearest(joints, plate.Outline.Select(p => new Point3D(p)).ToList(), settings.PlateSearchFactor, j => j.Plates.Add(plate));
			}

			foreach (FastenerGrid grid in data.FastenerGrids ?? new List<FastenerGrid>())
			{
				AddToNearest(joints, grid.Positions, settings.FastenerSearchFactor, j => j.FastenerGrids.Add(grid));
			}

			foreach (Weld weld in data.Welds ?? new List<Weld>())
			{
				Joint joint = joints.FirstOrDefault(j => Holds(j, weld.First) || Holds(j, weld.Second));
				if (joint != null)
				{
					joint.Welds.Add(weld);
				}
				else
				{
					List<Point3D> points = Points(weld.First).Concat(Points(weld.Second)).ToList();
					AddToNearest(joints, points, settings.WeldSearchFactor, j => j.Welds.Add(weld));
				}
			}

			// members tied to a joint only by its welds
			foreach (Joint joint in joints)
			{
				foreach (Weld weld in joint.Welds)
				{
					foreach (Member member in new[] { weld.First, weld.Second }.OfType<Member>())
					{
						if (!joint.Members.Concat(joint.ConnectedMembers).Any(m => Same(m, member)))
						{
							joint.ConnectedMembers.Add(member);
						}
					}
				}
			}

			// a free member end is no joint: a joint has two members, or one member with plates or fasteners
			SorterResult result = new SorterResult();
			result.Joints.AddRange(joints.Where(j => j.Members.Count > 1 || (j.Members.Count == 1 && (j.Plates.Count > 0 || j.FastenerGrids.Count > 0))));
			return result;
		}

		private static bool Holds(Joint joint, Item item) => item is Member m ? joint.Members.Any(x => Same(x, m)) : item is Plate p && joint.Plates.Any(x => x == p || Equals(x.Object, p.Object));

		/// <summary>
		/// A weld refers to its parts by items of its own: the same host object, or the same axis, is the same member.
		/// </summary>
		private static bool Same(Member a, Member b) => a == b || Equals(a.Object, b.Object) || (Distance(a.Begin, b.Begin) < 1e-6 && Distance(a.End, b.End) < 1e-6);

		private static IEnumerable<Point3D> Points(Item item)
		{
			if (item is Member m)
			{
				return new[] { m.Begin, m.End };
			}

			return item is Plate p ? p.Outline.Select(x => new Point3D(x)) : Enumerable.Empty<Point3D>();
		}

		/// <summary>
		/// Adds an item given by its points to the joint nearest to its centre, when that joint is within reach.
		/// </summary>
		private static void AddToNearest(List<Joint> joints, List<Point3D> points, double factor, Action<Joint> add)
		{
			if (points.Count == 0)
			{
				return;
			}

			Point3D centre = new Point3D(points.Average(p => p.X), points.Average(p => p.Y), points.Average(p => p.Z));
			double size = points.Max(p => Distance(p, centre));
			Joint nearest = joints.OrderBy(j => Distance(j.Centroid, centre)).FirstOrDefault();
			if (nearest != null && Distance(nearest.Centroid, centre) <= factor * (size + nearest.Size))
			{
				add(nearest);
			}
		}

		internal static double Distance(Point3D a, Point3D b)
		{
			double dx = a.X - b.X, dy = a.Y - b.Y, dz = a.Z - b.Z;
			return Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		internal static double DistanceToSegment(Point3D p, Point3D a, Point3D b)
		{
			double dx = b.X - a.X, dy = b.Y - a.Y, dz = b.Z - a.Z;
			double lengthSquared = dx * dx + dy * dy + dz * dz;
			double t = lengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy + (p.Z - a.Z) * dz) / lengthSquared));
			return Distance(p, new Point3D(a.X + t * dx, a.Y + t * dy, a.Z + t * dz));
		}
	}
}
