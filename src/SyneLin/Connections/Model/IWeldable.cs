using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A part welds can join (a plate or a member part), with the welds attached to it.
	/// </summary>
	public interface IWeldable : IConnectionPart
	{
		double Thickness { get; set; }

		IMaterial Material { get; set; }

		IList<IWeld> MyWelds { get; }
	}
}
