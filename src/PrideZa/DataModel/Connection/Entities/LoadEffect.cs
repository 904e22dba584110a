/*
 * Declares a load effect entity that adds no members to the base Entity.
 */
using PrideZa.DataModel.Collections;

namespace PrideZa.DataModel.Connection.Entities;

public record LoadEffect : Entity
{
}
