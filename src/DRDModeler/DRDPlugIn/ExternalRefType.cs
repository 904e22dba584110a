/*
 * Three reference kinds; Unknown is first and so 0, meaning default(ExternalRefType) and any unset
 * field read as Unknown rather than Material.
 */
using CI.UserMessage;
using CI.GraphicModel;
using CI;
using CI.Plugin;
using System.Linq.Expressions;
using CI.Plugin.PlugIn;
using CI.ServicesCommon.UserInput.PluginInputDialogService;
using CI.ServicesCommon.UserInput;
using System.Windows.Controls;
using CI.CommonUIGlobals;
using CI.DataModel.UI;
using CI.PluginPresenter;

namespace DRDModeler.DRDPlugIn
{
    public enum ExternalRefType
    {
        Unknown,
        Material,
        CrossSection
    }
}
