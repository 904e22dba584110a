/*
 * Describes a cross-section known by its number and a material name. The material is looked up
 * through the base object by that name.
 */
namespace PrideZa.TeklaStructuresPlugin.BimApi.Library
{
    using PrideZa.BimApi;
    using PrideZa.TeklaStructuresPlugin.Importers;

    internal class CrossSectionByName : BimApiObject, IIdeaCrossSectionByName
    {
        public CrossSectionByName(IImportContext context, string no, string materialName)
            : base(context, no)
        {
            // Material resolves this name with GetObject on every read, so changing MaterialName
            // changes which material is returned.
            this.MaterialName = materialName;
        }

        /// <inheritdoc/>
        public IIdeaMaterial Material => this.GetObject<IIdeaMaterial>(this.MaterialName);

        /// <inheritdoc/>
        public double Rotation { get; set; }

        /// <inheritdoc/>
        public string MaterialName { get; set; }

        /// <inheritdoc/>
        public bool IsInPrincipal { get { return false; } }
    }
}
