/*
 * Abstract base for connection operations. Because both members are required, an object
 * initializer must set a name and an active flag.
 */
using PrideZa.DataModel.Collections;
using PrideZa.DataModel.Connection.Enums;
using PrideZa.DataModel.Materials.Steel;
using System.Text.Json.Serialization;

namespace PrideZa.DataModel.Connection.Entities
{
	public abstract record Operation : Entity
	{
		public required string Name { get; init; }

		public required bool IsActive { get; init; }
	}

}
