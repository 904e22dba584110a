/*
 * Holds a structure as three independent parts: substructure, loading and geometry. The empty
 * constructor leaves all three null until their setters are called, and nothing links or checks
 * the parts.
 */
using CI.GraphicModel;
using CI.GraphicModel.Types;
using GALVENO.StructModel.Entities;
using GALVENO.StructModel.Enums;
using GALVENO.StructModel.Stages;
using GALVENO.StructModel.Load;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Base;
using SyneLin.Connections.Helpers;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;

namespace SyneLin.Connections.Structure
{
	public class SteelStructureModel : ISteelStructureModel
	{
		public SteelStructureModel()
		{
		}

		/// <summary>
		/// Plain get/set over private fields, with no validation or defaults.
		/// </summary>
		public ISubStructure Substructure { get => substructure; set => substructure = value; }
		public ILoadingModel Loading { get => loading; set => loading = value; }
		public IGeometricalModel Geometry { get => geometry; set => geometry = value; }

		#region privateFields
		private ISubStructure substructure;
		private ILoadingModel loading;
		private IGeometricalModel geometry;
		#endregion
	}
}
