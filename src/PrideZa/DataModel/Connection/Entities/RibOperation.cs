/*
 * Declares a rib operation that adds no members beyond the base Operation.
 */
using PrideZa.DataModel.Collections;

namespace PrideZa.DataModel.Connection.Entities;

public record RibOperation : Operation
{
}
