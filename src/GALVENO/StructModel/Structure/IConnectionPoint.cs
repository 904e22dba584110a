using System;
using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of the structure where members are connected.
	/// </summary>
	public interface IConnectionPoint
	{
		/// <summary>
		/// Id of the connection point in the model.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Name of the connection point.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Guid of the object the connection point was created from.
		/// </summary>
		Guid Guid { get; }

		/// <summary>
		/// True while the connection point is being built; set false when it is finished.
		/// </summary>
		bool CreationInProgress { get; set; }

		/// <summary>
		/// The members connected in the point.
		/// </summary>
		IList<IConnectedMember> ConnectedMembers { get; set; }

		/// <summary>
		/// The point where the members meet.
		/// </summary>
		IPoint3D Center { get; }

		/// <summary>
		/// How many of the connected members belong to the design member.
		/// </summary>
		int NumberOfConnectedMembers(IDesignMember designMember);
	}
}
