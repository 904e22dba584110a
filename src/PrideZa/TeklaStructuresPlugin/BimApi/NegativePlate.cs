namespace PrideZa.TeklaStructuresPlugin.BimApi
{
    using SyneLin.OpenModel.Geometry2D;
    using PrideZa.BimApi;
    using PrideZa.TeklaStructuresPlugin.Importers;

    /// <summary>
    /// Describes a member as a cut.
    /// </summary>
    internal class NegativePlate : Plate, IIdeaNegativePlate
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NegativePlate" /> class.
        /// </summary>
        /// <param name="context">The import context.</param>
        /// <param name="no">The element no.</param>
        public NegativePlate(IImportContext context, string no)
            : base(context, no)
        {
        }
    }
}
