/*
 * Contract mapping a model BoltAssembly to its command-data property form.
 */
using PrideZa.DataModel.Connection.Fasteners;

namespace PrideZa.DataModel.Connection.Converters;

public interface IDataContractBoltAssemblyProvider
{
	ConModeler.ConnectionPlugIn.BoltAssemblyOpCmdProp GetBoltAssembly(BoltAssembly boltAssembly);
}
