/*
 * Strategy that designs nothing: Design returns null for any input and design type.
 */
namespace PrideZa.ConnectionChecks.Service.PDesign
{
    using System;
    using CI.ApplicationSettings.PreDesign;
    using SyneLin.Connections.Data;

    public class EmptyStrategy : PDStrategyBase<ConnectionCmdData, object>
    {
        public EmptyStrategy(IPDSettings pDSettings) : base(pDSettings)
        {
        }

        /// <summary>
        /// Overridden without calling the base, so the throwing overrides below are not reached
        /// through Design.
        /// </summary>
        public override IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType)
        {
            return null;
        }
        protected override void PrepareCommandData(IPDInput pDInput)
        {
            throw new NotImplementedException();
        }

        protected override ConnectionCmdData CalculateInitDesignEquations(ConnectionCmdData commandData, IPDInput pDInput)
        {
            throw new NotImplementedException();
        }

        protected override ConnectionCmdData CalculatePreDesignEquations(ConnectionCmdData commandData, IPDInput pDInput)
        {
            throw new NotImplementedException();
        }
    }

    
}
