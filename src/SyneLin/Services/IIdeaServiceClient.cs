/*
 * Contract for a client that opens projects by id and exposes service events and state.
 */
namespace SyneLin.Services
{
    public interface IIdeaServiceClient
    {
        event IdeaServiceEventHandler IdeaServiceEvent;

        void OpenProject(string projectId);

        IIdeaServiceState ServiceState { get; }
    }
}
