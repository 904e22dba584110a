using SyneLin.Connections.Model;
using System;

namespace ConModeler.ConnectionPlugIn.LibCommand
{
	/// <summary>
	/// Auxilliary class for mapping property ids to types and part types from ConModeler ones to ShapeLib ones
	/// </summary>
	public class PropertyMapItem
	{
		/// <summary>
		/// Identifier used to look up the mapped type and part type.
		/// </summary>
		public int PropertyID { get; set; }
		public Type PropertyType { get; set; }
		public ConnectionPartType PartType { get; set; }
	}
}
