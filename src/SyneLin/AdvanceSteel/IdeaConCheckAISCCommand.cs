/*
 * Registers the ConCheckAISC command in TEST_GROUP; each run passes the AISC design code to the
 * shared connection-check pipeline in IdeaConCheckCmdBase, which uses it to build the connection
 * contract.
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

	/// <summary>
	/// Command class for AISC command calculation.
	/// </summary>
	public class IdeaConCheckAISCCommand : IdeaConCheckCmdBase
    {
        /// <summary>
        /// The design code is fixed once per instance, and RunConCheck reads it when it creates the
        /// bridge.
        /// </summary>
        public IdeaConCheckAISCCommand() : base( CodeType.AISC)
		{ }

        [Autodesk.AdvanceSteel.Runtime.CommandMethod("TEST_GROUP", "ConCheckAISC", "ConCheckAISC", Autodesk.AdvanceSteel.Runtime.CommandFlags.Modal | Autodesk.AdvanceSteel.Runtime.CommandFlags.UsePickSet | Autodesk.AdvanceSteel.Runtime.CommandFlags.Redraw)]
        public void Create()
        {
            RunConCheck();
		}
    }
}
