/*
 * Exposes the ConCheckCISC command, which runs the shared connection check from
 * IdeaConCheckCmdBase with the design code given to the base constructor.
 */
namespace SyneLin.AdvanceSteel
{
	using Autodesk.AdvanceSteel.Runtime;
	using SyneLin.WsLibCssService;

	/// <summary>
	/// Command class for CISC command calculation.
	/// </summary>
	public class IdeaConCheckCanadaCommand : IdeaConCheckCmdBase
    {
        /// <summary>
        /// RunConCheck builds the bridge with CodeType.ASD.
        /// </summary>
        public IdeaConCheckCanadaCommand() : base( CodeType.ASD)
		{ }

        [Autodesk.AdvanceSteel.Runtime.CommandMethod("TEST_GROUP", "ConCheckCISC", "ConCheckCISC", Autodesk.AdvanceSteel.Runtime.CommandFlags.Modal | Autodesk.AdvanceSteel.Runtime.CommandFlags.UsePickSet | Autodesk.AdvanceSteel.Runtime.CommandFlags.Redraw)]
        public void Create()
        {
            RunConCheck();
		}
    }

}
