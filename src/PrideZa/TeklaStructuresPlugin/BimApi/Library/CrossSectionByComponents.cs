/*
 * Holds a cross-section built from a set of components, each with its own material, geometry and
 * phase. IsInPrincipal always reports false.
 */
namespace PrideZa.TeklaStructuresPlugin.BimApi.Library
{
    using System.Collections.Generic;
    using SyneLin.OpenModel;
    using PrideZa.BimApi;
    using PrideZa.TeklaStructuresPlugin.Importers;

    internal class CrossSectionByComponents : BimApiObject, IIdeaCrossSectionByComponents
    {
        public CrossSectionByComponents(IImportContext context, string no, HashSet<IIdeaCrossSectionComponent> crossSectionComponent)
            : base(context, no)
        {
            // The argument replaces the default empty set, so a null argument leaves Components
            // null.
            this.Components = crossSectionComponent;
        }

        public HashSet<IIdeaCrossSectionComponent> Components { get; set; } = new HashSet<IIdeaCrossSectionComponent>();

        public double Rotation { get; set; }

        public bool IsInPrincipal { get { return false; } }
    }
}
