#region Using directives

using PrideZa.ConDesignProposer.Common;
using System.Collections.Generic;
using SyneLin.OpenModel.Geometry3D;
using System.Windows.Media.Media3D;
using System.Xml.Serialization;

#endregion

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A plain list of plates. The capacity constructor only presizes the storage and adds no
	/// elements.
	/// </summary>
	public sealed class Plates : List<IPlate>
	{
		#region Constructor
		/// <summary>
		/// initializes a new instance.
		/// </summary>
		public Plates()
		{
		}

		/// <summary>
		/// initializes a new instance based on number if capacity 
		/// </summary>
		/// <param name="capacity"></param>
		public Plates(int capacity) : base(capacity)
		{
		}

		#endregion
	}
}
