/*
 * Describes a parametric cross-section. Its type and parameter values come from a
 * CrossSectionParameter, and its material is looked up by name.
 */
namespace PrideZa.TeklaStructuresPlugin.BimApi.Library
{
    using System.Collections.Generic;
    using SyneLin.OpenModel.CrossSection;
    using PrideZa.BimApi;
    using PrideZa.TeklaStructuresPlugin.Importers;

    internal class CrossSectionByParameters : BimApiObject, IIdeaCrossSectionByParameters
    {
        public CrossSectionByParameters(IImportContext context, string no, string materialName, CrossSectionParameter crossSectionParameter)
            : base(context, no)
        {
            this.MaterialName = materialName;
            // The parameters are placed in a new HashSet, so parameters that compare equal are
            // kept only once.
            this.Parameters = new HashSet<Parameter>(crossSectionParameter.Parameters);
            this.Type = crossSectionParameter.Type;
        }

        public string MaterialName { get; set; }

        /// <summary>
        /// The material is looked up on every read instead of being stored, so it follows later
        /// changes to MaterialName.
        /// </summary>
        public IIdeaMaterial Material => this.GetObject<IIdeaMaterial>(this.MaterialName);

        public CrossSectionType Type { get; set; }

        public HashSet<Parameter> Parameters { get; set; }

        public double Rotation { get; set; }

        public bool IsInPrincipal { get { return false; } }
    }
}
