/*
 * Prism event and its payload, used to publish a project's name together with its directory and
 * origin type.
 */
using PrideZa.Store.States;
using Prism.Events;

namespace PrideZa.Events
{
    internal sealed class SetProjectNamePayload
    {
        /// <summary>
        /// Directory where the project is located.
        /// </summary>
        public string Directory { get; set; }
        public string ProjectName { get; set; }
        public OriginType Origin { get; set; }
    }


    internal sealed class SetProjectNameEvent : PubSubEvent<SetProjectNamePayload>
    {
    }
}
