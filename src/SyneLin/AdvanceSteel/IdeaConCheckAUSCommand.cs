/*
 * Exposes the ConCheckAUS command, which runs the shared connection check from IdeaConCheckCmdBase
 * with the AUSTRALIAN design code. All the work, including the export and the start of the
 * standalone checker, happens in the base.
 */
namespace SyneLin.AdvanceSteel
{
    using System.Windows;
    using Autodesk.AdvanceSteel.DatabaseServices;
    using Autodesk.AdvanceSteel.DocumentManagement;
    using Autodesk.AdvanceSteel.Runtime;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.Connection;
    using SyneLin.OpenModel.Model;
    using SyneLin.OpenModel.Result;
    using OM = SyneLin.OpenModel;
    using ConModeler.Data;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AdvanceSteel.Connection;
	using SyneLin.WsLibCssService;
	using Microsoft.Win32;
	using Autodesk.AdvanceSteel.CADAccess;

	public class IdeaConCheckAUSCommand : IdeaConCheckCmdBase
    {
        /// <summary>
        /// AUSTRALIAN is the only thing that sets this command apart from its siblings, and
        /// RunConCheck passes it to the bridge.
        /// </summary>
        public IdeaConCheckAUSCommand() : base(CodeType.AUSTRALIAN)
		{ }

        [Autodesk.AdvanceSteel.Runtime.CommandMethod("TEST_GROUP", "ConCheckAUS", "ConCheckAUS", Autodesk.AdvanceSteel.Runtime.CommandFlags.Modal | Autodesk.AdvanceSteel.Runtime.CommandFlags.UsePickSet | Autodesk.AdvanceSteel.Runtime.CommandFlags.Redraw)]
        public void Create()
        {
            RunConCheck();
		}
    }
}
