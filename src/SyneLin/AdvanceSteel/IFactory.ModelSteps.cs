using SyneLin.OpenModel.Connection;

namespace SyneLin.AdvanceSteel
{
    public partial interface IFactory
    {
        // The steps ConnectionBuilder.GenerateModel runs, in that order.
        void CreateProject(ConnectionData conData);

        void CreateMessages(ConnectionData conData);

        void CreateMembers(ConnectionData conData);

        void CreateSupports(ConnectionData conData);

        void CreateParametricFolder(ConnectionData conData);

        void RunScriptSync();
    }
}
