/*
 * Abstract base for the member, plate and member-plate targets; it declares nothing of its own.
 */
using PrideZa.DataModel.Collections;

namespace PrideZa.DataModel.Connection.Entities
{
	public abstract record OperationTarget : Entity
	{
	}
}
