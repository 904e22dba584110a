/*
 * Abstract base for importers of one BIM object type keyed by string identifiers, holding the
 * ModelClient passed at construction for derived importers.
 */
using PrideZa.AdvanceSteelBIMApiLinkPlugin;
using SyneLin.OpenModel.Geometry2D;
using PrideZa.BimApiLink.Importers;

namespace Singletons
{
	internal abstract partial class BimObjectProvider<T> : StringIdentifierImporter<T>
	  where T : PrideZa.BimApi.IIdeaObject
	{
		protected BimObjectProvider(ModelClient model)
		{
			Model = model;
		}

		protected ModelClient Model { get; }
	}
}
