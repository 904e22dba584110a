/*
 * Exposes the ConCheck command, which runs the shared connection check in IdeaConCheckCmdBase with
 * the EUROCODE design code.
 */
namespace SyneLin.AdvanceSteel
{
	using Autodesk.AdvanceSteel.Runtime;
	using SyneLin.WsLibCssService;
	using OM = SyneLin.OpenModel;

	public class IdeaConCheckCommand : IdeaConCheckCmdBase
    {
        /// <summary>
        /// EUROCODE is also the code the ConProject command uses for its contract.
        /// </summary>
        public IdeaConCheckCommand() : base( CodeType.EUROCODE)
		{ }

        [Autodesk.AdvanceSteel.Runtime.CommandMethod("TEST_GROUP", "ConCheck", "ConCheck", Autodesk.AdvanceSteel.Runtime.CommandFlags.Modal | Autodesk.AdvanceSteel.Runtime.CommandFlags.UsePickSet | Autodesk.AdvanceSteel.Runtime.CommandFlags.Redraw)]
        public void Create()
        {
            RunConCheck();
		}
    }
}
