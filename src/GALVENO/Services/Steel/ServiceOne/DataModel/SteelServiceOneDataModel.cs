using CI.DataModel;

namespace GALVENO.Services.Steel.ServiceOne.DataModel
{
    /// <summary>
    ///  Data model for steel service one.
    /// </summary>
    public class SteelServiceOneDataModel : DataModelBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public SteelServiceOneDataModel() : base()
        {
        }
    }
}
