/*
 * Sorts the members meeting at a connection into numbered direction classes relative to a local
 * coordinate system. ClassifyBeams reads three axis vectors from the matrix, plus three
 * counterparts built from them with -1d. For each member it takes the angle between the member's
 * direction and all six vectors, then walks an ordered chain of angle-range tests. The first test
 * a member passes decides its class index and resource-string label, and the later tests are
 * skipped for that member. Members that pass no test are left out, so the returned list can be
 * shorter than the input but keeps the input order.
 */
using System;
using System.Collections.Generic;
using CI.Geometry3D;
using Singletons;

namespace SyneLin.Connections.Topology
{
	public partial class ConTypologyFactory : IConTypologyFactory
	{
		/// <summary>
		/// Returns one tuple per classified member: the class index, a label read from
		/// MessageResources, and the member itself. Several members can share an index, and the
		/// indices produced run from 0 to 24. An empty members list gives an empty result, and a
		/// null one fails at members.Count.
		/// </summary>
		private List<(int index, string fromMemberDir, ClassifiedBeam member)> ClassifyBeams(IMatrix44 localCoordSystem, List<ClassifiedBeam> members)
		{
			// identify connected members
			var xDirConMain = Sentinel10.Call(localCoordSystem);
			var yDirConMain = InstanceHolder83.Call(localCoordSystem);
			var zDirConMain = InstanceHolder1164.Call(localCoordSystem);
			// Each counterpart comes from a fresh axis call combined with -1d. Beta, Delta and
			// Theta below are measured against these counterparts, while Alfa, Gamma and Epsilon
			// use the plain axes.
			var xDirRedConMainNeg = SingletonHolder1293.Invoke(Sentinel10.Call(localCoordSystem), -1d);
			var yDirRedConMainNeg = SingletonHolder1293.Invoke(InstanceHolder83.Call(localCoordSystem), -1d);
			var zDirRedConMainNeg = SingletonHolder1293.Invoke(InstanceHolder1164.Call(localCoordSystem), -1d);

			var connectedMembers = new List<(int index, string fromMemberDir, ClassifiedBeam member)>();
			for (int iMem = 0; iMem < members.Count; iMem++)
			{
				// classify all members according to the angles with local coordination system XYZ
				var mem = members[iMem];
				// The member direction is passed through DefaultHolder108 first, and all six
				// angles below come from this one vector.
				var vectorMem = DefaultHolder108.Invoke(Holder034.Call(mem).Direction);

				// Dot products are rounded to nine decimals because Math.Acos returns NaN outside
				// [-1, 1]. A drifted value such as 1.0000000002 becomes 1.0 and gives an angle of
				// 0, and a dot of 0 gives π/2, about 1.5708 rad. All angles are in radians within
				// [0, π].
				double angleAlfaMem = Math.Acos(Math.Round(VectorDotProduct.Invoke(vectorMem, xDirConMain), 9));
				double angleBetaMem = Math.Acos(Math.Round(VectorDotProduct.Invoke(vectorMem, xDirRedConMainNeg), 9));
				double angleGammaMem = Math.Acos(Math.Round(VectorDotProduct.Invoke(vectorMem, yDirConMain), 9));
				double angleDeltaMem = Math.Acos(Math.Round(VectorDotProduct.Invoke(vectorMem, yDirRedConMainNeg), 9));
				double angleEpsilonMem = Math.Acos(Math.Round(VectorDotProduct.Invoke(vectorMem, zDirConMain), 9));
				double angleThetaMem = Math.Acos(Math.Round(VectorDotProduct.Invoke(vectorMem, zDirRedConMainNeg), 9));


				// +x direction

				if (Marker056.Invoke(angleAlfaMem, FiveDegreesInRadians, 1e-06))
				{
					// +x, 0 deg
					connectedMembers.Add((0, MessageResources.GetString(12701), mem));
					// Every accepted branch ends with continue, so a member is added at most once
					// and the order of the tests sets the priority. Moving a block changes which
					// class wins when two blocks' ranges overlap.
					continue;
				}

				// This beta test also yields index 0, so members passing either x test share one
				// index and differ only by label.
				if (Marker056.Invoke(angleBetaMem, FiveDegreesInRadians, 1e-06))
				{
					// +x, 180 deg
					connectedMembers.Add((0, MessageResources.GetString(12706), mem));
					continue;
				}

				// +y direction

				if (Marker056.Invoke(angleGammaMem, Degrees10, 1e-06))
				{
					// +y, 0 deg
					connectedMembers.Add((1, MessageResources.GetString(12711), mem));
					continue;
				}

				if (Marker056.Invoke(angleDeltaMem, Degrees10, 1e-06))
				{
					// +y, 180 deg
					connectedMembers.Add((2, MessageResources.GetString(12716), mem));
					continue;
				}

				// +z direction

				if (Marker056.Invoke(angleEpsilonMem, Degrees10, 1e-06))
				{
					// +z, 0 deg
					connectedMembers.Add((3, MessageResources.GetString(12721), mem));
					continue;
				}

				if (Marker056.Invoke(angleThetaMem, Degrees10, 1e-06))
				{
					// +z, 180 deg
					connectedMembers.Add((4, MessageResources.GetString(12726), mem));
					continue;
				}

				// Indices 5 to 24 each combine one x-angle (alfa or beta), one y-angle (gamma or
				// delta) and one z-angle (epsilon or theta). Most blocks check each angle against
				// a pair of bounds, the first through SelfHolder0292 and the second through
				// Marker056, and every check in a block must pass.
				if (SelfHolder0292.Invoke(angleAlfaMem, MidAngle, 1e-06))
				{
					// This check on alfa alone uses tolerance 1e-05, where the other checks in the
					// method use 1e-06 or 1e-10.
					if (Marker056.Invoke(angleAlfaMem, MaxAngle, 1e-05))
					{
						if (SelfHolder0292.Invoke(angleGammaMem, Degrees10, 1e-06))
						{
							if (Marker056.Invoke(angleGammaMem, MidAngle, 1e-06))
							{
								if (SelfHolder0292.Invoke(angleEpsilonMem, Degrees10, 1e-06))
								{
									if (Marker056.Invoke(angleEpsilonMem, MidAngle, 1e-06))
									{
										connectedMembers.Add((5, MessageResources.GetString(12731), mem));
										continue;
									}
								}
							}
						}
					}
				}

				// Index 6 uses InstanceHolder10910 and InstanceHolder1432 with tolerance 1e-10
				// instead of the helper pair used elsewhere. It bounds gamma by Degrees85 and
				// theta by MidAngle.
				if (InstanceHolder10910.Invoke(angleAlfaMem, MidAngle, 1e-10) && InstanceHolder1432.Invoke(angleAlfaMem, MaxAngle, 1e-10))
				{
					if (InstanceHolder10910.Invoke(angleGammaMem, Degrees10, 1e-10) && InstanceHolder1432.Invoke(angleGammaMem, Degrees85, 1e-10))
					{
						if (InstanceHolder10910.Invoke(angleThetaMem, Degrees10, 1e-10))
						{
							if (InstanceHolder1432.Invoke(angleThetaMem, MidAngle, 1e-10))
							{
								connectedMembers.Add((6, MessageResources.GetString(12740), mem));
								continue;
							}
						}
					}
				}

				// Indices 7 and 8 share the alfa range of index 5 but read delta instead of gamma.
				// Index 7 bounds delta by Degrees85 and pairs it with epsilon, while index 8
				// bounds delta by MidAngle and pairs it with theta.
				if (SelfHolder0292.Invoke(angleAlfaMem, MidAngle, 1e-06))
				{
					if (Marker056.Invoke(angleAlfaMem, MaxAngle, 1e-06))
					{
						if (SelfHolder0292.Invoke(angleDeltaMem, Degrees10, 1e-06))
						{
							if (Marker056.Invoke(angleDeltaMem, Degrees85, 1e-06))
							{
								if (SelfHolder0292.Invoke(angleEpsilonMem, Degrees10, 1e-06) && Marker056.Invoke(angleEpsilonMem, MidAngle, 1e-06))
								{
									connectedMembers.Add((7, MessageResources.GetString(12749), mem));
									continue;
								}
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleAlfaMem, MidAngle, 1e-06))
				{
					if (Marker056.Invoke(angleAlfaMem, MaxAngle, 1e-06))
					{
						if (SelfHolder0292.Invoke(angleDeltaMem, Degrees10, 1e-06))
						{
							if (Marker056.Invoke(angleDeltaMem, MidAngle, 1e-06))
							{
								if (SelfHolder0292.Invoke(angleThetaMem, Degrees10, 1e-06) && Marker056.Invoke(angleThetaMem, MidAngle, 1e-06))
								{
									connectedMembers.Add((8, MessageResources.GetString(12758), mem));
									continue;
								}
							}
						}
					}
				}

				// Indices 9 to 12 put alfa or beta in the FiveDegreesInRadians to MidAngle range
				// and require epsilon between MidAngle and MaxAngle. The y-angle is bounded by
				// Degrees10 and Degrees85.
				if (SelfHolder0292.Invoke(angleAlfaMem, FiveDegreesInRadians, 1e-06))
				{
					if (Marker056.Invoke(angleAlfaMem, MidAngle, 1e-06))
					{
						if (SelfHolder0292.Invoke(angleGammaMem, Degrees10, 1e-06) && Marker056.Invoke(angleGammaMem, Degrees85, 1e-06))
						{
							if (SelfHolder0292.Invoke(angleEpsilonMem, MidAngle, 1e-06))
							{
								if (Marker056.Invoke(angleEpsilonMem, MaxAngle, 1e-06))
								{
									connectedMembers.Add((9, MessageResources.GetString(12767), mem));
									continue;
								}
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleAlfaMem, FiveDegreesInRadians, 1e-06))
				{
					if (Marker056.Invoke(angleAlfaMem, MidAngle, 1e-06) && SelfHolder0292.Invoke(angleDeltaMem, Degrees10, 1e-06))
					{
						if (Marker056.Invoke(angleDeltaMem, Degrees85, 1e-06))
						{
							if (SelfHolder0292.Invoke(angleEpsilonMem, MidAngle, 1e-06))
							{
								if (Marker056.Invoke(angleEpsilonMem, MaxAngle, 1e-06))
								{
									connectedMembers.Add((10, MessageResources.GetString(12776), mem));
									continue;
								}
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleBetaMem, FiveDegreesInRadians, 1e-06))
				{
					if (Marker056.Invoke(angleBetaMem, MidAngle, 1e-06))
					{
						if (SelfHolder0292.Invoke(angleGammaMem, Degrees10, 1e-06))
						{
							if (Marker056.Invoke(angleGammaMem, Degrees85, 1e-06))
							{
								if (SelfHolder0292.Invoke(angleEpsilonMem, MidAngle, 1e-06))
								{
									if (Marker056.Invoke(angleEpsilonMem, MaxAngle, 1e-06))
									{
										connectedMembers.Add((11, MessageResources.GetString(12785), mem));
										continue;
									}
								}
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleBetaMem, FiveDegreesInRadians, 1e-06))
				{
					if (Marker056.Invoke(angleBetaMem, MidAngle, 1e-06))
					{
						if (SelfHolder0292.Invoke(angleDeltaMem, Degrees10, 1e-06))
						{
							if (Marker056.Invoke(angleDeltaMem, Degrees85, 1e-06) && SelfHolder0292.Invoke(angleEpsilonMem, MidAngle, 1e-06))
							{
								if (Marker056.Invoke(angleEpsilonMem, MaxAngle, 1e-06))
								{
									connectedMembers.Add((12, MessageResources.GetString(12794), mem));
									continue;
								}
							}
						}
					}
				}

				// Indices 13 to 16 swap roles: gamma takes the MidAngle to MaxAngle range, and the
				// z-angle is bounded by Degrees10 and Degrees85.
				if (SelfHolder0292.Invoke(angleAlfaMem, FiveDegreesInRadians, 1e-06))
				{
					if (Marker056.Invoke(angleAlfaMem, MidAngle, 1e-06))
					{
						if (SelfHolder0292.Invoke(angleGammaMem, MidAngle, 1e-06))
						{
							if (Marker056.Invoke(angleGammaMem, MaxAngle, 1e-06) && SelfHolder0292.Invoke(angleEpsilonMem, Degrees10, 1e-06))
							{
								// Here the second epsilon check goes through InstanceHolder1432
								// rather than Marker056, unlike the matching checks of indices 14
								// to 16.
								if (InstanceHolder1432.Invoke(angleEpsilonMem, Degrees85, 1e-06))
								{
									connectedMembers.Add((13, MessageResources.GetString(12803), mem));
									continue;
								}
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleAlfaMem, FiveDegreesInRadians, 1e-06) && Marker056.Invoke(angleAlfaMem, MidAngle, 1e-06))
				{
					if (SelfHolder0292.Invoke(angleGammaMem, MidAngle, 1e-06))
					{
						if (Marker056.Invoke(angleGammaMem, MaxAngle, 1e-06))
						{
							if (SelfHolder0292.Invoke(angleThetaMem, Degrees10, 1e-06) && Marker056.Invoke(angleThetaMem, Degrees85, 1e-06))
							{
								connectedMembers.Add((14, MessageResources.GetString(12812), mem));
								continue;
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleBetaMem, FiveDegreesInRadians, 1e-06))
				{
					if (Marker056.Invoke(angleBetaMem, MidAngle, 1e-06))
					{
						if (SelfHolder0292.Invoke(angleGammaMem, MidAngle, 1e-06))
						{
							if (Marker056.Invoke(angleGammaMem, MaxAngle, 1e-06))
							{
								if (SelfHolder0292.Invoke(angleEpsilonMem, Degrees10, 1e-06))
								{
									if (Marker056.Invoke(angleEpsilonMem, Degrees85, 1e-06))
									{
										connectedMembers.Add((15, MessageResources.GetString(12821), mem));
										continue;
									}
								}
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleBetaMem, FiveDegreesInRadians, 1e-06))
				{
					if (Marker056.Invoke(angleBetaMem, MidAngle, 1e-06))
					{
						if (SelfHolder0292.Invoke(angleGammaMem, MidAngle, 1e-06))
						{
							if (Marker056.Invoke(angleGammaMem, MaxAngle, 1e-06))
							{
								if (SelfHolder0292.Invoke(angleThetaMem, Degrees10, 1e-06))
								{
									if (Marker056.Invoke(angleThetaMem, Degrees85, 1e-06))
									{
										connectedMembers.Add((16, MessageResources.GetString(12830), mem));
										continue;
									}
								}
							}
						}
					}
				}

				// Indices 17 to 24 cover all eight combinations of alfa/beta, gamma/delta and
				// epsilon/theta. Alfa or beta lies between FiveDegreesInRadians and MidAngle, and
				// the other two angles lie between Degrees10 and MidAngle; indices 17 to 20 use
				// alfa and 21 to 24 use beta.
				if (SelfHolder0292.Invoke(angleAlfaMem, FiveDegreesInRadians, 1e-06) && Marker056.Invoke(angleAlfaMem, MidAngle, 1e-06) && SelfHolder0292.Invoke(angleGammaMem, Degrees10, 1e-06))
				{
					if (Marker056.Invoke(angleGammaMem, MidAngle, 1e-06))
					{
						if (SelfHolder0292.Invoke(angleEpsilonMem, Degrees10, 1e-06) && Marker056.Invoke(angleEpsilonMem, MidAngle, 1e-06))
						{
							connectedMembers.Add((17, MessageResources.GetString(12839), mem));
							continue;
						}
					}
				}

				if (SelfHolder0292.Invoke(angleAlfaMem, FiveDegreesInRadians, 1e-06) && Marker056.Invoke(angleAlfaMem, MidAngle, 1e-06))
				{
					if (SelfHolder0292.Invoke(angleGammaMem, Degrees10, 1e-06))
					{
						if (Marker056.Invoke(angleGammaMem, MidAngle, 1e-06))
						{
							if (SelfHolder0292.Invoke(angleThetaMem, Degrees10, 1e-06))
							{
								if (Marker056.Invoke(angleThetaMem, MidAngle, 1e-06))
								{
									connectedMembers.Add((18, MessageResources.GetString(12852), mem));
									continue;
								}
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleAlfaMem, FiveDegreesInRadians, 1e-06))
				{
					if (Marker056.Invoke(angleAlfaMem, MidAngle, 1e-06))
					{
						if (SelfHolder0292.Invoke(angleDeltaMem, Degrees10, 1e-06))
						{
							if (Marker056.Invoke(angleDeltaMem, MidAngle, 1e-06))
							{
								if (SelfHolder0292.Invoke(angleEpsilonMem, Degrees10, 1e-06))
								{
									if (Marker056.Invoke(angleEpsilonMem, MidAngle, 1e-06))
									{
										connectedMembers.Add((19, MessageResources.GetString(12865), mem));
										continue;
									}
								}
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleAlfaMem, FiveDegreesInRadians, 1e-06))
				{
					if (Marker056.Invoke(angleAlfaMem, MidAngle, 1e-06) && SelfHolder0292.Invoke(angleDeltaMem, Degrees10, 1e-06))
					{
						if (Marker056.Invoke(angleDeltaMem, MidAngle, 1e-06))
						{
							if (SelfHolder0292.Invoke(angleThetaMem, Degrees10, 1e-06))
							{
								if (Marker056.Invoke(angleThetaMem, MidAngle, 1e-06))
								{
									connectedMembers.Add((20, MessageResources.GetString(12878), mem));
									continue;
								}
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleBetaMem, FiveDegreesInRadians, 1e-06) && Marker056.Invoke(angleBetaMem, MidAngle, 1e-06))
				{
					if (SelfHolder0292.Invoke(angleGammaMem, Degrees10, 1e-06))
					{
						if (Marker056.Invoke(angleGammaMem, MidAngle, 1e-06))
						{
							if (SelfHolder0292.Invoke(angleEpsilonMem, Degrees10, 1e-06))
							{
								if (Marker056.Invoke(angleEpsilonMem, MidAngle, 1e-06))
								{
									connectedMembers.Add((21, MessageResources.GetString(12891), mem));
									continue;
								}
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleBetaMem, FiveDegreesInRadians, 1e-06) && Marker056.Invoke(angleBetaMem, MidAngle, 1e-06))
				{
					if (SelfHolder0292.Invoke(angleGammaMem, Degrees10, 1e-06))
					{
						if (Marker056.Invoke(angleGammaMem, MidAngle, 1e-06))
						{
							if (SelfHolder0292.Invoke(angleThetaMem, Degrees10, 1e-06) && Marker056.Invoke(angleThetaMem, MidAngle, 1e-06))
							{
								connectedMembers.Add((22, MessageResources.GetString(12904), mem));
								continue;
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleBetaMem, FiveDegreesInRadians, 1e-06))
				{
					if (Marker056.Invoke(angleBetaMem, MidAngle, 1e-06))
					{
						if (SelfHolder0292.Invoke(angleDeltaMem, Degrees10, 1e-06))
						{
							if (Marker056.Invoke(angleDeltaMem, MidAngle, 1e-06))
							{
								if (SelfHolder0292.Invoke(angleEpsilonMem, Degrees10, 1e-06))
								{
									if (Marker056.Invoke(angleEpsilonMem, MidAngle, 1e-06))
									{
										connectedMembers.Add((23, MessageResources.GetString(12917), mem));
										continue;
									}
								}
							}
						}
					}
				}

				if (SelfHolder0292.Invoke(angleBetaMem, FiveDegreesInRadians, 1e-06) && Marker056.Invoke(angleBetaMem, MidAngle, 1e-06))
				{
					if (SelfHolder0292.Invoke(angleDeltaMem, Degrees10, 1e-06))
					{
						if (Marker056.Invoke(angleDeltaMem, MidAngle, 1e-06) && SelfHolder0292.Invoke(angleThetaMem, Degrees10, 1e-06))
						{
							if (Marker056.Invoke(angleThetaMem, MidAngle, 1e-06))
							{
								// As the last test in the loop body, this add needs no continue,
								// and a member failing it reaches the end of the iteration
								// unrecorded.
								connectedMembers.Add((24, MessageResources.GetString(12930), mem));
							}
						}
					}
				}
			}

			// The list holds only matched members, in their input order, each tagged with the
			// index of the first block it passed.
			return connectedMembers;
		}
	}
}
