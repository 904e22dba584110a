/*
 * Defines an empty data model with a parameterless constructor that adds nothing to DataModelBase.
 */
namespace SyneLin.ConnectionPresenter
{
    public class ConnectionPresentModel: CI.DataModel.DataModelBase
    {
        #region Constructor
        public ConnectionPresentModel()
        {
    #endregion
        }
    }
}
