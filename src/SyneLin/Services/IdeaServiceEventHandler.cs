/*
 * Delegate signature for IdeaServiceEvent: a sender object plus an IdeaServiceEventArgs payload.
 */
namespace SyneLin.Services
{
    public delegate void IdeaServiceEventHandler(object sender, IdeaServiceEventArgs arg);
}
