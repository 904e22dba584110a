/*
 * Contract mapping a bolt-assembly command property to a model BoltAssembly.
 */
using PrideZa.DataModel.Connection.Fasteners;

namespace PrideZa.DataModel.Connection.Converters;

public interface IModelBoltAssemblyProvider
{
	BoltAssembly GetBoltAssembly(ConModeler.ConnectionPlugIn.BoltAssemblyOpCmdProp baProp);
}
