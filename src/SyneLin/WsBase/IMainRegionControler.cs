/*
 * Contract holding the current project file path, with a hook called when the view loads.
 */
namespace SyneLin.WsBase
{
    public interface IMainRegionControler
    {
        string CurrentProjectFilePath { get; set; }

        void OnViewLoaded();
    }
}
