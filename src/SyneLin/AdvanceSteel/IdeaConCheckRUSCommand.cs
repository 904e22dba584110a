/*
 * Exposes the ConCheckRUS command, which runs the shared connection check in IdeaConCheckCmdBase
 * using CodeType.SP.
 */
namespace SyneLin.AdvanceSteel
{
	using Autodesk.AdvanceSteel.Runtime;
	using SyneLin.WsLibCssService;

	/// <summary>
	/// Command class for RUS command calculation.
	/// </summary>
	public class IdeaConCheckRUSCommand : IdeaConCheckCmdBase
    {
        /// <summary>
        /// The base keeps this code in DesignCode until RunConCheck creates the bridge.
        /// </summary>
        public IdeaConCheckRUSCommand() : base( CodeType.SP)
		{ }


       
        [Autodesk.AdvanceSteel.Runtime.CommandMethod("TEST_GROUP", "ConCheckRUS", "ConCheckRUS", Autodesk.AdvanceSteel.Runtime.CommandFlags.Modal | Autodesk.AdvanceSteel.Runtime.CommandFlags.UsePickSet | Autodesk.AdvanceSteel.Runtime.CommandFlags.Redraw)]
        public void Create()
        {
            RunConCheck();
		}
    }
}
