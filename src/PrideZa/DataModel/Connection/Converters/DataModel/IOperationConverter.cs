/*
 * Contract for turning an operation, chosen by id, into command data.
 */
using ConModeler.ConnectionPlugIn;

namespace PrideZa.DataModel.Connection.Converters.DataModel;

public interface IOperationConverter
{
	OpCommandData Convert(int operationId);
}
