using System.Collections.Generic;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace PrideZa.Connections.Report.Tools
{
	/// <summary>
	/// Internal forces of the connection's members brought together in the node.
	/// </summary>
	public static class InternalForcesTools
	{
		/// <summary>
		/// The unbalanced forces of the node: the member-end forces of one load effect, each turned from
		/// its member's axes into the connection's axes and moved to the node (the moment of the force
		/// about the node added), summed. A member end acts on the node with its internal forces at a
		/// begin and against them at an end. N, Vy and Vz of the result are the X, Y and Z components;
		/// forces on members the model does not hold are left out.
		/// </summary>
		public static InternalForcesData CalcLoadBalance(IList<InternalForcesData> forces, IConnectionModel connectionModel)
		{
			var force = new Vector3D(0, 0, 0);
			var moment = new Vector3D(0, 0, 0);
			foreach (InternalForcesData f in forces)
			{
				IConnectedBeam beam = f == null ? null : connectionModel.BeamByOperationId(f.BeamId);
				if (beam?.LCS == null)
				{
					continue;
				}

				IMatrix44 lcs = beam.LCS;
				double sign = f.IsBegin ? 1.0 : -1.0;
				Vector3D axisX = lcs.AxisX.Normalize;
				Vector3D axisY = lcs.AxisY.Normalize;
				Vector3D axisZ = lcs.AxisZ.Normalize;
				Vector3D memberForce = (axisX * f.N + axisY * f.Vy + axisZ * f.Vz) * sign;
				Vector3D memberMoment = (axisX * f.Mx + axisY * f.My + axisZ * f.Mz) * sign;

				// The forces act on the member at its position of the forces (as the members' forces
				// table states it), measured from the node into the member: along the member's x axis
				// from a begin, against it from an end.
				double distance = beam.ForcesIn switch
				{
					ForcesIn.Position => beam.ForcesAbsPosition,
					ForcesIn.OOP or ForcesIn.MemberFace => beam.CalculatedPinPosition,
					_ => 0.0,
				};
				Vector3D arm = axisX * (distance * sign);

				force = force + memberForce;
				moment = moment + memberMoment + arm.Cross(memberForce);
			}

			return new InternalForcesData
			{
				N = force.X,
				Vy = force.Y,
				Vz = force.Z,
				Mx = moment.X,
				My = moment.Y,
				Mz = moment.Z,
			};
		}
	}
}
