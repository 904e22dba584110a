/*
 * Contract for building one connection-model Operation entity from stored command data.
 */
using ConModeler.ConnectionPlugIn;

namespace PrideZa.DataModel.Connection.Converters.DataContract;

public interface IOperationConverter
{
	PrideZa.DataModel.Connection.Entities.Operation Convert();
}
