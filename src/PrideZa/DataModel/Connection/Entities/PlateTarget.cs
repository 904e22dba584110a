/*
 * Targets a plate by index, optionally tied to an operation whose reference may be null.
 */
using PrideZa.DataModel.Collections;

namespace PrideZa.DataModel.Connection.Entities
{
	public record PlateTarget : OperationTarget
	{
		public int PlateIndex { get; init; }

		public Operation? Operation
		{
			get => GetRefNullable<Operation>();
			init => SetRef(value);
		}
	}
}
