/*
 * Registers the ConUI command. It opens a modal project-connections window, passing
 * ShowProjectConnections and the design code text from a bridge built with this command's design
 * code. The window's result is not used, and any error is only written to debug output.
 */
using System;
using Autodesk.AdvanceSteel.Runtime;
using System.Windows;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AdvanceSteel.CADAccess;

using SyneLin.WsLibCssService;
using SyneLin.ConnectionService.Service;
using SyneLin.IdeaProject;
using SyneLin.MPRL;

using System.Xml.Serialization;
using SyneLin.Common;

using SyneLin.OpenModel.Connection;
using Singletons;

namespace SyneLin.AdvanceSteel
{
    public partial class IdeaConUICommand : IdeaConCheckCmdBase
    {
       

        public IdeaConUICommand() : base(SyneLin.WsLibCssService.CodeType.IDEACODE_AISC360_10_LRFD)
        {

        }

        /// <summary>
        /// Unlike ConIxvolixToProject, this command is not modal and opts out of automatic document
        /// locking.
        /// </summary>
        [CommandMethod("TEST_GROUP", "ConUI", "ConUI", CommandFlags.UsePickSet | CommandFlags.Redraw | CommandFlags.NoInternalLock)]
        public void Create()
        {
            RunUi();
        }

        internal void RunUi()
        {
            try
            {
                var selOut = new AdvanceSteelCheckBridge(DesignCode);
                // ShowProjectConnections is passed as a method group rather than called here. The
                // call blocks until the modal window closes.
                object result = PrideZa.ConProjectManager.IdeaWindowTools.OpenDialogModal<object>(ShowProjectConnections, selOut.GetDesignCodeText());
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error occured while running ConIxvolix");
                System.Diagnostics.Debug.WriteLine(ex.ToString(10));
            }
        }

      
    }

    
}
