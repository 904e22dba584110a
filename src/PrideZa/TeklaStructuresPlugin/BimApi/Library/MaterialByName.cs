/*
 * Describes a material known only by its name, which is passed to the base constructor.
 */
namespace PrideZa.TeklaStructuresPlugin.BimApi.Library
{
    using PrideZa.BimApi;

    internal class MaterialByName : BimApiObject, IIdeaMaterialByName
    {
        public MaterialByName(string name)
            : base(name)
        {
        }

        /// <summary>
        /// If never set, this holds the enum's zero value.
        /// </summary>
        public MaterialType MaterialType { get; set; }
    }
}
