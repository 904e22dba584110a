/*
 * Lets WCF configuration attach ErrorServiceBehavior: the configuration system reads BehaviorType
 * and calls CreateBehavior, which returns a new instance on each call.
 */
using System;
using System.ServiceModel.Configuration;

namespace SyneLin.WsBase.Utils
{
    public class ErrorHandlerBehavior : BehaviorExtensionElement
    {
        public ErrorHandlerBehavior()
        {
        }

        public override Type BehaviorType
        {
            get { return typeof(ErrorServiceBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new ErrorServiceBehavior();
        }
    }
}
