using GALVENO.UI.Common;
using System;
using System.Linq;
using System.Xaml;
using System.Reflection;

namespace SyneLin.PlugIn.Framework
{
    #region class Setup

    /// <summary>
    /// Describes the page a plug-in opens with; when InitialLayoutName is null only the home page
    /// is shown.
    /// </summary>
    public class MainPageSetup
    {
        /// <summary>
        /// Layout identifier, unique within plugin. Can be null (only initial layout).
        /// </summary>
        public string LayoutID { get; set; }

        /// <summary>
        /// The file path of the xaml UIElement for NavigationPage.
        /// null: no initial layout, just navigate to the home page
        /// </summary>
        public string InitialLayoutName { get; set; }

        /// <summary>
        /// Assembly that holds the InitialLayoutName resource.
        /// </summary>
        public Assembly InitialLayoutAssembly { get; set; }
    }

    /// <summary>
    /// Adds the settings for a full layout; both switches default to false, so Undo/Redo and the
    /// navigator are shown unless turned off.
    /// </summary>
    public class LayoutSetup : MainPageSetup
    {
        /// <summary>
        /// Header (title) of the layout.
        /// </summary>
        public string LayoutHeader { get; set; }

        /// <summary>
        /// The type derived from NavigatedCalcTask
        /// </summary>
        public string StartTask { get; set; }

        /// <summary>
        /// Switch off Undo Redo i.e. remove Undo, Redo buttons
        /// </summary>
        public bool IsNoUndoRedo { get; set; } = false;
        /// <summary>
        /// Switch off Left members navigator
        /// </summary>
        public bool IsNoNavigator { get; set; } = false;

        /// <summary>
        /// Navigator class to use instead of MembersNavigator.
        /// </summary>
        public Type NavigatorClass { get; set; } = null;   
    }
    #endregion
}
