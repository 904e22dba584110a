/*
 * Adds nothing to ConnectionFactory beyond implementing ISubStructureFactory; the constructor only
 * hands the model and repository to the base.
 */
using GALVENO.StructModel.Entities;
using GALVENO.StructModel.Enums;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Base;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
	public class SubStructureItemFactory : ConnectionFactory, ISubStructureFactory
	{
		public SubStructureItemFactory(IConnectionModel model, IModelItemsRepository repository)
			: base(model, repository)
		{
		}
	}
}
