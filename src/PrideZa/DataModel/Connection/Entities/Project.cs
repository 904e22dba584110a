/*
 * Top-level record holding a required project name and a required list of connections, stored as
 * Entity references.
 */
using PrideZa.DataModel.Collections;

namespace PrideZa.DataModel.Connection.Entities
{
	public record Project : Entity
	{
		public required string Name { get; init; }

		public required EntityList<Connection> Connections
		{
			get => GetRefList<Connection>();
			init => SetRefList(value);
		}
	}
}
