namespace FrameModeler.ViewModels
{
    /// <summary>
    /// Main view model of the frame modeler; the editors here only keep a reference to it
    /// (ConstructionStagesSettingsDiWrapper.FrameVM) and take nothing from it.
    /// </summary>
    public class MainViewModel
    {
    }
}
