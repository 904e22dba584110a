/*
 * Holds a plate's thickness and its steel material, with the material kept through the Entity
 * reference helpers.
 */
using PrideZa.DataModel.Collections;
using PrideZa.DataModel.Materials.Steel;

namespace PrideZa.DataModel.Connection.Entities
{
	public record PlateData : Entity
	{
		public double Thickness { get; init; }

		public MaterialSteel Material
		{
			get => GetRef<MaterialSteel>();
			init => SetRef(value);
		}
	}
}
